namespace Draderel
{
    //Manual

    namespace Wawi.JTL.Views
    {
    }
}
