/*
 * Models a marketplace attribute with per-language names, name synonyms and per-language lists of
 * allowed values, and matches a product's ArtikelAttribut to one of a shop's attributes.
 * GetSelectedAttribute first finds the attribute from the product's title through name and synonym
 * lookups. It then finds the value from the product's Wert and writes SelectedName and
 * SelectedValue into the matched instance from the candidate list, so callers that reuse that list
 * see the latest selection. DefaultName and DefaultValue derive display fallbacks from names, API
 * name and values. The ToString overloads render German-labelled, indented text, nesting each
 * MarketplaceAttributeValue's own text one level deeper.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Logging;
using Draderel.Utils;

#endregion

namespace Draderel.Common.Interface
{
    public class MarketplaceAttribute
    {
        #region Properties

        public short Priority { get; set; }


        /// <summary>
        /// Language under which the name-taking constructors without a Sprache parameter store the
        /// name, and the first language DefaultName looks at.
        /// </summary>
        public static readonly Sprache DEFAULT_LANGUAGE = Sprache.Deutsch;


        /// <summary>
        /// Never returns null. It tries the DEFAULT_LANGUAGE name, then the first non-empty name in
        /// dictionary order, then ApiName, then the empty string. Example: if Names holds only one
        /// non-German entry "Color" and ApiName is "col", the German lookup fails and "Color" is
        /// returned.
        /// </summary>
        public string DefaultName
        {
            get
            {
                if (Names != null && Names.Count > 0)
                {
                    if (Names.TryGetValue(DEFAULT_LANGUAGE, out var n) && !string.IsNullOrEmpty(n))
                    {
                        return n;
                    }
                    // FirstOrDefault yields null when every name is null or empty, which falls
                    // through to ApiName.
                    n = Names.Values.FirstOrDefault(x => !string.IsNullOrEmpty(x));
                    if (n != null)
                    {
                        return n;
                    }
                }
                if (!string.IsNullOrEmpty(ApiName))
                {
                    return ApiName;
                }
                return string.Empty;
            }
        }


        /// <summary>
        /// Marketplace-side identifier; constructors that get a single name use it both here and as
        /// the display name.
        /// </summary>
        public string ApiName;
        public string ApiId;

        public Dictionary<Sprache, string> Names { get; set; } =
            new Dictionary<Sprache, string>();


        /// <summary>
        /// Searched by GetSelectedAttribute in the needle language after the exact name fails, and
        /// across all languages as the last attribute-matching step.
        /// </summary>
        public Dictionary<Sprache, List<string>> NameSynonymes { get; set; } =
            new Dictionary<Sprache, List<string>>();

        /// <summary>
        /// Set by GetSelectedAttribute to the name in the searched language, or to DefaultName when
        /// that language has no name.
        /// </summary>
        public string SelectedName;

        public bool IsRequired;

        public bool AllowMultiValue;

        public string Description;

        /// <summary>
        /// Asks DefaultValueByLanguage for each language in dictionary enumeration order and
        /// returns the first result with content; if none has content, the last language's result
        /// is returned.
        /// </summary>
        public string DefaultValue
        {
            get
            {
                // wenn das direkte Attribut keine Values enthält sind wir hier sofort fertig. Das kommt bei den SubCategoryWerten vor, wo wir die Values bereits im Merkmal mit übergeben haben. Die SubCategorieWerte haben dann keine Values
                if (Values == null || Values.Count == 0)
                {
                    return string.Empty;
                }

                var result = string.Empty;

                foreach (var language in Values.Keys)
                {
                    result = DefaultValueByLanguage(language);

                    if (result.HasContent())
                    {
                        return result;
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Looks only at the given language's list and tries four steps in order: the first
        /// IsDefault entry's Value, the first Value with content, the first IsDefault entry's
        /// ApiValue, then the first ApiValue with content. Example: entries [{Value "", ApiValue
        /// "red", IsDefault}, {Value "Blau"}] fail step one and return "Blau". Only when no Value
        /// has content can an ApiValue such as "red" win.
        /// </summary>
        public string DefaultValueByLanguage(Sprache sprache)
        {
            if (Values == null)
            {
                return string.Empty;
            }


            // wenn das direkte Attribut keine Values enthält sind wir hier sofort fertig. Das kommt bei den SubCategoryWerten vor, wo wir die Values bereits im Merkmal mit übergeben haben. Die SubCategorieWerte haben dann keine Values
            if (!Values.ContainsKey(sprache))
            {
                return string.Empty;
            }

            if (Values[sprache] == null || Values[sprache].Count == 0)
            {
                return string.Empty;
            }

            // Only the first IsDefault entry is considered, and the null-conditional covers lists
            // that have no default entry.
            var result = Values[sprache]
                         .FirstOrDefault(value => value.IsDefault)
                        ?.Value;
            if (result.HasContent())
            {
                return result;
            }

            result = Values[sprache]
                     .FirstOrDefault(value => value.Value.HasContent())
                    ?.Value;
            if (result.HasContent())
            {
                return result;
            }

            // hier wird noch weiter gesucht, falls keine richtigen Values vorhanden sind. Das heißt jetzt wenn keine Values vorhanden sind, wird der ApiValue genommen.

            result = Values[sprache]
                     .FirstOrDefault(value => value.IsDefault)
                    ?.ApiValue;

            if (result.HasContent())
            {
                return result;
            }

            result = Values[sprache]
                     .FirstOrDefault(value => value.ApiValue.HasContent())
                    ?.ApiValue;

            // Never returns null, so callers can compare or concatenate the result directly.
            return result ?? string.Empty;
        }

        /// <summary>
        /// Set by GetSelectedAttribute; after a successful match it holds either a known value or a
        /// new one built from the product's Wert.
        /// </summary>
        public MarketplaceAttributeValue SelectedValue;

        /// <summary>
        /// Constructors that take a value list set DropDown, and the one taking only a required
        /// flag sets FreieEingabe; all others leave the enum's default.
        /// </summary>
        public MarketplaceAttributeType Type;

        public MarketplaceAttributeDataType DataType;

        /// <summary>
        /// Allowed values keyed by language; read by DefaultValue, DefaultValueByLanguage,
        /// GetSelectedAttribute and ToString.
        /// </summary>
        public Dictionary<Sprache, List<MarketplaceAttributeValue>> Values { get; set; } =
            new Dictionary<Sprache, List<MarketplaceAttributeValue>>();

        public List<string> AllowedCategories { get; set; } = new List<string>();

        #endregion

        #region Constructors

        public MarketplaceAttribute()
        {
        }

        /// <summary>
        /// Uses the name both as ApiName and as the DEFAULT_LANGUAGE name, through the (string,
        /// Sprache) overload.
        /// </summary>
        public MarketplaceAttribute(string name)
            : this(name, DEFAULT_LANGUAGE)
        {
        }

        /// <summary>
        /// Binds to the (apiName, name, Sprache) overload because DEFAULT_LANGUAGE is a Sprache.
        /// </summary>
        public MarketplaceAttribute(string apiName, string name)
            : this(apiName, name, DEFAULT_LANGUAGE)
        {
        }

        /// <summary>
        /// Leaves Type at its default and IsRequired false, and adds no Values entry.
        /// </summary>
        public MarketplaceAttribute(string apiName, string name, string description)
        {
            ApiName = apiName;
            Names.Add(DEFAULT_LANGUAGE, name);
            Description = description;
        }

        public MarketplaceAttribute(string apiName, string name, string description, List<string> values, bool required)
            : this(apiName, name, description, values, required, DEFAULT_LANGUAGE)
        {
        }

        public MarketplaceAttribute(string apiName, string name, string description, List<MarketplaceAttributeValue> values, bool required)
            : this(apiName, name, description, values, required, DEFAULT_LANGUAGE)
        {
        }

        public MarketplaceAttribute(string apiName, string name, string description, bool required)
            : this(apiName, name, description, required, DEFAULT_LANGUAGE)
        {
        }


        public MarketplaceAttribute(string name, List<MarketplaceAttributeValue> values)
            : this(name, values, DEFAULT_LANGUAGE)
        {
        }

        public MarketplaceAttribute(string name, Sprache sprache)
        {
            ApiName = name;
            Names.Add(sprache, name);
        }

        public MarketplaceAttribute(string apiName, string name, Sprache sprache)
        {
            ApiName = apiName;
            Names.Add(sprache, name);
        }

        /// <summary>
        /// Wraps each string in a MarketplaceAttributeValue whose Value and ApiValue are that
        /// string, marking only the first as default; for ["S","M","L"], S becomes the default. A
        /// null list throws in the foreach after the other fields are already set.
        /// </summary>
        public MarketplaceAttribute(
            string apiName,
            string name,
            string description,
            List<string> values,
            bool required,
            Sprache sprache)
        {
            ApiName = apiName;
            Names.Add(sprache, name);
            Description = description;
            IsRequired = required;
            Type = MarketplaceAttributeType.DropDown;
            Values.Add(sprache, new List<MarketplaceAttributeValue>());
            var             defaultValue = true;
            foreach (var value in values)
            {
                Values[sprache]
                    .Add(new MarketplaceAttributeValue(value, defaultValue));
                defaultValue = false;
            }
        }

        public MarketplaceAttribute(
            string apiName,
            string name,
            string description,
            List<MarketplaceAttributeValue> values,
            bool required,
            Sprache sprache)
        {
            ApiName = apiName;
            Names.Add(sprache, name);
            Description = description;
            // Stores the caller's list itself, so later changes to that list show up in this
            // attribute.
            Values.Add(sprache, values);
            IsRequired = required;
            Type = MarketplaceAttributeType.DropDown;
        }

        /// <summary>
        /// Free-input attribute: no entry is added to Values, so DefaultValue returns the empty
        /// string.
        /// </summary>
        public MarketplaceAttribute(string apiName, string name, string description, bool required, Sprache sprache)
        {
            ApiName = apiName;
            Names.Add(sprache, name);
            Description = description;
            IsRequired = required;
            Type = MarketplaceAttributeType.FreieEingabe;
        }

        /// <summary>
        /// Like the (string, Sprache) constructor, but also stores a value list and sets DropDown.
        /// </summary>
        public MarketplaceAttribute(string name, List<MarketplaceAttributeValue> values, Sprache sprache)
        {
            ApiName = name;
            Names.Add(sprache, name);
            Values.Add(sprache, values);
            Type = MarketplaceAttributeType.DropDown;
        }

        #endregion

        /// <summary>
        /// Returns null when the attribute is null, its Wert is empty, shopId is not positive, no
        /// title is found, no candidates are available or no attribute matches. The title comes
        /// from Titels for the needle language, otherwise from Titel. Candidates come from the
        /// parameter or are loaded for the shop, so callers matching many attributes can pass the
        /// list once. Attribute search runs in four steps, each taking the first match in list
        /// order: exact name in the needle language, synonym in that language, name in any
        /// language, then synonym in any language.
        /// </summary>
        public static MarketplaceAttribute GetSelectedAttribute(ArtikelAttribut artikelAttribut,
                                                                Sprache                      needleLanguage,
                                                                long                         shopId, 
                                                             List<MarketplaceAttribute>   possibleMarketplaceAttributes = null)
        {
			if (artikelAttribut == null)
			{
				return null;
			}

			if (artikelAttribut.Wert.IsNullOrEmpty())
			{
				return null;
			}

			if (shopId <= 0)
			{
				return null;
			}

			MarketplaceAttribute selectedMarketplaceAttribute    = null;
            var                  needle = string.Empty;
            // es ist möglich dass das Artikelattribut nur in einer Sprache hinterlegt wurde (das passiert bei importen falls es nur in einer sprache importiert wird. 
            // in diesem Fall wird nach einem passenden Attribut in anderen Sprachen gesucht
            if (artikelAttribut.Titels != null && artikelAttribut.Titels.ContainsKey(needleLanguage))
            {
                needle = artikelAttribut.Titels[needleLanguage];
            }

            // Covers both a missing language entry and an empty one.
            if (needle.IsNullOrEmpty())
            {
                needle = artikelAttribut.Titel;
            }
            if (needle.IsNullOrEmpty())
			{
				return null;
			}

			if (possibleMarketplaceAttributes == null)
			{
				// The lambda assigns the captured parameter, so the loaded list is used for the
				// rest of this call.
				DatabaseConnector.DoWithUnicorn(unicorn =>
				{
								possibleMarketplaceAttributes = UMarketplaceAttribute.GetAllMarketplaceAttributeForShop(unicorn, shopId);
				});
			}

			// Also reached when the load produced no list.
			if (possibleMarketplaceAttributes == null)
			{
				return null;
			}

			selectedMarketplaceAttribute = possibleMarketplaceAttributes?.FirstOrDefault(atr => atr.Names.ContainsKey(needleLanguage) && atr.Names[needleLanguage] == needle);
			if (selectedMarketplaceAttribute == null)
			{
				selectedMarketplaceAttribute = possibleMarketplaceAttributes?.FirstOrDefault(atr => atr.NameSynonymes.ContainsKey(needleLanguage) && atr.NameSynonymes[needleLanguage].Any(syn => syn == needle));
			}
			if (selectedMarketplaceAttribute == null)
			{
				selectedMarketplaceAttribute = possibleMarketplaceAttributes?.FirstOrDefault(atr => atr.Names.Any(name => name.Value == needle));
			}
			if (selectedMarketplaceAttribute == null)
			{
				selectedMarketplaceAttribute = possibleMarketplaceAttributes?.FirstOrDefault(atr => atr.NameSynonymes.Any(name => name.Value.Any(syn => syn == needle)));
			}

			if (selectedMarketplaceAttribute == null)
            {
                return null;
            }

            // Example: the needle language has no name but DEFAULT_LANGUAGE has "Farbe", so
            // SelectedName becomes "Farbe" through DefaultName.
            selectedMarketplaceAttribute.SelectedName = selectedMarketplaceAttribute.Names.TryGetValue(needleLanguage, out var selectedName) ? selectedName : selectedMarketplaceAttribute.DefaultName;

            MarketplaceAttributeValue selectedMarketplaceAttributeValue = null;

            // Value search in the needle language first compares Value exactly with Wert, then
            // checks each value's ValueSynonymes for that language.
            if (selectedMarketplaceAttribute.Values.ContainsKey(needleLanguage))
            {
                selectedMarketplaceAttributeValue = selectedMarketplaceAttribute.Values[needleLanguage]?.FirstOrDefault(value => value.Value == artikelAttribut.Wert);
                if (selectedMarketplaceAttributeValue == null)
                {
                    selectedMarketplaceAttributeValue = selectedMarketplaceAttribute.Values[needleLanguage]?.FirstOrDefault(value => value.ValueSynonymes.ContainsKey(needleLanguage) && value.ValueSynonymes[needleLanguage].Any(syn => syn == artikelAttribut.Wert));
                }
            }
            // Fallback 1
            if (selectedMarketplaceAttributeValue == null)
            {
                // Tries each language's list in dictionary order. It compares Value with the
                // product's Werte entry for that language when that entry has content, and with
                // Wert otherwise; the first hit stops the loop.
                foreach (var valueLanguageDict in selectedMarketplaceAttribute.Values)
                {

					var marketplaceValueLanguage      = valueLanguageDict.Key;
                 
					var marketplaceAttributeValues     = valueLanguageDict.Value;
                    var needleWert = artikelAttribut.Wert;

                    // falls für diese sprache der aktuelle Attribut-Wert vorhanden ist, wird dieser benutzt.
                    if (artikelAttribut.Werte.ContainsKey(marketplaceValueLanguage) && artikelAttribut.Werte[marketplaceValueLanguage].HasContent())
                    {
                        needleWert = artikelAttribut.Werte[marketplaceValueLanguage];
                    }

                    selectedMarketplaceAttributeValue = marketplaceAttributeValues.FirstOrDefault(atrVal => atrVal.Value == needleWert);

                    if (selectedMarketplaceAttributeValue != null)
                    {
                        break;
                    }
                }

                // Second fallback: uses the same per-language needle, now compared with each
                // value's synonyms in every language.
                if (selectedMarketplaceAttributeValue == null)
                {
                    foreach (var valueLanguageDict in selectedMarketplaceAttribute.Values)
                    {

                        var marketplaceValueLanguage     = valueLanguageDict.Key;

                        var marketplaceAttributeValues   = valueLanguageDict.Value;
                        var needleWert                   = artikelAttribut.Wert;

                        // falls für diese sprache der aktuelle Attribut-Wert vorhanden ist, wird dieser benutzt.
                        if (artikelAttribut.Werte.ContainsKey(marketplaceValueLanguage) && artikelAttribut.Werte[marketplaceValueLanguage].HasContent())
                        {
                            needleWert = artikelAttribut.Werte[marketplaceValueLanguage];
                        }
                        foreach (var attributeValue in marketplaceAttributeValues)
                        {
                                // Looking in ValueSynonyms
                                foreach (var valueSynonym in attributeValue.ValueSynonymes)
                                {                               
                                    if(valueSynonym.Value.Any(atrVal => atrVal == needleWert))
                                    {
                                        selectedMarketplaceAttributeValue = attributeValue;
                                    }

                                    if (selectedMarketplaceAttributeValue != null)
                                    {
                                        break;
                                    }
                                }                            
                        }

                        if (selectedMarketplaceAttributeValue != null)
                        {
                            break;
                        }
                    }
                }
            }

            // When nothing matched, the product's Wert becomes a non-default value with equal
            // Value and ApiValue, so SelectedValue is never null on a returned attribute.
            if (selectedMarketplaceAttributeValue == null)
            {
                selectedMarketplaceAttributeValue = new MarketplaceAttributeValue(artikelAttribut.Wert, false);
            }
            selectedMarketplaceAttribute.SelectedValue = selectedMarketplaceAttributeValue;   
            return selectedMarketplaceAttribute;
        }

        public override string ToString()
        {
            return ToString(string.Empty);
        }

		/// <summary>
		/// Writes one line per fact, each prefixed with indentation: names, API id, additional
		/// names and synonyms, the required flag, description, type, allowed values per language
		/// and allowed categories. Any exception is logged as a warning and the text built so far
		/// is returned.
		/// </summary>
		public string ToString(string indentation)
        {
            var result = new StringBuilder();
            try
            {
                // Both names are shown only when they differ; otherwise a single Name line is
                // written.
                if (ApiName.HasContent() && DefaultName.HasContent() && ApiName != DefaultName)
                {
                    result.AppendLine($"{indentation}API Name: {ApiName}");
                    result.AppendLine($"{indentation}Default Name: {DefaultName}");
                }
                else if (DefaultName.HasContent())
                {
                    result.AppendLine($"{indentation}Name: {DefaultName}");
                }
                else if (ApiName.HasContent())
                {
                    result.AppendLine($"{indentation}Name: {ApiName}");
                }

                if (ApiId.HasContent())
                {
                    result.AppendLine($"{indentation}Api ID: {ApiId}");
                }

                // With more than one name, every name is listed with its language, followed by
                // that language's synonyms that differ from the name. With at most one name, only
                // the synonyms are listed, and only if some language has any.
                if (Names != null && Names.Count > 1)
                {
                    result.AppendLine($"{indentation}weitere Namen:");
                    foreach (var kvPair in Names)
                    {
                        var language = kvPair.Key;
                        var name = kvPair.Value;

                        result.AppendLine($"{indentation}    Sprache: {language} | Name: {name}");
                        
                        if (NameSynonymes != null && NameSynonymes.ContainsKey(language))
                        {
							foreach (var synonyme in NameSynonymes[language])
							{
								if (!synonyme.IsNullOrEmpty() && synonyme != name)
								{
									result.AppendLine($"{indentation}    Sprache: {language} | Name: {synonyme}");
								}
							}
                        }

                    }
                }

                else if(NameSynonymes != null && NameSynonymes.Count > 0) 
                {
					var hasData = NameSynonymes.Any(ns => ns.Value != null && ns.Value.Count > 0);
					if (hasData)
					{
						result.AppendLine($"{indentation}weitere Namen:");
						foreach (var kvPair in NameSynonymes)
						{
							if (kvPair.Value.Count == 0)
							{
								continue;
							}
							var language = kvPair.Key;
							foreach (var synonyme in kvPair.Value)
							{
								result.AppendLine($"{indentation}    Sprache: {language} | Name: {synonyme}");
							}
						}
					}

				}





				result.AppendLine($"{indentation}Pflichtattribut: {(IsRequired ? "ja" : "nein")}");

                if (Description.HasContent())
                {
                    // Also indents the description's continuation lines.
                    result.AppendLine(
                        $"{indentation}Beschreibung: {Description.Replace("\n", $"\n{indentation}")}");
                }

                result.AppendLine($"{indentation}Typ: {Type}");

                if (Values != null && Values.Count > 0)
                {
					var hasData = Values.Any(ns => ns.Value != null && ns.Value.Count > 0);
					if (hasData)
					{
						result.AppendLine($"{indentation}Erlaubte Werte:");
						foreach (var kvPair in Values)
						{
							var language = kvPair.Key;
							var values = kvPair.Value;
							if (values == null || values.Count == 0)
							{
								continue;
							}
							result.AppendLine($"{indentation}    Sprache: {language}");
							result.AppendLine($"{indentation}    Erlaubte Werte:");
							foreach (var value in values)
							{
								// Values are nested eight spaces deeper. Each value's text already
								// ends with a line break, so AppendLine leaves a blank line after
								// each value block.
								result.AppendLine(value.ToString($"{indentation}        "));
							}
						}
					}


				}

				if (AllowedCategories != null && AllowedCategories.Count > 0)
                {
                    result.AppendLine($"{indentation}Erlaubte Kategorien:");
                    foreach (var value in AllowedCategories)
                    {
                        result.AppendLine($"{indentation}    {value}");
                    }
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            return result.ToString();
        }
    }

    /// <summary>
    /// One allowed value of an attribute. Value is what GetSelectedAttribute compares with product
    /// values, and ApiValue is the marketplace-side form; a value may also carry synonyms per
    /// language and a category list.
    /// </summary>
    public class MarketplaceAttributeValue
    {
        public string ApiValue;

        public string ApiId;

        public string Value;

        public bool IsDefault;

        public Unit Unit;

        public Dictionary<Sprache, List<string>> ValueSynonymes { get; set; } =
            new Dictionary<Sprache, List<string>>();

        public List<string> AllowedCategories { get; set; } = new List<string>();


        /// <summary>
        /// Uses the same string for Value and ApiValue, and copies categories without duplicates in
        /// first-seen order.
        /// </summary>
        public MarketplaceAttributeValue(string value, bool isDefault = false, List<string> allowedCategories = null)
        {
            Value                                    = value;
            ApiValue                                 = value;
            IsDefault                                = isDefault;
            if (allowedCategories != null)
            {
                foreach (var allowedCategory in allowedCategories)
                {
                    if (!AllowedCategories.Contains(allowedCategory))
                    {
                        AllowedCategories.Add(allowedCategory);
                    }
                }
            }
        }

        /// <summary>
        /// Same as the constructor above, but with a separate ApiValue.
        /// </summary>
        public MarketplaceAttributeValue(string apiValue, string value, bool isDefault = false, List<string> allowedCategories = null)
        {
            ApiValue                                 = apiValue;
            Value                                    = value;
            IsDefault                                = isDefault;
            if (allowedCategories != null)
            {
                foreach (var allowedCategory in allowedCategories)
                {
                    if (!AllowedCategories.Contains(allowedCategory))
                    {
                        AllowedCategories.Add(allowedCategory);
                    }
                }
            }
        }

        public override string ToString()
        {
            return ToString(string.Empty);
        }

        /// <summary>
        /// Mirrors MarketplaceAttribute.ToString(indentation): both values appear only when they
        /// differ, followed by the API id, the default flag in German, categories and synonyms per
        /// language. Errors are logged and the partial text is returned.
        /// </summary>
        public string ToString(string indentation)
        {
            var result = new StringBuilder();
            try
            {
                if (ApiValue.HasContent() && Value.HasContent() && ApiValue != Value)
                {
                    result.AppendLine($"{indentation}API Value: {ApiValue}");
                    result.AppendLine($"{indentation}Value: {Value}");
                }
                else if (Value.HasContent())
                {
                    result.AppendLine($"{indentation}Value: {Value}");
                }
                else if (ApiValue.HasContent())
                {
                    result.AppendLine($"{indentation}Value: {ApiValue}");
                }

                if (ApiId.HasContent())
                {
                    result.AppendLine($"{indentation}Api ID: {ApiId}");
                }

                result.AppendLine($"{indentation}Ist Standard-Wert: {(IsDefault ? "ja" : "nein")}");

                if (AllowedCategories != null && AllowedCategories.Count > 0)
                {
                    result.AppendLine($"{indentation}Erlaubte Kategorien:");
                    foreach (var value in AllowedCategories)
                    {
                        result.AppendLine($"{indentation}    {value}");
                    }
                }

                if (ValueSynonymes != null && ValueSynonymes.Count > 0)
                {
					var hasData = ValueSynonymes.Any(ns => ns.Value != null && ns.Value.Count > 0);
					if (hasData)
					{
						result.AppendLine($"{indentation}Synonyme:");
						foreach (var kvPair in ValueSynonymes)
						{
							if (kvPair.Value.Count == 0)
							{
								continue;
							}
							var language = kvPair.Key;
							foreach (var synonym in kvPair.Value)
							{
								result.AppendLine($"{indentation}    Sprache: {language} | Wert: {synonym}");
							}
						}
					}

				}
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            return result.ToString();
        }
    }
}
