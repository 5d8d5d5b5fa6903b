/*
 * A warehouse record with name, country, street, postal code and town, plus a contact person's
 * first and last name, phone, fax and email.
 */
using System;

namespace Draderel.Common.Interface
{
    [Serializable]
    public class WarenLager: WawiObject
    {
        public string Name { get; set; }
        public Land Land { get; set; }
        public string Straße { get; set; }
        public string Plz { get; set; }
        public string Ort { get; set; }
        public string AnsprechpartnerVorname { get; set; }
        public string AnsprechpartnerNachname { get; set; }
        public string AnsprechpartnerTelefon { get; set; }
        public string AnsprechpartnerFax { get; set; }
        public string AnsprechpartnerEMail { get; set; }
    }
}
