/*
 * Tax rates for XML. XmlSerializer writes each member as its XmlEnum string, such as ch_vat_low
 * for CH_low_25, not as the member name.
 */
using System.Xml.Serialization;

namespace Draderel.Marketplace.Ricardoshops.Schema.product
{
    public enum Tax
    {

        [XmlEnum("ch_vat_full")]
        CH_full_8,

        [XmlEnum("ch_vat_low")]
        CH_low_25,

        [XmlEnum("ch_vat_medium")]
        CH_medium_28,

        [XmlEnum("de_vat_full")]
        DE_full_19,
    }
}
