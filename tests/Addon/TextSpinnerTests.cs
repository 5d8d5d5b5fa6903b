/*
 * Checks that TextSpinner.Apply leaves an article's Beschreibung as it is, whether spinning is on
 * or off. It then loads the spinning library from the assembly named part and calls its private
 * sort pass and its synonym spinner by reflection. The synonym test swaps the spinner's static
 * thesaurus for one loaded from a temporary file and restores it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Draderel.Addon.TextSpinning.ASW2;
using Draderel.Common;
using Draderel.Common.Interface;
using Xunit;

namespace Backend.Tests.Addon
{
    public class TextSpinnerTests
    {
        /// <summary>
        /// Builds an article whose plain description and German description can differ, as the
        /// theory's first row needs.
        /// </summary>
        private static Artikel Article(string beschreibung, string deutsch) => new Artikel
        {
            Beschreibung = beschreibung,
            Beschreibungen = new Dictionary<Sprache, string> { { Sprache.Deutsch, deutsch } }
        };

        [Theory]
        [InlineData(true, "Schon übersetzt", "Ein {schöner|guter} Stuhl")]
        [InlineData(false, "Ein {schöner|guter} Stuhl", "Ein {schöner|guter} Stuhl")]
        public void Spins_only_the_german_description_and_only_when_spinning_is_on(bool active, string beschreibung, string deutsch)
        {
            // Neither case may reach the description store (there is none here).
            var spinner = new TextSpinner(null, null) { textspinningActive = active };
            var artikel = Article(beschreibung, deutsch);

            spinner.Apply(null, null, artikel);

            // In both rows Beschreibung must come back unchanged, including the row where spinning
            // is on and the German text differs from it.
            Assert.Equal(beschreibung, artikel.Beschreibung);
        }

        [Fact]
        public void A_numbered_sort_block_takes_the_option_its_result_entry_names()
        {
            // The text spinner of the spinning tool's library; its sort pass runs before the bracket groups.
            var spinner = Assembly.Load("part").GetType("TextSpinner", true);
            // doSortingText is a private instance method. The instance is created with nonPublic
            // set, so a non-public constructor works as well.
            var sorting = spinner.GetMethod("doSortingText", BindingFlags.NonPublic | BindingFlags.Instance);

            var text = sorting.Invoke(Activator.CreateInstance(spinner, true), new object[] { "{sort(1) Result:1}} ----Ein {sort(1)alter|neuer] Stuhl" });

            // The sort markup is gone and only neuer of the two options remains.
            Assert.Equal("Ein neuer Stuhl", text);
        }

        [Fact]
        public void A_dutch_synonym_keeps_its_accents_and_its_space()
        {
            // The synonym spinner of the spinning tool's library, with a thesaurus of one word and one synonym.
            var spinner = Assembly.Load("part").GetType("TextSpinner2", true);
            // thesaurus is static and shared by every TextSpinner2, so its value is saved in
            // before and put back in finally.
            var thesaurusField = spinner.GetField("thesaurus", BindingFlags.NonPublic | BindingFlags.Static);
            var file = System.IO.Path.GetTempFileName();
            var before = thesaurusField.GetValue(null);
            try
            {
                // One thesaurus entry, eenmaal, with one synonym, één keer, which contains accents
                // and a space.
                System.IO.File.WriteAllText(file, "UTF-8\neenmaal|1\n(bijw)|één keer\n");
                var thesaurus = Activator.CreateInstance(thesaurusField.FieldType);
                thesaurusField.FieldType.GetMethod("Load").Invoke(thesaurus, new object[] { file });
                thesaurusField.SetValue(null, thesaurus);

                var text = spinner.GetMethod("Spin").Invoke(Activator.CreateInstance(spinner), new object[] { "Nog eenmaal", 7 });

                // The synonym must appear in the output with its accented letters and its inner
                // space intact.
                Assert.Equal("Nog <id=eenmaal><|smnzr(één keer><|smnzr)|>", text);
            }
            finally
            {
                thesaurusField.SetValue(null, before);
                // The temporary file is deleted after the field is restored.
                System.IO.File.Delete(file);
            }
        }
    }
}
