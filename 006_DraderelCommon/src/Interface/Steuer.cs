/*
 * Describes tax rates as decimal percentages and converts amounts between netto and brutto. It
 * keeps shared static instances for known rates and date-dependent properties that choose between
 * them. GetSteuer maps an arbitrary rate onto one of those shared instances, or else builds a new
 * one. CalcSteuer derives the rate from a netto/brutto pair and then calls GetSteuer. The two
 * CalcNetto and the two CalcBrutto overloads each forward the Steuer form to the decimal form. No
 * instance state changes after construction.
 */
namespace Draderel.Common.Interface
{
    using System;

    using Draderel.Utils;

    [Serializable]
    public class Steuer
    {
        /// <summary>
        /// Sentinel with rate -1, returned by CalcSteuer when netto exceeds brutto. GetSteuer(-1)
        /// does not return this instance: it falls to the switch default and builds a new
        /// Steuer(-1).
        /// </summary>
        public static readonly Steuer Undefined = new Steuer(-1);

        /// <summary>
        /// Shared zero-rate instance, returned for zero netto/brutto differences and for rates near
        /// zero.
        /// </summary>
        public static readonly Steuer NoMwSt = new Steuer(0);

        /// <summary>
        /// Each known rate exists once as a shared instance, and GetSteuer hands these same objects
        /// back. Because no Equals is defined, reference comparisons against these fields only
        /// match results that came from GetSteuer's listed cases.
        /// </summary>
        public static readonly Steuer MwSt0P9 = new Steuer(0.9M);
        public static readonly Steuer MwSt2P1 = new Steuer(2.1M);
        public static readonly Steuer MwSt2P5 = new Steuer(2.5M);
        public static readonly Steuer MwSt2P8 = new Steuer(2.8M);
        public static readonly Steuer MwSt2P9 = new Steuer(2.9M);

        public static readonly Steuer MwSt3 = new Steuer(3M);
        public static readonly Steuer MwSt3P7 = new Steuer(3.7M);
        public static readonly Steuer MwSt3P8 = new Steuer(3.8M);

        public static readonly Steuer MwSt4 = new Steuer(4M);
        public static readonly Steuer MwSt4P225 = new Steuer(4.225M);
        public static readonly Steuer MwSt4P5 = new Steuer(4.5M);
        public static readonly Steuer MwSt4P7 = new Steuer(4.7M);
        public static readonly Steuer MwSt4P75 = new Steuer(4.75M);
        public static readonly Steuer MwSt4P8 = new Steuer(4.8M);

        public static readonly Steuer MwSt5 = new Steuer(5M);
        public static readonly Steuer MwSt5P125 = new Steuer(5.125M);
        public static readonly Steuer MwSt5P3 = new Steuer(5.3M);
        public static readonly Steuer MwSt5P5 = new Steuer(5.5M);
        public static readonly Steuer MwSt5P75 = new Steuer(5.75M);

        public static readonly Steuer MwSt6 = new Steuer(6M);
        public static readonly Steuer MwSt6P25 = new Steuer(6.25M);
        public static readonly Steuer MwSt6P3 = new Steuer(6.3M);
        public static readonly Steuer MwSt6P35 = new Steuer(6.35M);
        public static readonly Steuer MwSt6P5 = new Steuer(6.5M);
        public static readonly Steuer MwSt6P6 = new Steuer(6.6M);
        public static readonly Steuer MwSt6P85 = new Steuer(6.85M);
        public static readonly Steuer MwSt6P875 = new Steuer(6.875M);

        public static readonly Steuer MwSt7 = new Steuer(7M);
        public static readonly Steuer MwSt7P5 = new Steuer(7.5M);
        public static readonly Steuer MwSt7P7 = new Steuer(7.7M);

        public static readonly Steuer MwSt8 = new Steuer(8M);
        public static readonly Steuer MwSt8P5 = new Steuer(8.5M);

        public static readonly Steuer MwSt9 = new Steuer(9M);
        public static readonly Steuer MwSt9P5 = new Steuer(9.5M);

        public static readonly Steuer MwSt10 = new Steuer(10M);
        public static readonly Steuer MwSt10P7 = new Steuer(10.7M);

