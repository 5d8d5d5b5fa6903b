/*
 * Holds per-mode shipping costs for Cdiscount, one DeliveryInfo per delivery mode. Delivery
 * creates each mode's DeliveryInfo on first access and keeps it afterwards. Values written by
 * CdiscountArtikel therefore persist on the same instance. Every DeliveryInfo starts with Main and
 * Additional at -1, which marks a cost as not set. Its ModeString is the DeliveryModes enum name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Logging;

namespace Draderel.Marketplace.CDiscount
{
    public class Delivery
    {
        /// <summary>
        /// The article's attribute list is stored by reference and passed on to each DeliveryInfo
        /// it creates.
        /// </summary>
        private readonly List<ArtikelAttribut> _artikelAttribute;

        public Delivery(List<ArtikelAttribut> artikelAttribute)
        {
            _artikelAttribute = artikelAttribute;
        }

        public DeliveryInfo Standard
        {
            get
            {
                return _standard ?? (_standard = new DeliveryInfo(DeliveryModes.Standard, _artikelAttribute));
            }
        }
        public DeliveryInfo Registered
        {
            get
            {
                return _registered ?? (_registered = new DeliveryInfo(DeliveryModes.Registered, _artikelAttribute));
            }
        }
        public DeliveryInfo Tracked
        {
            get
            {
                return _tracked ?? (_tracked = new DeliveryInfo(DeliveryModes.Tracked, _artikelAttribute));
            }
        }
        /// <summary>
        /// Comfort, Eco and Usual are backed by the BigParcelComfort, BigParcelEco and
        /// BigParcelStandard modes respectively.
        /// </summary>
        public DeliveryInfo Comfort
        {
            get
            {
                return _comfort ?? (_comfort = new DeliveryInfo(DeliveryModes.BigParcelComfort, _artikelAttribute));
            }
        }
        public DeliveryInfo Eco
        {
            get
            {
                return _eco ?? (_eco = new DeliveryInfo(DeliveryModes.BigParcelEco, _artikelAttribute));
            }
        }
        public DeliveryInfo Usual
        {
            get
            {
                return _usual ?? (_usual = new DeliveryInfo(DeliveryModes.BigParcelStandard, _artikelAttribute));
            }
        }
        public DeliveryInfo Express
        {
            get
            {
                return _express ?? (_express = new DeliveryInfo(DeliveryModes.Express, _artikelAttribute));
            }
        }
        public DeliveryInfo SoColissimo
        {
            get
            {
                return _soColissimo ?? (_soColissimo = new DeliveryInfo(DeliveryModes.SoColissimo, _artikelAttribute));
            }
        }
        public DeliveryInfo MondialRelay
        {
            get
            {
                return _mondialRelay ?? (_mondialRelay = new DeliveryInfo(DeliveryModes.MondialRelay, _artikelAttribute));
            }
        }
        public DeliveryInfo RelaisColis
        {
            get
            {
                return _relaisColis ?? (_relaisColis = new DeliveryInfo(DeliveryModes.RelaisColis, _artikelAttribute));
            }
        }

        private DeliveryInfo _standard;
        private DeliveryInfo _registered;
        private DeliveryInfo _tracked;
        private DeliveryInfo _comfort;
        private DeliveryInfo _eco;
        private DeliveryInfo _usual;
        private DeliveryInfo _express;
        private DeliveryInfo _soColissimo;
        private DeliveryInfo _mondialRelay;
        private DeliveryInfo _relaisColis;
    }

    public class DeliveryInfo
    {
        /// <summary>
        /// Main and Additional always start at -1, whatever the attribute list contains. The catch
        /// also resets both to -1 if resolving the enum name throws, leaving ModeString null in
        /// that case.
        /// </summary>
        public DeliveryInfo(DeliveryModes mode, List<ArtikelAttribut> artikelAttribute)
        {
            Mode = mode;
            try
            {
                var main = -1d;
                var additional = -1d;
                var modeString = Enum.GetName(typeof(DeliveryModes), mode);
                Main = main;
                ModeString = modeString;
                Additional = additional;
            }
            catch (Exception x)
            {
                Log.Verbose($"CdiscountArtikel attribute missing: {Mode}: {x.Message}");
                Main = -1;
                Additional = -1;
            }
        }

        private double GetAttribute(List<ArtikelAttribut> artikelAttribute, String modeString)
        {
            if (!(double.TryParse(artikelAttribute.First(attribut => attribut.Titel.Equals(modeString)).Wert, out double result)))
            {
                result = -1;
            }
            return result;
        }

        public DeliveryModes Mode { get; set; }

        public String ModeString { get; set; }

        /// <summary>
        /// Costs are stored as double; -1 means no cost was mapped for this mode.
        /// </summary>
        public double Main { get; set; }

        public double Additional { get; set; }
    }
}
