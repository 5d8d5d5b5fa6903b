// Stand-in for komBAS.Common.Text.KomBASRegister, the registration (licence) check of the komBAS text
// library. The library and its registration server are not here, and no komBAS serial is registered on
// this machine: the check refuses. The licence check stays in force.
namespace komBAS.Common.Text
{
    public static class KomBASRegister
    {
        /// <summary>
        /// Tells whether this installation of the library is registered: it is not.
        /// </summary>
        public static bool Verificate()
        {
            return false;
        }
    }
}
