/*
 * Condition codes in steps of 100, from 100 up to 500.
 */
namespace Draderel.Marketplace.Hitmeister
{
    public enum Zustand
    {
        Neu = 100,
        GebrauchtWieNeu = 200,
        GebrauchtSehrGut = 300,
        GebrauchtGut = 400,
        GebrauchtAkzeptabel = 500
    }
}