        public static readonly Steuer MwSt12 = new Steuer(12M);

        public static readonly Steuer MwSt13 = new Steuer(13M);
        public static readonly Steuer MwSt13P5 = new Steuer(13.5M);

        public static readonly Steuer MwSt14 = new Steuer(14M);

        public static readonly Steuer MwSt15 = new Steuer(15M);

        public static readonly Steuer MwSt16 = new Steuer(16M);

        public static readonly Steuer MwSt17 = new Steuer(17M);

        public static readonly Steuer MwSt18 = new Steuer(18M);

        public static readonly Steuer MwSt19 = new Steuer(19M);

        /// <summary>
        /// This field is the inclusive start of the window used by UStDeVoll and UStDeErmaessigt.
        /// ErsterErster2021 below is the exclusive end.
        /// </summary>
        private static readonly DateTime ErsterSiebter2020 = new DateTime(2020, 07, 01);

        private static readonly DateTime ErsterErster2021 = new DateTime(2021, 01, 01);

        public static readonly Steuer MwSt20 = new Steuer(20M);

        public static readonly Steuer MwSt21 = new Steuer(21M);

        public static readonly Steuer MwSt22 = new Steuer(22M);

        public static readonly Steuer MwSt23 = new Steuer(23M);

        public static readonly Steuer MwSt24 = new Steuer(24M);

        public static readonly Steuer MwSt25 = new Steuer(25M);

        public static readonly Steuer MwSt27 = new Steuer(27M);

        /// <summary>
        /// Evaluated on every read against DateTime.Today (local clock), so two reads can differ
        /// across midnight. MwSt16 is returned only inside the window, MwSt19 otherwise.
        /// </summary>
        public static Steuer UStDeVoll
        {
            get { return DateTime.Today >= ErsterSiebter2020 && DateTime.Today < ErsterErster2021 ? MwSt16 : MwSt19; }
        }

        /// <summary>
        /// Uses the same window as UStDeVoll: MwSt5 inside it, MwSt7 outside.
        /// </summary>
        public static Steuer UStDeErmaessigt
        {
            get { return DateTime.Today >= ErsterSiebter2020 && DateTime.Today < ErsterErster2021 ? MwSt5 : MwSt7; }
        }

        /// <summary>
        /// Rate in percent, not as a fraction. The Calc methods divide it by 100, so 19 means a
        /// factor of 1.19.
        /// </summary>
        public decimal Satz { get; }

        /// <summary>
        /// No validation is done here; negative, zero or very large rates are all stored as given.
        /// </summary>
        public Steuer(decimal satz)
        {
            this.Satz = satz;
        }

