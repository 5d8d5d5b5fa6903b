/*
 * Status codes for openEan lookups, from OK (0) through checksum, EAN and access-limit errors.
 */
namespace Draderel.Addon.Katalogdaten.openEan {

    public enum SuccessValue {

        OK = 0,

        NotFound = 1,

        ChecksumFehler = 2,

        EANFalsch = 3,

        EANNichtGlobal = 4,

        AccessLimit = 5,
    }
}
