/*
 * Fills an HTML description template with the data of one article and returns the result as a
 * string. GetDescription first makes sure the article has a description and a saved original, then
 * takes the template body from GetBody, which cuts the part between the body tags out of Code and
 * caches it in Body. Placeholder tokens written as $#...#$ are then replaced in a fixed order:
 * plain text fields, their visibility flags, numbered and named lists (images, links, attributes,
 * own fields, features, cross-sells, properties), and last the template's own variables.
 * Visibility flags become CSS display values, any flag still left becomes display:none, and
 * leftover tokens are stripped before the text is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Upload;
using Draderel.Common.Utils;
using Draderel.Utils;
using VakoArtikel = Draderel.Common.Interface.VakoArtikel;

namespace Draderel.Common.Exchange
{
    /// <summary>
    /// Holds one template and its two enable switches. GetDescription reads Code and TemplateVars
    /// and also writes the cached Body through GetBody, so an instance keeps state from one call to
    /// the next.
    /// </summary>
    public class Template
    {
        #region Templatevariable Visibility
        /// <summary>
        /// Value a $#Sichtbarkeit...#$ flag gets when its content is present. It is a CSS
        /// declaration, so a flag placed in a style attribute, such as
        /// style="$#Sichtbarkeit.EAN#$", becomes style="display:block".
        /// </summary>
        private const string visibilityTrue = "display:block";
        /// <summary>
        /// Value a flag gets when its content is empty or its placeholder is absent, and the value
        /// every flag still left in the text receives in the final sweep.
        /// </summary>
        private const string visibilityFalse = "display:none";
        #endregion

        /// <summary>
        /// GetDescription fills the template only when both this and Active are true; if either is
        /// false it returns the article's plain description.
        /// </summary>
        public bool Allowed { get; set; }

        public bool Active { get; set; }

        public int Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Full template markup. GetBody cuts the inner part of the body element out of it, and a
        /// null Code makes GetDescription return the plain description without touching the
        /// template.
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Cache for the extracted body. Once it has content GetBody returns it unchanged, so a
        /// later change to Code has no effect until Body is emptied.
        /// </summary>
        public string Body { get; set; }

        /// <summary>
        /// Template-specific variables, applied after all built-in placeholders. Each Variable
        /// holds the full token text that is searched for in the template.
        /// </summary>
        public List<TemplateVar> TemplateVars { get; set; }

        public Template()
        {
            // Starts as an empty list, so the TemplateVars loop in GetDescription has something to
            // iterate even when no variables are added.
            TemplateVars = new List<TemplateVar>();
        }
        

        /// <summary>
        /// Returns the markup between &lt;body ...&gt; and &lt;/body&gt; in Code, or the whole of
        /// Code when no body tag is found, and stores the result in Body so later calls skip the
        /// extraction.
        /// </summary>
        public string GetBody()
        {
            // A cached body is returned as is. An empty Body falls through, so an empty extraction
            // is repeated on every call.
            if (Body.HasContent())
                return Body;

            // The fallback is the full template, which is kept when no opening body tag is found
            // or when the split below fails.
            string sBody = Code;
            try
            {
                // This test lowercases and drops spaces, but the split pattern below matches only
                // the exact text "<body". When the split then finds no tag it returns a single
                // part, indexing [2] throws, the empty catch swallows the error, and sBody stays
                // the full Code.
                if (sBody.ToLower().Replace(" ", string.Empty).Contains("<body"))
                {
                    try
                    {
                        // Regex.Split puts the text of the captured group into the result, so the
                        // parts are: text before the tag, the tag's attributes, and text after the
                        // tag. For "<html><body class=x>Hi</body></html>" they are "<html>", "
                        // class=x" and "Hi</body></html>", and index 2 keeps everything after the
                        // opening tag.
                        sBody = Regex.Split(sBody, "<body(.*?[^>]?)>")[2];
                        if (sBody.ToLower().Replace(" ", string.Empty).Contains("</body"))
                        {
                            // The closing tag is split the same way. Part 0 is the text before
                            // "</body", for example "Hi" from "Hi</body></html>". Without a
                            // closing tag, everything after the opening tag is kept.
                            sBody = Regex.Split(sBody, "</body(.*?[^>]?)>")[0];
                        }
                    }
                    catch (Exception){}
                }
            }
            catch (Exception ex)
            {
                // Reached, for example, when Code is null, because ToLower on the null sBody
                // throws. The warning is logged and Body is set to null. GetDescription tests Code
                // for null before calling, so it never takes this path.
                Log.Warning(ex);
            }

            // Cached even when nothing was extracted, so the result depends only on Code as it was
            // at the first call with a non-empty result.
            Body = sBody;
            return sBody;
        }

        /// <summary>
        /// Renders the description for artikel. As side effects it may write a fallback into
        /// artikel.Beschreibung, set artikel.BeschreibungOriginal, and fill Body. Every replacement
        /// works on the growing string, so text inserted by an early step is still scanned by all
        /// later steps.
        /// </summary>
        public string GetDescription(Artikel artikel)
        {
            #region MyRegion
            // A fixed German notice is written into the article itself when it has no description.
            // This happens before the enable checks, so even a disabled or empty template leaves
            // the article with this text.
            if (!artikel.Beschreibung.HasContent())
            {
                artikel.Beschreibung = "Sehr geehrter Interessent,<br><br>dieser Artikel wurde automatisch mit unicorn 2 angelegt." +
                                       "<br><br>Leider war zum Zeitpunkt des Erstellens noch keine Beschreibung hinterlegt, wir holen dies aber schnellstmöglich nach." +
                                       "<br>Bis dahin können Sie uns auch gerne persönlich kontaktieren." +
                                       "<br>Unsere Kontaktinformationen finden Sie im Impressum.<br><br>Vielen Dank für Ihr Verständnis.";
            }
            #endregion

            // Disabled templates return the description as it is now, which may be the fallback
            // set just above.
            if (Allowed == false || Active == false)
                return artikel.Beschreibung;

            if (Code == null)
                return artikel.Beschreibung;
            
            #region Beschreibung Original
            // The original is saved only once. Later calls fill $#Text.Beschreibung#$ from this
            // saved copy rather than from the current Beschreibung, so whatever is later stored in
            // Beschreibung does not feed back into the placeholder.
            if (!artikel.BeschreibungOriginal.HasContent())
            {
                artikel.BeschreibungOriginal = string.Copy(artikel.Beschreibung);
            }
            #endregion

            // From here on, descWithTemplate is a local string, and Replace returns new strings,
            // so Body and Code keep their token form for the next article.
            var descWithTemplate = GetBody();
            
            #region Text
            // Any $#...#$ sequence inside the inserted article text is scanned by every later step
            // as well, and the final cleanup strips it like a template token.
            descWithTemplate = descWithTemplate.Replace("$#Text.Beschreibung#$", artikel.BeschreibungOriginal);
            // Artikelname and Auktionsname both receive artikel.Name, and their visibility flags
            // below both test Name too.
            descWithTemplate = descWithTemplate.Replace("$#Text.Artikelname#$", artikel.Name);
            descWithTemplate = descWithTemplate.Replace("$#Text.Auktionsname#$", artikel.Name);
            descWithTemplate = descWithTemplate.Replace("$#Text.ArtNr#$", artikel.ArtikelNummer);
            // The three Hersteller placeholders become empty strings when the article has no
            // manufacturer, so the null reference is never followed.
            descWithTemplate = descWithTemplate.Replace("$#Text.Hersteller#$", artikel.Hersteller != null ? artikel.Hersteller.Name : string.Empty);
            descWithTemplate = descWithTemplate.Replace("$#Text.HerstellerURL#$", artikel.Hersteller != null ? artikel.Hersteller.Homepage : string.Empty);
            descWithTemplate = descWithTemplate.Replace("$#Text.HerstellerBeschreibung#$", artikel.Hersteller != null ? artikel.Hersteller.Beschreibung : string.Empty);
            // String.Replace removes the token when the new value is null, so an article without
            // Mpn, Ean or Isbn leaves nothing behind rather than failing.
            descWithTemplate = descWithTemplate.Replace("$#Text.HAN#$", artikel.Mpn);
            descWithTemplate = descWithTemplate.Replace("$#Text.EAN#$", artikel.Ean);
            descWithTemplate = descWithTemplate.Replace("$#Text.ISBN#$", artikel.Isbn);
            // The format gives two decimals in the current culture, for example 12.5 becomes
            // "12.50", or "12,50" under a German culture.
            descWithTemplate = descWithTemplate.Replace("$#Text.FinalPreis#$", $"{artikel.FinalPreis:0.00}");
            descWithTemplate = descWithTemplate.Replace("$#Text.Preis#$", $"{artikel.Preis:0.00}");
            descWithTemplate = descWithTemplate.Replace("$#Text.Artikelpreis#$", $"{artikel.Preis:0.00}");
            // A special price of zero or below renders as an empty string. This is the same test
            // the Sonderpreis flag uses below.
            descWithTemplate = descWithTemplate.Replace("$#Text.Sonderpreis#$", artikel.PreisReduziert > 0 ? $"{artikel.PreisReduziert:0.00}" : string.Empty);
            descWithTemplate = descWithTemplate.Replace("$#Text.MwStSatz#$", artikel.MwSt != null ? $"{artikel.MwSt.Satz:0.00}" : string.Empty);
            // The unit is written with ToString. The amount uses three decimals, so 0.75 becomes
            // "0.750".
            descWithTemplate = descWithTemplate.Replace("$#Text.GrundpreisEinheit#$", artikel.Grundpreis != null ? artikel.Grundpreis.Unit.ToString() : string.Empty);
            descWithTemplate = descWithTemplate.Replace("$#Text.GrundpreisMenge#$", artikel.Grundpreis != null ? $"{artikel.Grundpreis.Volume:0.000}" : string.Empty);
            // Minimum order quantity, weight and UVP are left empty when not positive, so a zero
            // does not print as "0.00" or "0.000".
            descWithTemplate = descWithTemplate.Replace("$#Text.MinBestellmenge#$", artikel.MindestBestellMenge > 0 ? $"{artikel.MindestBestellMenge:0.00}" : string.Empty);
            descWithTemplate = descWithTemplate.Replace("$#Text.Anmerkung#$", artikel.WawiAnmerkung);
            descWithTemplate = descWithTemplate.Replace("$#Text.Gewicht#$", artikel.ArtikelGewicht > 0 ? $"{artikel.ArtikelGewicht:0.000}" : string.Empty);
            descWithTemplate = descWithTemplate.Replace("$#Text.Kurzbeschreibung#$", artikel.KurzBeschreibung);
            // Lieferzeit is formatted with the "D" specifier, unlike the fixed decimal formats
            // above.
            descWithTemplate = descWithTemplate.Replace("$#Text.Lieferzeit#$", $"{artikel.Lieferzeit:D}");
            descWithTemplate = descWithTemplate.Replace("$#Text.UVP#$", artikel.PreisUvp > 0 ? $"{artikel.PreisUvp:0.00}" : string.Empty);
            descWithTemplate = descWithTemplate.Replace("$#Text.Suchbegriffe#$", artikel.Suchbegriffe);

            try
            {
                // Only variation articles fill $#Text.Variante#$ and its flag. For any other
                // article both tokens stay in the text; the flag is set to display:none by the
                // unused-visibility sweep and the text token is removed in the cleanup.
                if (artikel is VakoArtikel varArtikel)
                {
                    var eigenschaft = varArtikel.GetEigeschaftWertDescription();
                    descWithTemplate = descWithTemplate.Replace("$#Text.Variante#$", eigenschaft);
                    if (eigenschaft.HasContent())
                    {
                        descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.Variante#$", visibilityTrue);
                    }
                    else
                    {
                        descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.Variante#$", visibilityFalse);
                    }
                }
            }
            catch (Exception ex)
            {
                // An error while reading the variation values is logged and rendering goes on. The
                // Variante tokens then stay for the later sweeps as well.
                Log.Warning(ex);              
            }
            
            #endregion

            #region Visibility
            // Each flag below is chosen by testing the same article value that fills the matching
            // text placeholder. A flag with no branch here, such as one for GrundpreisMenge, is
            // left for the unused-visibility sweep and ends up display:none.
            if (artikel.BeschreibungOriginal.HasContent())
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.Beschreibung#$", visibilityTrue);
            }
            else
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.Beschreibung#$", visibilityFalse);
            }

            if (artikel.Name.HasContent())
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.Artikelname#$", visibilityTrue);
            }
            else
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.Artikelname#$", visibilityFalse);
            }

            if (artikel.Name.HasContent())
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.Auktionsname#$", visibilityTrue);
            }
            else
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.Auktionsname#$", visibilityFalse);
            }

            if (artikel.ArtikelNummer.HasContent())
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.ArtNr#$", visibilityTrue);
            }
            else
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.ArtNr#$", visibilityFalse);
            }

            // The null test on Hersteller comes first because && short-circuits. Without a
            // manufacturer, all three manufacturer flags become display:none.
            if (artikel.Hersteller != null && artikel.Hersteller.Name.HasContent())
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.Hersteller#$", visibilityTrue);
            }
            else
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.Hersteller#$", visibilityFalse);
            }

            if (artikel.Hersteller != null && artikel.Hersteller.Homepage.HasContent())
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.HerstellerURL#$", visibilityTrue);
            }
            else
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.HerstellerURL#$", visibilityFalse);
            }

            if (artikel.Hersteller != null && artikel.Hersteller.Beschreibung.HasContent())
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.HerstellerBeschreibung#$", visibilityTrue);
            }
            else
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.HerstellerBeschreibung#$", visibilityFalse);
            }

            if (artikel.Mpn.HasContent())
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.HAN#$", visibilityTrue);
            }
            else
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.HAN#$", visibilityFalse);
            }

            if (artikel.Ean.HasContent())
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.EAN#$", visibilityTrue);
            }
            else
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.EAN#$", visibilityFalse);
            }

            if (artikel.Isbn.HasContent())
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.ISBN#$", visibilityTrue);
            }
            else
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.ISBN#$", visibilityFalse);
            }

            // Preis and Artikelpreis share one test, just as their text placeholders share
            // artikel.Preis.
            if (artikel.Preis.HasContent())
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.Preis#$", visibilityTrue);
            }
            else
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.Preis#$", visibilityFalse);
            }

            if (artikel.Preis.HasContent())
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.Artikelpreis#$", visibilityTrue);
            }
            else
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.Artikelpreis#$", visibilityFalse);
            }

            // Uses the same "> 0" rule as the Sonderpreis text, so a hidden block never shows an
            // empty price.
            if (artikel.PreisReduziert > 0)
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.Sonderpreis#$", visibilityTrue);
            }
            else
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.Sonderpreis#$", visibilityFalse);
            }

            if (artikel.MwSt != null && artikel.MwSt.Satz.HasContent())
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.MwStSatz#$", visibilityTrue);
            }
            else
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.MwStSatz#$", visibilityFalse);
            }

            // Only the unit decides this flag. The Grundpreis volume has no flag of its own here.
            if (artikel.Grundpreis != null && artikel.Grundpreis.Unit.HasContent())
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.GrundpreisEinheit#$", visibilityTrue);
            }
            else
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.GrundpreisEinheit#$", visibilityFalse);
            }

            if (artikel.MindestBestellMenge.HasContent())
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.MinBestellmenge#$", visibilityTrue);
            }
            else
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.MinBestellmenge#$", visibilityFalse);
            }

            if (artikel.Anmerkung.HasContent())
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.Anmerkung#$", visibilityTrue);
            }
            else
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.Anmerkung#$", visibilityFalse);
            }

            // The weight flag follows the same "> 0" rule as the Gewicht text.
            if (artikel.ArtikelGewicht > 0)
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.Gewicht#$", visibilityTrue);
            }
            else
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.Gewicht#$", visibilityFalse);
            }

            if (artikel.KurzBeschreibung.HasContent())
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.Kurzbeschreibung#$", visibilityTrue);
            }
            else
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.Kurzbeschreibung#$", visibilityFalse);
            }

            if (artikel.Lieferzeit.HasContent())
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.Lieferzeit#$", visibilityTrue);
            }
            else
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.Lieferzeit#$", visibilityFalse);
            }

            if (artikel.PreisUvp > 0)
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.UVP#$", visibilityTrue);
            }
            else
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.UVP#$", visibilityFalse);
            }

            if (artikel.Suchbegriffe.HasContent())
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.Suchbegriffe#$", visibilityTrue);
            }
            else
            {
                descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit.Suchbegriffe#$", visibilityFalse);
            }
            #endregion

            #region Bild
            // For images selected by Url.IsNullOrEmpty(false) that also have an Image, an
            // ArtikelBildUploadTask tagged "TemplateBild" is created and its OnCreate is called.
            // This runs before the numbered loop, which reads each image's Url afterwards.
            foreach (ArtikelBild artikelBild in artikel.ArtikelBilder.Where(x => x.Url.IsNullOrEmpty(false) && x.Image != null))
                new ArtikelBildUploadTask(artikelBild, "TemplateBild", PictureFileSize.Undefined).OnCreate();

            // Numbered placeholders run from 1 to 99. A token such as $#Bild.URL100#$ is never
            // filled and is stripped in the cleanup.
            for (int i = 1; i < 100; i++)
            {
                // Every token ends in "#$", so replacing $#Bild.URL1#$ cannot touch
                // $#Bild.URL10#$. The same holds for the numbered flags.
                string varBildURL = $"$#Bild.URL{i}#$";
                string varBildKommentar = $"$#Bild.Kommentar{i}#$";

                if (descWithTemplate.Contains(varBildURL))
                {
                    var resultBildUrl = string.Empty;
                    var resultBildKommentar = string.Empty;
                    // Only images with a Url are counted, so the numbering skips the others. With
                    // images A (Url), B (no Url), C (Url), $#Bild.URL2#$ becomes C's Url. The list
                    // is rebuilt for every number whose token is present.
                    var bilder = artikel.ArtikelBilder.Where(bild => bild.Url.HasContent()).ToList();
                    // A number beyond the count leaves URL and comment empty. With one usable
                    // image, $#Bild.URL2#$ becomes "" and its flags display:none.
                    if (bilder.Count >= i && bilder[i - 1] != null)
                    {
                        resultBildUrl = bilder[i - 1].Url;
                        resultBildKommentar = bilder[i - 1].Beschreibung;
                    }

                    descWithTemplate = descWithTemplate.Replace(varBildURL, resultBildUrl);
                    descWithTemplate = descWithTemplate.Replace(varBildKommentar, resultBildKommentar);
                    // Visibility depends on the URL alone. A picture with a URL but no comment is
                    // still shown, and its comment token is replaced with the empty or null
                    // Beschreibung.
                    if (resultBildUrl.HasContent())
                    {
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Bild{i}#$", visibilityTrue);
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Bild.URL{i}#$", visibilityTrue);
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Bild.Kommentar{i}#$", visibilityTrue);
                    }
                    else
                    {
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Bild{i}#$", visibilityFalse);
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Bild.URL{i}#$", visibilityFalse);
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Bild.Kommentar{i}#$", visibilityFalse);
                    }
                }
                else
                {
                    // When the URL token is missing, the three flags for this number are hidden
                    // even if a $#Bild.Kommentar{i}#$ exists. That comment token is not filled and
                    // is removed in the cleanup.
                    descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Bild{i}#$", visibilityFalse);
                    descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Bild.URL{i}#$", visibilityFalse);
                    descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Bild.Kommentar{i}#$", visibilityFalse);
                }

                if (!descWithTemplate.Contains(varBildKommentar))
                {
                    descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Bild{i}#$", visibilityFalse);
                    descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Bild.URL{i}#$", visibilityFalse);
                    descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Bild.Kommentar{i}#$", visibilityFalse);
                }
            }
            #endregion

            #region Link
            // Links are numbered over ArtikelLinks as stored, without filtering. An entry with an
            // empty Url still takes up a number and renders its flags as display:none.
            for (int i = 1; i < 100; i++)
            {
                string varLinkURL = $"$#Link.URL{i}#$";
                string varLinkName = $"$#Link.Name{i}#$";

                if (descWithTemplate.Contains(varLinkURL))
                {
                    var resultLinkUrl = string.Empty;
                    var resultLinkName = string.Empty;
                    // A missing or null entry yields empty URL and name, so the template's slot
                    // collapses through its flags.
                    if (artikel.ArtikelLinks.Count >= i && artikel.ArtikelLinks[i - 1] != null)
                    {
                        resultLinkUrl = artikel.ArtikelLinks[i - 1].Url;
                        resultLinkName = artikel.ArtikelLinks[i - 1].Name;
                    }

                    descWithTemplate = descWithTemplate.Replace(varLinkURL, resultLinkUrl);
                    descWithTemplate = descWithTemplate.Replace(varLinkName, resultLinkName);
                    // As with images, only the URL decides the three link flags. A link with a URL
                    // but no name stays visible.
                    if (resultLinkUrl.HasContent())
                    {
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Link{i}#$", visibilityTrue);
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Link.URL{i}#$", visibilityTrue);
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Link.Name{i}#$", visibilityTrue);
                    }
                    else
                    {
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Link{i}#$", visibilityFalse);
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Link.URL{i}#$", visibilityFalse);
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Link.Name{i}#$", visibilityFalse);
                    }
                }
                else
                {
                    descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Link{i}#$", visibilityFalse);
                    descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Link.URL{i}#$", visibilityFalse);
                    descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Link.Name{i}#$", visibilityFalse);
                }

                if (!descWithTemplate.Contains(varLinkName))
                {
                    descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Link{i}#$", visibilityFalse);
                    descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Link.URL{i}#$", visibilityFalse);
                    descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Link.Name{i}#$", visibilityFalse);
                }
            }
            #endregion

            #region Attribut
            // Numbered attributes are filled only when the Titel token for that number is present.
            // A template that uses only $#Attribut.Wert{i}#$ gets no value and loses that token in
            // the cleanup.
            for (int i = 1; i < 100; i++)
            {
                string varAttributTitel = $"$#Attribut.Titel{i}#$";
                string varAttributWert = $"$#Attribut.Wert{i}#$";

                if (descWithTemplate.Contains(varAttributTitel))
                {
                    var resultAttributTitel = string.Empty;
                    var resultAttributWert = string.Empty;
                    // Indexes the unfiltered attribute list, so $#Attribut.Titel3#$ is the third
                    // attribute whatever its content.
                    if (artikel.ArtikelAttribute.Count >= i && artikel.ArtikelAttribute[i - 1] != null)
                    {
                        resultAttributTitel = artikel.ArtikelAttribute[i - 1].Titel;
                        resultAttributWert = artikel.ArtikelAttribute[i - 1].Wert;
                    }

                    descWithTemplate = descWithTemplate.Replace(varAttributTitel, resultAttributTitel);
                    descWithTemplate = descWithTemplate.Replace(varAttributWert, resultAttributWert);
                    // The group flag shows when either title or value has content, while the Titel
                    // and Wert flags below each follow their own part.
                    if (resultAttributTitel.HasContent() || resultAttributWert.HasContent())
                    {
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Attribut{i}#$", visibilityTrue);
                    }
                    else
                    {
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Attribut{i}#$", visibilityFalse);
                    }

                    if (resultAttributTitel.HasContent())
                    {
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Attribut.Titel{i}#$", visibilityTrue);
                    }
                    else
                    {
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Attribut.Titel{i}#$", visibilityFalse);
                    }

                    if (resultAttributWert.HasContent())
                    {
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Attribut.Wert{i}#$", visibilityTrue);
                    }
                    else
                    {
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Attribut.Wert{i}#$", visibilityFalse);
                    }
                }
                else
                {
                    descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Attribut{i}#$", visibilityFalse);
                    descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Attribut.Titel{i}#$", visibilityFalse);
                    descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Attribut.Wert{i}#$", visibilityFalse);
                }

                if (!descWithTemplate.Contains(varAttributWert))
                {
                    descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Attribut{i}#$", visibilityFalse);
                    descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Attribut.Titel{i}#$", visibilityFalse);
                    descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Attribut.Wert{i}#$", visibilityFalse);
                }
            }

            // Named access: each attribute fills a token built from its title. Every attribute
            // must have a non-null Titel, since Titel.Replace is called on it.
            foreach (var attribut in artikel.ArtikelAttribute)
            {
                // For Titel "Farbe Innen" and Wert "Rot", both $#Attribut.Farbe Innen#$ and the
                // space-free $#Attribut.FarbeInnen#$ below become "Rot".
                string varNameGer = $"$#Attribut.{attribut.Titel}#$";
                string varNameGerWithoutSpace = $"$#Attribut.{attribut.Titel.Replace(" ", string.Empty)}#$";

                // When two attributes share a title, the first in list order replaces every
                // occurrence. The second then finds no token and sets no flag, because the flag
                // was already consumed.
                if (descWithTemplate.Contains(varNameGer))
                {
                    descWithTemplate = descWithTemplate.Replace(varNameGer, attribut.Wert);
                    descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Attribut.{attribut.Titel}#$", visibilityTrue);
                }
                else
                {
                    descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Attribut.{attribut.Titel}#$", visibilityFalse);
                }

                if (descWithTemplate.Contains(varNameGerWithoutSpace))
                {
                    descWithTemplate = descWithTemplate.Replace(varNameGerWithoutSpace, attribut.Wert);
                    descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Attribut.{attribut.Titel.Replace(" ", string.Empty)}#$", visibilityTrue);
                }
                else
                {
                    descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Attribut.{attribut.Titel.Replace(" ", string.Empty)}#$", visibilityFalse);
                }

                // A positive Tab also exposes the attribute through tab tokens. With Tab 2,
                // "$#Attribut.tab2 name#$" and "$#Attribut.tab2name#$" take the title, and the
                // matching "inhalt" tokens take the value.
                if (attribut.Tab > 0)
                {
                    // Both spellings, with and without the space before "name", are accepted. If
                    // several attributes share a Tab number, the first in list order fills its
                    // tokens.
                    string varAttributName = $"$#Attribut.tab{attribut.Tab} name#$";
                    string varAttributNameWithoutSpace = $"$#Attribut.tab{attribut.Tab}name#$";

                    if (descWithTemplate.Contains(varAttributName))
                    {
                        descWithTemplate = descWithTemplate.Replace(varAttributName, attribut.Titel);
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Attribut.tab{attribut.Tab} name#$", visibilityTrue);
                    }
                    else
                    {
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Attribut.tab{attribut.Tab} name#$", visibilityFalse);
                    }

                    if (descWithTemplate.Contains(varAttributNameWithoutSpace))
                    {
                        descWithTemplate = descWithTemplate.Replace(varAttributNameWithoutSpace, attribut.Titel);
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Attribut.tab{attribut.Tab}name#$", visibilityTrue);
                    }
                    else
                    {
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Attribut.tab{attribut.Tab}name#$", visibilityFalse);
                    }

                    // The "inhalt" tokens receive the attribute value, just as the "name" tokens
                    // above receive its title.
                    string varAttributInhalt = $"$#Attribut.tab{attribut.Tab} inhalt#$";
                    string varAttributInhaltWithoutSpace = $"$#Attribut.tab{attribut.Tab}inhalt#$";

                    if (descWithTemplate.Contains(varAttributInhalt))
                    {
                        descWithTemplate = descWithTemplate.Replace(varAttributInhalt, attribut.Wert);
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Attribut.tab{attribut.Tab} inhalt#$", visibilityTrue);
                    }
                    else
                    {
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Attribut.tab{attribut.Tab} inhalt#$", visibilityFalse);
                    }

                    if (descWithTemplate.Contains(varAttributInhaltWithoutSpace))
                    {
                        descWithTemplate = descWithTemplate.Replace(varAttributInhaltWithoutSpace, attribut.Wert);
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Attribut.tab{attribut.Tab}inhalt#$", visibilityTrue);
                    }
                    else
                    {
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Attribut.tab{attribut.Tab}inhalt#$", visibilityFalse);
                    }
                }
            }
            #endregion

            #region Eigenes Feld
            // Only EigeneFelder is null-checked. ArtikelBilder, ArtikelLinks, ArtikelAttribute,
            // ArtikelMerkmale, ArtikelQuerverkaufe and EigenschaftenNamen are dereferenced
            // directly and must not be null.
            if (artikel.EigeneFelder != null)
            {
                // Same numbered scheme as for attributes, applied to own fields with
                // $#EigenesFeld.Titel{i}#$ and $#EigenesFeld.Wert{i}#$.
                for (int i = 1; i < 100; i++)
                {
                    string varAttributTitel = $"$#EigenesFeld.Titel{i}#$";
                    string varAttributWert = $"$#EigenesFeld.Wert{i}#$";

                    if (descWithTemplate.Contains(varAttributTitel))
                    {
                        var resultAttributTitel = string.Empty;
                        var resultAttributWert = string.Empty;
                        if (artikel.EigeneFelder.Count >= i && artikel.EigeneFelder[i - 1] != null)
                        {
                            resultAttributTitel = artikel.EigeneFelder[i - 1].Titel;
                            resultAttributWert = artikel.EigeneFelder[i - 1].Wert;
                        }

                        descWithTemplate = descWithTemplate.Replace(varAttributTitel, resultAttributTitel);
                        descWithTemplate = descWithTemplate.Replace(varAttributWert, resultAttributWert);
                        if (resultAttributTitel.HasContent() || resultAttributWert.HasContent())
                        {
                            descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld{i}#$", visibilityTrue);
                        }
                        else
                        {
                            descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld{i}#$", visibilityFalse);
                        }

                        if (resultAttributTitel.HasContent())
                        {
                            descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld.Titel{i}#$", visibilityTrue);
                        }
                        else
                        {
                            descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld.Titel{i}#$", visibilityFalse);
                        }

                        if (resultAttributWert.HasContent())
                        {
                            descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld.Wert{i}#$", visibilityTrue);
                        }
                        else
                        {
                            descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld.Wert{i}#$", visibilityFalse);
                        }
                    }
                    else
                    {
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld{i}#$", visibilityFalse);
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld.Titel{i}#$", visibilityFalse);
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld.Wert{i}#$", visibilityFalse);
                    }

                    if (!descWithTemplate.Contains(varAttributWert))
                    {
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld{i}#$", visibilityFalse);
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld.Titel{i}#$", visibilityFalse);
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld.Wert{i}#$", visibilityFalse);
                    }
                }

                // Named and tab access for own fields, built the same way as for attributes. A
                // field's Titel must not be null, and the first field wins on a shared title or
                // Tab.
                foreach (var attribut in artikel.EigeneFelder)
                {
                    string varNameGer = $"$#EigenesFeld.{attribut.Titel}#$";
                    string varNameGerWithoutSpace = $"$#EigenesFeld.{attribut.Titel.Replace(" ", string.Empty)}#$";

                    if (descWithTemplate.Contains(varNameGer))
                    {
                        descWithTemplate = descWithTemplate.Replace(varNameGer, attribut.Wert);
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld.{attribut.Titel}#$", visibilityTrue);
                    }
                    else
                    {
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld.{attribut.Titel}#$", visibilityFalse);
                    }

                    if (descWithTemplate.Contains(varNameGerWithoutSpace))
                    {
                        descWithTemplate = descWithTemplate.Replace(varNameGerWithoutSpace, attribut.Wert);
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld.{attribut.Titel.Replace(" ", string.Empty)}#$", visibilityTrue);
                    }
                    else
                    {
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld.{attribut.Titel.Replace(" ", string.Empty)}#$", visibilityFalse);
                    }

                    if (attribut.Tab > 0)
                    {
                        string varAttributName = $"$#EigenesFeld.tab{attribut.Tab} name#$";
                        string varAttributNameWithoutSpace = $"$#EigenesFeld.tab{attribut.Tab}name#$";

                        if (descWithTemplate.Contains(varAttributName))
                        {
                            descWithTemplate = descWithTemplate.Replace(varAttributName, attribut.Titel);
                            descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld.tab{attribut.Tab} name#$", visibilityTrue);
                        }
                        else
                        {
                            descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld.tab{attribut.Tab} name#$", visibilityFalse);
                        }

                        if (descWithTemplate.Contains(varAttributNameWithoutSpace))
                        {
                            descWithTemplate = descWithTemplate.Replace(varAttributNameWithoutSpace, attribut.Titel);
                            descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld.tab{attribut.Tab}name#$", visibilityTrue);
                        }
                        else
                        {
                            descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld.tab{attribut.Tab}name#$", visibilityFalse);
                        }

                        string varAttributInhalt = $"$#EigenesFeld.tab{attribut.Tab} inhalt#$";
                        string varAttributInhaltWithoutSpace = $"$#EigenesFeld.tab{attribut.Tab}inhalt#$";

                        if (descWithTemplate.Contains(varAttributInhalt))
                        {
                            descWithTemplate = descWithTemplate.Replace(varAttributInhalt, attribut.Wert);
                            descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld.tab{attribut.Tab} inhalt#$", visibilityTrue);
                        }
                        else
                        {
                            descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld.tab{attribut.Tab} inhalt#$", visibilityFalse);
                        }

                        if (descWithTemplate.Contains(varAttributInhaltWithoutSpace))
                        {
                            descWithTemplate = descWithTemplate.Replace(varAttributInhaltWithoutSpace, attribut.Wert);
                            descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld.tab{attribut.Tab}inhalt#$", visibilityTrue);
                        }
                        else
                        {
                            descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld.tab{attribut.Tab}inhalt#$", visibilityFalse);
                        }
                    }
                }

                // A second token syntax for own fields. These are plain string replacements, not
                // regex patterns, so each "?" is a literal character in the template text.
                for (int i = 1; i < 100; i++)
                {
                    // Matches template text such as "$?#?EigenesFeld?.Titel1#$". Indexing is the
                    // same as in the first numbered loop.
                    string varAttributTitel = $"$?#?EigenesFeld?.Titel{i}#$";
                    string varAttributWert = $"$?#?EigenesFeld?.Wert{i}#$";

                    if (descWithTemplate.Contains(varAttributTitel))
                    {
                        var resultAttributTitel = string.Empty;
                        var resultAttributWert = string.Empty;
                        if (artikel.EigeneFelder.Count >= i && artikel.EigeneFelder[i - 1] != null)
                        {
                            resultAttributTitel = artikel.EigeneFelder[i - 1].Titel;
                            resultAttributWert = artikel.EigeneFelder[i - 1].Wert;
                        }

                        descWithTemplate = descWithTemplate.Replace(varAttributTitel, resultAttributTitel);
                        descWithTemplate = descWithTemplate.Replace(varAttributWert, resultAttributWert);
                        if (resultAttributTitel.HasContent() || resultAttributWert.HasContent())
                        {
                            descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld{i}#$", visibilityTrue);
                        }
                        else
                        {
                            descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld{i}#$", visibilityFalse);
                        }

                        if (resultAttributTitel.HasContent())
                        {
                            descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld.Titel{i}#$", visibilityTrue);
                        }
                        else
                        {
                            descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld.Titel{i}#$", visibilityFalse);
                        }

                        if (resultAttributWert.HasContent())
                        {
                            descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld.Wert{i}#$", visibilityTrue);
                        }
                        else
                        {
                            descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld.Wert{i}#$", visibilityFalse);
                        }
                    }
                    else
                    {
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld{i}#$", visibilityFalse);
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld.Titel{i}#$", visibilityFalse);
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld.Wert{i}#$", visibilityFalse);
                    }

                    if (!descWithTemplate.Contains(varAttributWert))
                    {
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld{i}#$", visibilityFalse);
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld.Titel{i}#$", visibilityFalse);
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld.Wert{i}#$", visibilityFalse);
                    }
                }

                // Named access in the "?" syntax. For Titel "Farbe" the token is
                // "$?#?EigenesFeld?.Farbe#$", and its space-free variant is built the same way.
                foreach (var attribut in artikel.EigeneFelder)
                {
                    string varNameGer = $"$?#?EigenesFeld?.{attribut.Titel}#$";
                    string varNameGerWithoutSpace = $"$?#?EigenesFeld?.{attribut.Titel.Replace(" ", string.Empty)}#$";

                    if (descWithTemplate.Contains(varNameGer))
                    {
                        descWithTemplate = descWithTemplate.Replace(varNameGer, attribut.Wert);
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld.{attribut.Titel}#$", visibilityTrue);
                    }
                    else
                    {
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld.{attribut.Titel}#$", visibilityFalse);
                    }

                    if (descWithTemplate.Contains(varNameGerWithoutSpace))
                    {
                        descWithTemplate = descWithTemplate.Replace(varNameGerWithoutSpace, attribut.Wert);
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld.{attribut.Titel.Replace(" ", string.Empty)}#$", visibilityTrue);
                    }
                    else
                    {
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld.{attribut.Titel.Replace(" ", string.Empty)}#$", visibilityFalse);
                    }

                    if (attribut.Tab > 0)
                    {
                        // Tab tokens in the "?" syntax, for example "$?#?EigenesFeld?.tab1 name#$"
                        // for a field with Tab 1.
                        string varAttributName = $"$?#?EigenesFeld?.tab{attribut.Tab} name#$";
                        string varAttributNameWithoutSpace = $"$?#?EigenesFeld?.tab{attribut.Tab}name#$";

                        if (descWithTemplate.Contains(varAttributName))
                        {
                            descWithTemplate = descWithTemplate.Replace(varAttributName, attribut.Titel);
                            descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld.tab{attribut.Tab} name#$", visibilityTrue);
                        }
                        else
                        {
                            descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld.tab{attribut.Tab} name#$", visibilityFalse);
                        }

                        if (descWithTemplate.Contains(varAttributNameWithoutSpace))
                        {
                            descWithTemplate = descWithTemplate.Replace(varAttributNameWithoutSpace, attribut.Titel);
                            descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld.tab{attribut.Tab}name#$", visibilityTrue);
                        }
                        else
                        {
                            descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld.tab{attribut.Tab}name#$", visibilityFalse);
                        }

                        string varAttributInhalt = $"$?#?EigenesFeld?.tab{attribut.Tab} inhalt#$";
                        string varAttributInhaltWithoutSpace = $"$?#?EigenesFeld?.tab{attribut.Tab}inhalt#$";

                        if (descWithTemplate.Contains(varAttributInhalt))
                        {
                            descWithTemplate = descWithTemplate.Replace(varAttributInhalt, attribut.Wert);
                            descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld.tab{attribut.Tab} inhalt#$", visibilityTrue);
                        }
                        else
                        {
                            descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld.tab{attribut.Tab} inhalt#$", visibilityFalse);
                        }

                        if (descWithTemplate.Contains(varAttributInhaltWithoutSpace))
                        {
                            descWithTemplate = descWithTemplate.Replace(varAttributInhaltWithoutSpace, attribut.Wert);
                            descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld.tab{attribut.Tab}inhalt#$", visibilityTrue);
                        }
                        else
                        {
                            descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.EigenesFeld.tab{attribut.Tab}inhalt#$", visibilityFalse);
                        }
                    }
                }
            }
            #endregion

            #region Merkmale
            // Features use the same numbered scheme as attributes. result holds the title and
            // resultSource holds the value.
            for (int i = 1; i < 100; i++)
            {
                string varMerkmalTitel = $"$#Merkmal.Titel{i}#$";
                string varMerkmalWert = $"$#Merkmal.Wert{i}#$";

                if (descWithTemplate.Contains(varMerkmalTitel))
                {
                    var result = string.Empty;
                    var resultSource = string.Empty;
                    // Indexes the unfiltered feature list. A missing entry gives empty title and
                    // value, so all three flags for that number are hidden.
                    if (artikel.ArtikelMerkmale.Count >= i && artikel.ArtikelMerkmale[i - 1] != null)
                    {
                        result = artikel.ArtikelMerkmale[i - 1].Titel;
                        resultSource = artikel.ArtikelMerkmale[i - 1].Wert;
                    }

                    descWithTemplate = descWithTemplate.Replace(varMerkmalTitel, result);
                    descWithTemplate = descWithTemplate.Replace(varMerkmalWert, resultSource);
                    if (result.HasContent() || resultSource.HasContent())
                    {
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Merkmal{i}#$", visibilityTrue);
                    }
                    else
                    {
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Merkmal{i}#$", visibilityFalse);
                    }

                    if (result.HasContent())
                    {
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Merkmal.Titel{i}#$", visibilityTrue);
                    }
                    else
                    {
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Merkmal.Titel{i}#$", visibilityFalse);
                    }

                    if (resultSource.HasContent())
                    {
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Merkmal.Wert{i}#$", visibilityTrue);
                    }
                    else
                    {
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Merkmal.Wert{i}#$", visibilityFalse);
                    }
                }
                else
                {
                    descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Merkmal{i}#$", visibilityFalse);
                    descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Merkmal.Titel{i}#$", visibilityFalse);
                    descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Merkmal.Wert{i}#$", visibilityFalse);
                }

                if (!descWithTemplate.Contains(varMerkmalWert))
                {
                    descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Merkmal{i}#$", visibilityFalse);
                    descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Merkmal.Titel{i}#$", visibilityFalse);
                    descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Merkmal.Wert{i}#$", visibilityFalse);
                }
            }

            // Named access to features by title, with and without spaces. Unlike attributes, there
            // are no tab tokens. Titel must not be null.
            foreach (var attribut in artikel.ArtikelMerkmale)
            {
                string varNameGer = $"$#Merkmal.{attribut.Titel}#$";
                string varNameGerWithoutSpace = $"$#Merkmal.{attribut.Titel.Replace(" ", string.Empty)}#$";

                if (descWithTemplate.Contains(varNameGer))
                {
                    descWithTemplate = descWithTemplate.Replace(varNameGer, attribut.Wert);
                    descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Merkmal.{attribut.Titel}#$", visibilityTrue);
                }
                else
                {
                    descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Merkmal.{attribut.Titel}#$", visibilityFalse);
                }

                if (descWithTemplate.Contains(varNameGerWithoutSpace))
                {
                    descWithTemplate = descWithTemplate.Replace(varNameGerWithoutSpace, attribut.Wert);
                    descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Merkmal.{attribut.Titel.Replace(" ", string.Empty)}#$", visibilityTrue);
                }
                else
                {
                    descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Merkmal.{attribut.Titel.Replace(" ", string.Empty)}#$", visibilityFalse);
                }
            }
            #endregion

            #region Querverkaufe
            // Cross-sells expose only the article number, through $#Cross.ArtNr{i}#$. The two
            // flags follow whether that number has content.
            for (int i = 1; i < 100; i++)
            {
                string varArtNr = $"$#Cross.ArtNr{i}#$";

                if (descWithTemplate.Contains(varArtNr))
                {
                    var resultArtNr = string.Empty;
                    if (artikel.ArtikelQuerverkaufe.Count >= i && artikel.ArtikelQuerverkaufe[i - 1] != null)
                    {
                        // The i-th cross-sell in list order fills the i-th token. A missing or
                        // null entry yields an empty number and hidden flags.
                        resultArtNr = artikel.ArtikelQuerverkaufe[i - 1].ArtikelNummer;
                    }

                    descWithTemplate = descWithTemplate.Replace(varArtNr, resultArtNr);
                    if (resultArtNr.HasContent())
                    {
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Cross{i}#$", visibilityTrue);
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Cross.ArtNr{i}#$", visibilityTrue);
                    }
                    else
                    {
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Cross{i}#$", visibilityFalse);
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Cross.ArtNr{i}#$", visibilityFalse);
                    }
                }
                else
                {
                    descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Cross{i}#$", visibilityFalse);
                    descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Cross.ArtNr{i}#$", visibilityFalse);
                }
            }
            #endregion

            #region Eigenschaften
            // Properties expose only their name, through $#Eigenschaft.Name{i}#$, taken from
            // EigenschaftenNamen in list order.
            for (int i = 1; i < 100; i++)
            {
                string varName = $"$#Eigenschaft.Name{i}#$";

                if (descWithTemplate.Contains(varName))
                {
                    var result = string.Empty;
                    if (artikel.EigenschaftenNamen.Count >= i && artikel.EigenschaftenNamen[i - 1] != null)
                    {
                        result = artikel.EigenschaftenNamen[i - 1].Name;
                    }

                    descWithTemplate = descWithTemplate.Replace(varName, result);
                    if (result.HasContent())
                    {
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Eigenschaft{i}#$", visibilityTrue);
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Eigenschaft.Name{i}#$", visibilityTrue);
                    }
                    else
                    {
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Eigenschaft{i}#$", visibilityFalse);
                        descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Eigenschaft.Name{i}#$", visibilityFalse);
                    }
                }
                else
                {
                    descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Eigenschaft{i}#$", visibilityFalse);
                    descWithTemplate = descWithTemplate.Replace($"$#Sichtbarkeit.Eigenschaft.Name{i}#$", visibilityFalse);
                }
            }
            #endregion

            #region TemplateVars
            // Template variables run after all built-in steps. A variable whose token equals a
            // built-in placeholder finds nothing left to replace, and its flag is set to
            // display:none.
            foreach (TemplateVar templateVar in TemplateVars)
            {
                if (descWithTemplate.Contains(templateVar.Variable))
                {
                    descWithTemplate = descWithTemplate.Replace(templateVar.Variable, templateVar.Wert);
                    // The flag token is built by dropping "$#" from the variable. For Variable
                    // "$#Versand#$" this gives "Versand#$", so the flag is
                    // "$#Sichtbarkeit.Versand#$".
                    descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit." + templateVar.Variable.Replace("$#", string.Empty), visibilityTrue);
                }
                else
                {
                    descWithTemplate = descWithTemplate.Replace("$#Sichtbarkeit." + templateVar.Variable.Replace("$#", string.Empty), visibilityFalse);
                }
            }
            #endregion

            #region unused Visibility
            try
            {
                // The lazy (.+?) makes each match stop at the first "#$". "$#Sichtbarkeit.A#$ x
                // $#Sichtbarkeit.B#$" therefore gives two matches, not one that spans both.
                var regex = new Regex(@"\$\#Sichtbarkeit(.+?)\#\$");
                // Matches enumerates the string as it was when Matches was called. Reassigning
                // descWithTemplate inside the loop does not change what is enumerated.
                foreach (Match match in regex.Matches(descWithTemplate))
                {
                    ExceptionUtils.DoCatched(() =>
                    {
                        // Replace changes every occurrence of the matched flag, so a later
                        // duplicate match has nothing left to replace.
                        descWithTemplate = descWithTemplate.Replace(match.Groups[0].Value, visibilityFalse);
                    },false,Log.LogLevel.Warning);
                }
            }
            catch{}
            
            try
            {
                // The same sweep for flags written in the "$?#Sichtbarkeit...#$" syntax.
                var regex = new Regex(@"\$\?\#Sichtbarkeit(.+?)\#\$");
                foreach (Match match in regex.Matches(descWithTemplate))
                {
                    ExceptionUtils.DoCatched(() =>
                    {
                        descWithTemplate = descWithTemplate.Replace(match.Groups[0].Value, visibilityFalse);
                    },false,Log.LogLevel.Warning);
                }
            }
            catch{}
            #endregion

            #region Clean up
            // Only CRLF pairs are removed; a lone "\n" stays. Removing them first lets the cleanup
            // patterns below match tokens that were split by a CRLF line break, since "." does not
            // match a newline.
            descWithTemplate = descWithTemplate.Replace("\r\n", string.Empty);

            // The Contains tests are cheap checks that skip the regex when no token delimiters are
            // left.
            if (descWithTemplate.Contains("$#") && descWithTemplate.Contains("#$"))
            {
                // Removes leftover $#...#$ tokens, each match being as short as possible. "a
                // $#Text.Unbekannt#$ b" becomes "a  b".
                descWithTemplate = Regex.Replace(descWithTemplate, @"\$\#(.*?[^#$]?)\#\$", string.Empty);
            }

            if (descWithTemplate.Contains("$?#") && descWithTemplate.Contains("#$"))
            {
                // Removes leftover tokens in the "$?#...#$" syntax, which the previous pattern
                // does not match because it requires "$#" with nothing in between.
                descWithTemplate = Regex.Replace(descWithTemplate, @"\$\?\#(.*?[^#$]?)\#\$", string.Empty);
            }
            #endregion

            // The result has all known placeholders filled and flags resolved. The article's own
            // fields are not overwritten with it.
            return descWithTemplate;
        }        
    }
}