        /// <summary>
        /// Checks a fixed list of rates in order, each within 0.0001. If none matches, it truncates
        /// to int and looks up whole-number instances. A rate matching neither step gets a fresh
        /// unshared instance.
        /// </summary>
        public static Steuer GetSteuer(decimal satz)
        {
            // The tolerance is inclusive of small input noise: 18.99995 and 19.00005 both return
            // MwSt19.
            if (MathUtils.IsApproximatelyEqual(satz, 19.0M, 0.0001M))
            {
                return MwSt19;
            }

            if (MathUtils.IsApproximatelyEqual(satz, 16.0M, 0.0001M))
            {
                return MwSt16;
            }

            if (MathUtils.IsApproximatelyEqual(satz, 7.0M, 0.0001M))
            {
                return MwSt7;
            }

            if (MathUtils.IsApproximatelyEqual(satz, 5.0M, 0.0001M))
            {
                return MwSt5;
            }

            // Near-zero values such as 0.00005 return NoMwSt here, before the truncating switch
            // sees them.
            if (MathUtils.IsApproximatelyEqual(satz, 0.0M, 0.0001M))
            {
                return NoMwSt;
            }

            if (MathUtils.IsApproximatelyEqual(satz, 20.0M, 0.0001M))
            {
                return MwSt20;
            }

            if (MathUtils.IsApproximatelyEqual(satz, 10.0M, 0.0001M))
            {
                return MwSt10;
            }

            if (MathUtils.IsApproximatelyEqual(satz, 13.0M, 0.0001M))
            {
                return MwSt13;
            }

            if (MathUtils.IsApproximatelyEqual(satz, 7.7M, 0.0001M))
            {
                return MwSt7P7;
            }

            if (MathUtils.IsApproximatelyEqual(satz, 3.7M, 0.0001M))
            {
                return MwSt3P7;
            }

            if (MathUtils.IsApproximatelyEqual(satz, 2.5M, 0.0001M))
            {
                return MwSt2P5;
            }

            if (MathUtils.IsApproximatelyEqual(satz, 8.0M, 0.0001M))
            {
                return MwSt8;
            }

            if (MathUtils.IsApproximatelyEqual(satz, 2.1M, 0.0001M))
            {
                return MwSt2P1;
            }

            if (MathUtils.IsApproximatelyEqual(satz, 8.5M, 0.0001M))
            {
                return MwSt8P5;
            }

            if (MathUtils.IsApproximatelyEqual(satz, 0.9M, 0.0001M))
            {
                return MwSt0P9;
            }

            if (MathUtils.IsApproximatelyEqual(satz, 2.8M, 0.0001M))
            {
                return MwSt2P8;
            }

            if (MathUtils.IsApproximatelyEqual(satz, 2.9M, 0.0001M))
            {
                return MwSt2P9;
            }

            if (MathUtils.IsApproximatelyEqual(satz, 3.8M, 0.0001M))
            {
                return MwSt3P8;
            }

            if (MathUtils.IsApproximatelyEqual(satz, 4.225M, 0.0001M))
            {
                return MwSt4P225;
            }

            if (MathUtils.IsApproximatelyEqual(satz, 4.5M, 0.0001M))
            {
                return MwSt4P5;
            }

            if (MathUtils.IsApproximatelyEqual(satz, 4.7M, 0.0001M))
            {
                return MwSt4P7;
            }

            if (MathUtils.IsApproximatelyEqual(satz, 4.75M, 0.0001M))
            {
                return MwSt4P75;
            }

            if (MathUtils.IsApproximatelyEqual(satz, 4.8M, 0.0001M))
            {
                return MwSt4P8;
            }

            if (MathUtils.IsApproximatelyEqual(satz, 5.125M, 0.0001M))
            {
                return MwSt5P125;
            }

            if (MathUtils.IsApproximatelyEqual(satz, 5.3M, 0.0001M))
            {
                return MwSt5P3;
            }

            if (MathUtils.IsApproximatelyEqual(satz, 5.5M, 0.0001M))
            {
                return MwSt5P5;
            }

            if (MathUtils.IsApproximatelyEqual(satz, 5.75M, 0.0001M))
            {
                return MwSt5P75;
            }

            if (MathUtils.IsApproximatelyEqual(satz, 6.25M, 0.0001M))
            {
                return MwSt6P25;
            }

            if (MathUtils.IsApproximatelyEqual(satz, 6.3M, 0.0001M))
            {
                return MwSt6P3;
            }

            if (MathUtils.IsApproximatelyEqual(satz, 6.35M, 0.0001M))
            {
                return MwSt6P35;
            }

            if (MathUtils.IsApproximatelyEqual(satz, 6.5M, 0.0001M))
            {
                return MwSt6P5;
            }

            if (MathUtils.IsApproximatelyEqual(satz, 6.6M, 0.0001M))
            {
                return MwSt6P6;
            }

            if (MathUtils.IsApproximatelyEqual(satz, 6.85M, 0.0001M))
            {
                return MwSt6P85;
            }

            if (MathUtils.IsApproximatelyEqual(satz, 6.875M, 0.0001M))
            {
                return MwSt6P875;
            }

            if (MathUtils.IsApproximatelyEqual(satz, 7.5M, 0.0001M))
            {
                return MwSt7P5;
            }

            if (MathUtils.IsApproximatelyEqual(satz, 9.5M, 0.0001M))
            { 
                return MwSt9P5;
            }

            if (MathUtils.IsApproximatelyEqual(satz, 10.7M, 0.0001M))
            {
                return MwSt10P7;
            }

            if (MathUtils.IsApproximatelyEqual(satz, 13.5M, 0.0001M))
            {
                return MwSt13P5;
            }

            // The cast truncates toward zero, so only the whole part counts. For example, 7.2
            // becomes 7 and returns MwSt7, and 19.9 becomes 19 and returns MwSt19. For 16.4 the
            // result is 16, which has no case, so it falls to default.
            switch ((int)satz)
            {
                // Besides exact zero, this case also catches any value between -1 and 1 exclusive,
                // such as 0.5 or -0.5, because truncation yields 0.
                case 0:
                    return NoMwSt;
                case 3:
                    return MwSt3;
                case 4:
                    return MwSt4;
                case 5:
                    return MwSt5;
                case 6:
                    return MwSt6;
                case 7:
                    return MwSt7;
                case 8:
                    return MwSt8;
                case 9:
                    return MwSt9;
                case 10:
                    return MwSt10;
                case 12:
                    return MwSt12;
                case 13:
                    return MwSt13;
                case 14:
                    return MwSt14;
                case 15:
                    return MwSt15;
                case 17:
                    return MwSt17;
                case 18:
                    return MwSt18;
                case 19:
                    return MwSt19;
                case 20:
                    return MwSt20;
                case 21:
                    return MwSt21;
                case 22:
                    return MwSt22;
                case 23:
                    return MwSt23;
                case 24:
                    return MwSt24;
                case 25:
                    return MwSt25;
                case 27:
                    return MwSt27;
                // Creates a new, unshared instance that keeps the exact input, e.g. 11 or 16.4.
                default:
                    return new Steuer(satz);
            }
        }

