/*
 * Supplies fixed strings and per-language texts for articles and folders. Each localized text is a
 * lazily built read-only table from Sprache to string, plus a public method with an optional
 * Sprache that hands the table to Resolve. Resolve returns the German entry when the language is
 * null or has no entry in the table. IsDefaultText works the other way round: it tests whether a
 * given text contains any of the placeholder texts in any language.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Draderel.Common.Logging;

namespace Draderel.Common.Interface
{
	public static class Constants
	{
		public const string InvoiceWatcherFolder = "invoice";
		public const string RefundWatcherFolder = "refund";
		public const string InvalidWatcherFolder = "invalid";
		/// <summary>
		/// These fixed strings are German only and bypass the per-language lookup below, so they
		/// read the same whatever Sprache a caller works with.
		/// </summary>
		public const string ManufacturerUnknown = "unbekannter Hersteller";
		public const string Folgt = "folgt";
		public const string DummyImage = "Dummy Image";
		public const string NotNamed = "Unbenannt";
		public const string Price = "Preis";
		public const string AufAnfrage = "auf Anfrage.";
		public const string NoMapping = "Kein Mapping";
		/// <summary>
		/// Composite format with one slot: string.Format(FreigegebenAbFormat, 16) yields
		/// "Freigegeben ab 16 Jahren".
		/// </summary>
		public const string FreigegebenAbFormat = "Freigegeben ab {0} Jahren";

		/// <summary>
		/// Contains an HTML line break, so it is meant for output that renders markup; it ends in a
		/// colon before whatever follows it.
		/// </summary>
		public const string ArtikelHatVarianten = "Dieser Artikel existiert in verschiedenen Variationen. <br />Bitte teilen Sie uns nach dem Kauf umgehend mit, welche Variation Sie wünschen:";
		public const string WaitingForDataActivation = "Es wird darauf gewartet, dass der Marktplatz die übermittelten Daten einspielt. Dieser Vorgang kann bis zu 24h dauern.";
		public const string Aufpreis = "Aufpreis";

		public static DateTime DefaultOldDate = new DateTime(1988, 07, 07, 17, 48, 00);
		public static int DefaultOldUnixTimestamp = 584297280;

		/// <summary>
		/// Fallback language for Resolve; every table below has an entry for it, which keeps the
		/// fallback lookup from throwing KeyNotFoundException.
		/// </summary>
		static readonly Sprache DefaultSprache = Sprache.Deutsch;

		#region Texts

		#region Template

		/// <summary>
		/// Every text below has this shape. Lazy builds the dictionary only on the first Value
		/// access and is thread-safe in its default mode. The read-only wrapper stops callers from
		/// adding or replacing entries. There is one entry for each of the seven languages.
		/// </summary>
		static readonly Lazy<ReadOnlyDictionary<Sprache, string>> TemplateDef = new Lazy<ReadOnlyDictionary<Sprache, string>>(() =>
		{
			return new ReadOnlyDictionary<Sprache, string>(new Dictionary<Sprache, string>
			{
				{ Sprache.Deutsch, "Ich_bin_der_Deutsche_Wert" },
				{ Sprache.Englisch, "I_am_the_englisch_value" },
				{ Sprache.Franzoesisch, "Je_suis_la_valeur_française" },
				{ Sprache.Spanisch, "Yo_soy_el_valor_español" },
				{ Sprache.Italienisch, "Io_sono_il_valore_italiano" },
				{ Sprache.Niederlaendisch, "Ik_ben_de_Nederlandse_waarde" },
				{ Sprache.Polnisch, "Jestem_polską_wartością" },
			});
		});

		/// <summary>
		/// Called without an argument it returns the German entry; a language with its own entry
		/// returns that entry.
		/// </summary>
		public static string Template(Sprache sprache = null)
		{
			return Resolve(sprache, nameof(Template), TemplateDef);
		}
		#endregion

		#region Und

		static readonly Lazy<ReadOnlyDictionary<Sprache, string>> UndDef = new Lazy<ReadOnlyDictionary<Sprache, string>>(() =>
		{
			return new ReadOnlyDictionary<Sprache, string>(new Dictionary<Sprache, string>
			{
				{ Sprache.Deutsch, "und" },
				{ Sprache.Englisch, "and" },
				{ Sprache.Franzoesisch, "et" },
				{ Sprache.Spanisch, "y" },
				{ Sprache.Italienisch, "e" },
				{ Sprache.Niederlaendisch, "en" },
				{ Sprache.Polnisch, "i" },
			});
		});

		public static string Und(Sprache sprache = null)
		{
			return Resolve(sprache, nameof(Und), UndDef);
		}
		#endregion

		#region NameFolgt

		/// <summary>
		/// This table and the KurzBeschreibungFolgt, BeschreibungFolgt, BeschreibungFolgtMiddle and
		/// BeschreibungFolgtLong tables hold the placeholder texts that IsDefaultText scans for, so
		/// changing any entry changes which stored texts count as placeholders.
		/// </summary>
		static readonly Lazy<ReadOnlyDictionary<Sprache, string>> NameFolgtDef = new Lazy<ReadOnlyDictionary<Sprache, string>>(() =>
		{
			return new ReadOnlyDictionary<Sprache, string>(new Dictionary<Sprache, string>
			{
				{ Sprache.Deutsch, "Name folgt..." },

				{ Sprache.Englisch, "Name follows..." },

				{ Sprache.Franzoesisch, "Le nom suit...."  },

				{ Sprache.Spanisch, "El nombre sigue...." },

				{ Sprache.Italienisch, "Il nome segue....." },

				{ Sprache.Niederlaendisch, "Naam volgt....." },

				{ Sprache.Polnisch, "Nazwa następuje...." },
			});
		});

		public static string NameFolgt(Sprache sprache = null)
		{
			return Resolve(sprache, nameof(NameFolgt), NameFolgtDef);
		}
		#endregion

		#region KurzBeschreibungFolgt

		static readonly Lazy<ReadOnlyDictionary<Sprache, string>> KurzBeschreibungFolgtDef = new Lazy<ReadOnlyDictionary<Sprache, string>>(() =>
		{
			return new ReadOnlyDictionary<Sprache, string>(new Dictionary<Sprache, string>
			{
				{ Sprache.Deutsch, "Kurzbeschreibung folgt." },

				{ Sprache.Englisch, "Short description follows."  },

				{ Sprache.Franzoesisch, "Une brève description suit."  },

				{ Sprache.Spanisch, "A continuación se ofrece una breve descripción."  },

				{ Sprache.Italienisch, "Segue una breve descrizione."  },

				{ Sprache.Niederlaendisch, "Korte beschrijving volgt."  },

				{ Sprache.Polnisch, "Poniżej znajduje się krótki opis."  },
			});
		});

		public static string KurzBeschreibungFolgt(Sprache sprache = null)
		{
			return Resolve(sprache, nameof(KurzBeschreibungFolgt), KurzBeschreibungFolgtDef);
		}
		#endregion

		#region BeschreibungFolgt

		static readonly Lazy<ReadOnlyDictionary<Sprache, string>> BeschreibungFolgtDef = new Lazy<ReadOnlyDictionary<Sprache, string>>(() =>
		{
			return new ReadOnlyDictionary<Sprache, string>(new Dictionary<Sprache, string>
			{
				{ Sprache.Deutsch, "Beschreibung folgt." },

				{ Sprache.Englisch, "Description follows."  },

				{ Sprache.Franzoesisch, "La description suit."  },

				{ Sprache.Spanisch, "A continuación se describe."  },

				{ Sprache.Italienisch, "La descrizione segue."  },

				{ Sprache.Niederlaendisch, "Beschrijving volgt."  },

				{ Sprache.Polnisch, "Poniżej znajduje się opis."  },
			});
		});

		public static string BeschreibungFolgt(Sprache sprache = null)
		{
			return Resolve(sprache, nameof(BeschreibungFolgt), BeschreibungFolgtDef);
		}
		#endregion

		#region BeschreibungFolgtMiddle

		/// <summary>
		/// The Middle and Long entries contain HTML line breaks and are whole filler bodies;
		/// IsDefaultText matches each entry as one substring, so a text holding only part of such
		/// an entry is not detected.
		/// </summary>
		static readonly Lazy<ReadOnlyDictionary<Sprache, string>> BeschreibungFolgtMiddleDef = new Lazy<ReadOnlyDictionary<Sprache, string>>(() =>
		{
			return new ReadOnlyDictionary<Sprache, string>(new Dictionary<Sprache, string>
			{
				{ Sprache.Deutsch, "Weitere Informationen zum Artikel erhalten Sie von uns persönlich.<br>Unsere Kontaktinformationen finden Sie im Impressum.<br><br>Vielen Dank für Ihr Verständnis."  },

				{ Sprache.Englisch, "Further information to the article receives you from us personally.<br>Our contact information finds you in the imprint.<br><br>Many thanks for your understanding."  },

				{ Sprache.Franzoesisch, "Plus d'informations à l'article vous reçoit de nous personnellement.<br>Nos informations de contact vous trouve dans l'empreinte.<br><br>Merci beaucoup pour votre compréhension."  },

				{ Sprache.Spanisch, "Más información sobre el artículo te recibe de nosotros personalmente.<br>Nuestra información de contacto te encuentra en el pie de imprenta.<br><br>Muchas gracias por tu comprensión."  },

				{ Sprache.Italienisch, "Ulteriori informazioni per l'articolo vi riceve da noi personalmente.<br>Le nostre informazioni di contatto si trova nel <br><br>Molti ringraziamenti per la vostra comprensione."  },

				{ Sprache.Niederlaendisch, "Meer informatie over het artikel ontvangt u persoonlijk van ons.<br>Onze contactinformatie vindt u in het impressum.<br><br>Vele dank voor uw begrip."  },

				{ Sprache.Polnisch, "Dalsze informacje do artykułu otrzymuje od nas osobiście.<br>Nasze dane kontaktowe znajduje się w imprint.<br><br>Wiele dziękuję za zrozumienie."  },
			});
		});

		public static string BeschreibungFolgtMiddle(Sprache sprache = null)
		{
			return Resolve(sprache, nameof(BeschreibungFolgtMiddle), BeschreibungFolgtMiddleDef);
		}
		#endregion

		#region BeschreibungFolgtLong

		static readonly Lazy<ReadOnlyDictionary<Sprache, string>> BeschreibungFolgtLongDef = new Lazy<ReadOnlyDictionary<Sprache, string>>(() =>
		{
			return new ReadOnlyDictionary<Sprache, string>(new Dictionary<Sprache, string>
			{
				{ Sprache.Deutsch, "Sehr geehrter Interessent,<br><br>dieser Artikel wurde automatisch mit unicorn 2 angelegt.<br><br>Leider war zum Zeitpunkt des Erstellens noch keine Beschreibung hinterlegt, wir holen dies aber schnellstmöglich nach.<br>Bis dahin können Sie uns auch gerne persönlich kontaktieren.<br>Unsere Kontaktinformationen finden Sie im Impressum.<br><br>Vielen Dank für Ihr Verständnis."  },

				{ Sprache.Englisch, "Dear prospective customer,<br><br>This article was created automatically with unicorn 2.<br><br>Unfortunately no description was deposited at the time of the creation yet, we get this however as fast as possible after.<br>Until then you can contact us also gladly personally.<br>You find our contact information in the imprint.<br><br>Many thanks for your understanding."  },

				{ Sprache.Franzoesisch, "Cher client potentiel,<br><br>Cet article a été automatiquement créé avec une unicorn 2.<br><br>Leider n'a pas encore été au moment de la création aucune description déposée, nous rattrapons cependant aussi vite que possible.<br>Jusqu'alors vous pouvez nous contacter également avec plaisir personnellement.<br>Nos coordonnées vous trouve dans l'empreinte.<br><br>Merci pour votre compréhension."  },

				{ Sprache.Spanisch, "Estimado cliente potencial,<br><br>Este artículo fue creado automáticamente con unicorn 2.<br><br>Leider era en el momento de la creación todavía no se ha depositado ninguna descripción, sin embargo nos ponemos al día lo más rápido posible.<br>Hasta entonces usted puede ponerse en contacto con nosotros también con mucho gusto personalmente.<br>Nuestra información de contacto le encuentra en la impresión.<br><br>Muchas gracias por su comprensión."  },

				{ Sprache.Italienisch, "Caro potenziale cliente,<br><br>Questo articolo è stato creato automaticamente con unicorn 2.<br><br>Leider era al momento della creazione ancora nessuna descrizione depositata, raggiungeremo comunque il più velocemente possibile.<br>Sino ad allora potete contattarci anche volentieri personalmente.<br>Le nostre informazioni di contatto si trova nell'impronta.<br><br>Grazie mille per la vostra comprensione."  },

				{ Sprache.Niederlaendisch, "Beste potentiële klant,<br><br>Dit artikel werd automatisch gemaakt met unicorn 2.<br><br>Leider was op het moment van de creatie nog steeds geen beschrijving gedeponeerd, we halen echter zo snel mogelijk in.<br>U kunt dan ook graag persoonlijk contact met ons opnemen.<br>Onze contactinformatie vindt u in de afdruk.<br><br>Veel dank voor uw begrip."  },

				{ Sprache.Polnisch, "Drogi potencjalny klient,<br><br>Ten artykuł został automatycznie stworzony z unicorn 2.<br><br>Leider był w czasie tworzenia jeszcze nie zdeponowany opis, doganiamy jednak jak najszybciej.<br>Until następnie można skontaktować się z nami również chętnie osobiście.<br>Nasze dane kontaktowe znajduje się w imprint.<br><br>Wiele dzięki za zrozumienie."  },
			});
		});

		public static string BeschreibungFolgtLong(Sprache sprache = null)
		{
			return Resolve(sprache, nameof(BeschreibungFolgtLong), BeschreibungFolgtLongDef);
		}
		#endregion

		#region Deprecated

		static readonly Lazy<ReadOnlyDictionary<Sprache, string>> DeprecatedDef = new Lazy<ReadOnlyDictionary<Sprache, string>>(() =>
		{
			return new ReadOnlyDictionary<Sprache, string>(new Dictionary<Sprache, string>
			{
				{ Sprache.Deutsch, "Veraltet" },

				{ Sprache.Englisch, "Deprecated" },

				{ Sprache.Franzoesisch, "Désapprouvé" },

				{ Sprache.Spanisch, "Despreciada" },

				{ Sprache.Italienisch, "Depressa" },

				{ Sprache.Niederlaendisch, "Afgeschreven" },

				{ Sprache.Polnisch, "Deprecjonowani" },
			});
		});

		public static string Deprecated(Sprache sprache = null)
		{
			// The bare word is wrapped with a leading space and parentheses so it can be appended
			// to a name: English gives " (Deprecated)", so "Color" becomes "Color (Deprecated)".
			// IsDefaultText does not check this text.
			var deprecated = Resolve(sprache, nameof(Deprecated), DeprecatedDef);
			return " (" + deprecated + ")";
		}

		#endregion

		#endregion

		// Helper

		static string Resolve(Sprache sprache, string propName, Lazy<ReadOnlyDictionary<Sprache, string>> propDef)
		{
			// does a Sprachen instance exist?
			if (sprache == null)
			{
				// default: duetsch
				return propDef.Value[DefaultSprache];
			}
			else
			{
				// is it within the Definition?
				if (propDef.Value.ContainsKey(sprache))
				{
					// Only a language that has its own entry is looked up directly; any other
					// non-null Sprache is treated like null and gets the German text. Membership
					// uses the dictionary's default equality for Sprache, so an instance not equal
					// to one of the keys also falls back.
					return propDef.Value[sprache];
				}
				else
				{
					// default: duetsch
					return propDef.Value[DefaultSprache];
				}
			}
		}


		/// <summary>
		/// Reports whether text contains one of the placeholder texts; empty input and any failure
		/// both yield false, so false alone does not show that the text is real content.
		/// </summary>
		public static bool IsDefaultText(string text)
		{
			try
			{
				if (text.IsNullOrEmpty())
					return false;

				// For each language in AlleSprachen the five lookups run in order, and Any stops
				// at the first hit. Contains compares ordinally and case-sensitively. Example:
				// "Farbe rot. Beschreibung folgt." holds the German BeschreibungFolgt entry, so
				// the result is true; "beschreibung folgt." in lower case is not matched. A
				// language missing from a table resolves to German and only repeats the German
				// check.
				if (Sprache.AlleSprachen.Any(s => text.Contains(NameFolgt(s)) || text.Contains(BeschreibungFolgt(s)) || text.Contains(KurzBeschreibungFolgt(s)) || text.Contains(BeschreibungFolgtLong(s)) || text.Contains(BeschreibungFolgtMiddle(s))))
					return true;
			}
			catch (Exception e)
			{
				// Any exception from the lookups or from the language list is logged as a warning
				// and swallowed, so the method falls through to false instead of throwing.
				Log.Warning(e);
			}
			return false;
		}
	}
}
