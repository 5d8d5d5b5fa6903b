/*
 * Rewrites an article's German description into a spun variant using the komBAS text spinner,
 * gated by a per-shop setting. OnCreate must run before Apply, because it sets textspinningActive
 * from the shop settings and turns the setting off if the komBAS registration check fails. Apply
 * spins only when the description is the German one and UArtikelbeschreibung.Load returns true. It
 * then saves both the prepared text and the spun text and replaces the article's description with
 * the spun one.
 */
namespace Draderel.Addon.TextSpinning.ASW2
{
    using System;
    using System.Linq;

    using global::Draderel.Common;
    using global::Draderel.Common.Database;
    using global::Draderel.Common.Database.Unicorn;
    using global::Draderel.Common.Interface;
    using global::Draderel.Common.Logging;
    using global::Draderel.Common.Settings;
    using global::Draderel.Utils;

    using komBAS.Common.Text;

    /// <summary>
    /// The text spinner.
    /// </summary>
    public class TextSpinner : AddonConnector
    {
        #region Fields

        /// <summary>
        /// The text spinning active.
        /// </summary>
        public bool textspinningActive;
       

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TextSpinner"/> class.
        /// </summary>
        /// <param name="shop">
        /// The shop.
        /// </param>
        /// <param name="shopSettings">
        /// The shop settings.
        /// </param>
        public TextSpinner(UShop shop, ShopSettings shopSettings)
            : base(shop, shopSettings)
        {
            this.Name = "TextSpinner";
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The on create.
        /// </summary>
        /// <param name="wawi">
        /// The wawi.
        /// </param>
        /// <param name="unicorn">
        /// The unicorn.
        /// </param>
        public override void OnCreate(DatabaseConnector wawi, DatabaseConnector unicorn)
        {
            base.OnCreate(wawi, unicorn);
            var shopSetting = ShopSettings.Load(unicorn, this.Shop);
            this.textspinningActive = shopSetting.TextSpinning;
            // An enabled setting without a verified registration is switched off both in memory
            // and in the saved TextSpinningAddon settings, so later runs start disabled.
            if (this.textspinningActive && !KomBASRegister.Verificate())
            {
                this.textspinningActive = false;
                shopSetting.TextSpinning = false;
                SettingsConnector.SaveSettings(unicorn, "TextSpinningAddon", this.Shop, shopSetting, false);
            }

            
        }

        /// <summary>
        /// The apply.
        /// </summary>
        /// <param name="wawi">
        /// The wawi.
        /// </param>
        /// <param name="unicorn">
        /// The unicorn.
        /// </param>
        /// <param name="artikel">
        /// The artikel.
        /// </param>
        public override void Apply(DatabaseConnector wawi, DatabaseConnector unicorn, Artikel artikel)
        {
            // Spinning runs only when the current description has content and equals the non-empty
            // German entry in Beschreibungen. A description in another language, or an article
            // with no German entry, is left as it is.
            if (!this.textspinningActive || !artikel.Beschreibung.HasContent() 
                || artikel.Beschreibungen.Count == 0
                                              || !artikel.Beschreibungen.ContainsKey(Sprache.Deutsch) 
                                              || !artikel.Beschreibungen[Sprache.Deutsch].HasContent() 
                                              || !artikel.Beschreibungen[Sprache.Deutsch].Equals(artikel.Beschreibung))
            {
                return;
            }

            if (UArtikelbeschreibung.Load(unicorn, this.Shop, artikel))
            {
                // Text that already contains {, | and } is treated as spin syntax and used
                // unchanged; any other text is first passed through AutoReplaceText with a minimum
                // word length of 4.
                var preparedText = this.IsPrepared(artikel.Beschreibung) ? artikel.Beschreibung : this.AutoReplaceText(artikel.Beschreibung, minWordLength:4);
                var newtext = this.SpinText(preparedText);
                UArtikelbeschreibung.Save(unicorn, this.Shop, artikel, preparedText, newtext);
                artikel.Beschreibung = newtext;
            }
        }

        private string SpinText(string inputText)
        {
            // Falls back to the input when the library returns null, so a failed spin leaves the
            // text unchanged instead of nulling the description.
            return global::komBAS.Common.Text.TextSpinner.SpinText(inputText) ?? inputText;
        }

       

        public string AutoReplaceText(string inputText,int minWordLength = 4)
        {
            // Uses the same null fallback as SpinText: the input text is returned when the library
            // yields nothing.
            return global::komBAS.Common.Text.TextSpinner.AutoReplaceText(inputText, minWordLength) ?? inputText;
        }

        private bool IsPrepared(string inputText)
        {
            // The three characters only need to appear somewhere in the text, not in order; for
            // example, "{a|b}" counts as prepared while "a|b" does not.
            if (inputText.Contains("{") && inputText.Contains("|") && inputText.Contains("}"))
            {
                return true;
            }

            return false;
        }

        #endregion
    }


}