        /// <summary>
        /// Divides brutto by (1 + steuer/100). With brutto 119 and steuer 19 the divisor is 1.19,
        /// giving 100. The decimal result is not rounded.
        /// </summary>
        public static decimal CalcNetto(decimal brutto, decimal steuer)
        {
            // A zero rate returns brutto unchanged, skipping the division.
            if (steuer == 0.0M)
            {
                return brutto;
            }

            var d = steuer/100.0M + 1.0M;
            return brutto / d;
        }

        /// <summary>
        /// steuer must not be null; reading Satz on null throws NullReferenceException.
        /// </summary>
        public static decimal CalcNetto(decimal brutto, Steuer steuer)
        {

            return CalcNetto(brutto, steuer.Satz);
        }

        /// <summary>
        /// Multiplies netto by (1 + steuer/100). With netto 100 and steuer 7 the factor is 1.07,
        /// giving 107. This is the inverse of CalcNetto for the same rate.
        /// </summary>
        public static decimal CalcBrutto(decimal netto, decimal steuer)
        {
            if (steuer == 0.0M)
            {
                return netto;
            }

            var d = steuer / 100.0M + 1.0M;
            return netto * d;
        }

        /// <summary>
        /// steuer must not be null, for the same reason as the CalcNetto overload.
        /// </summary>
        public static decimal CalcBrutto(decimal netto, Steuer steuer)
        {
            return CalcBrutto(netto, steuer.Satz);
        }

        /// <summary>
        /// Works in double and recovers the percentage from the brutto/netto ratio. GetSteuer's
        /// tolerance then snaps small floating-point error onto a shared instance.
        /// </summary>
        public static Steuer CalcSteuer(double netto, double brutto)
        {
            // Checked before the division, so equal amounts, including netto = brutto = 0, return
            // NoMwSt without dividing.
            if (MathUtils.IsApproximatelyEqual(netto, brutto, 0.0001))
            {
                return NoMwSt;
            }

            // A brutto below netto would give a negative rate; that case returns the Undefined
            // sentinel instead.
            if (netto > brutto)
            {
                return Undefined;
            }

            // With netto 100 and brutto 119, the ratio is 1.19 and (1.19 - 1) * 100 ≈ 19, which
            // GetSteuer maps to MwSt19. With netto 0 and a positive brutto, the division yields
            // infinity, and the decimal cast throws OverflowException.
            return GetSteuer((decimal)((brutto / netto - 1.0) * 100.0));
        }
    }
}
