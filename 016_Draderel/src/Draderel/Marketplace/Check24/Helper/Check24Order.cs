/*
 * Builds the program's own Bestellung from an OpenTrans order received from the Check24
 * marketplace. Header values and payment come first, then customer and delivery addresses from the
 * order's parties, then one Artikel per order item plus an optional fee line, and finally the
 * total. Convert drives the whole conversion: MapZahlungsart picks the payment kind from the
 * "payment_type" remark or else from which Payment sub-object is set, and MapSteuer turns an
 * item's fixed tax details into a Steuer value. Any exception inside Convert is logged as a
 * warning with the shop and yields null, as does an order without a usable party.
 */
namespace Draderel.Marketplace.Check24.Helper
{
	using global::Draderel.Common;
	using global::Draderel.Common.Enums;
	using global::Draderel.Common.Interface;
	using global::Draderel.Common.Logging;
	using global::Draderel.Common.Utils;
	using global::Draderel.Marketplace.Exchange.OpenTrans.v2._1;
	using global::Draderel.Utils;
	using System;
	using System.Globalization;
	using System.Linq;

	public static class Check24Order
	{
		/// <summary>
		/// Converts the specified shop.
		/// </summary>
		/// <param name="shop">The shop.</param>
		/// <param name="shopSettings">The shop settings.</param>
		/// <param name="openTransOrder">The open trans order.</param>
		/// <returns></returns>
		public static Bestellung Convert(global::Draderel.Common.Database.Unicorn.UShop shop, global::Draderel.Common.Settings.ShopSettings shopSettings, Order openTransOrder)
		{
			// A null OrderItems collection, a null ProductId or any other exception below ends in
			// the catch, which logs the error and returns null instead of throwing to the caller.
			try
			{
				// Bezahlt is taken from the shop settings, not from the order, and Bestelldatum
				// falls back to the current local time. Zahlungsart must be set here because the
				// payment-data blocks below branch on it.
				var bestellung = new Bestellung
				{
					ShopId = openTransOrder.Id,
					Shop = shop.Convert(),
					Bestelldatum = openTransOrder.OrderDate ?? DateTime.Now,
					Bezahlt = shopSettings.ZahlungUebernehmen,
					Zahlungsart = MapZahlungsart(openTransOrder.Payment, openTransOrder.Remarks != null && openTransOrder.Remarks.ContainsKey("payment_type") ? openTransOrder.Remarks["payment_type"] : null),
					BestellStatus = Status.Neu
				};
				
				if (openTransOrder.Remarks != null && openTransOrder.Remarks.ContainsKey("payment_date"))
				{
					// The parse runs inside ExceptionUtils.DoCatched rather than relying on the
					// outer catch, which would discard the whole order over a bad date.
					ExceptionUtils.DoCatched(() =>
					{
						bestellung.ZahlungsDatum = OrderReader.DateTimeFromString(openTransOrder.Remarks["payment_date"]);
					});
				}

				if (openTransOrder.Remarks != null && openTransOrder.Remarks.ContainsKey("delivery_method"))
				{
					bestellung.VersandDienstleister = openTransOrder.Remarks["delivery_method"];
				}

				if (openTransOrder.Remarks != null && openTransOrder.Remarks.ContainsKey("shipping_fee"))
				{
					decimal versandkosten = 0;
					ExceptionUtils.DoCatched(() =>
					{
						// Parsing uses en-US rules with NumberStyles.Any, so "4.95" gives 4.95,
						// while "4,95" reads the comma as a thousands separator and gives 495. A
						// null remark is treated as "0.0", and a failed parse leaves the fee at 0.
						decimal.TryParse(openTransOrder.Remarks["shipping_fee"] ?? "0.0", NumberStyles.Any, new CultureInfo("en-US"), out versandkosten);
					});
					bestellung.Versandkosten = versandkosten;
				}

				// Card payments are mapped to Zahlungsart.Kreditkarte, so card holder, code, number and
				// reference are copied here.
				if (bestellung.Zahlungsart == Zahlungsart.Kreditkarte)
				{
					// ZahlungDaten is created even when the order has no card data, so card orders
					// always carry the object, possibly empty.
					bestellung.ZahlungDaten = new ZahlungDaten();
					if (openTransOrder.Payment != null && openTransOrder.Payment.Card != null)
					{
						if (openTransOrder.Payment.Card.Holder.HasContent())
						{
							bestellung.ZahlungDaten.Inhaber = openTransOrder.Payment?.Card.Holder ?? string.Empty;
						}

						if (openTransOrder.Payment.Card.AuthCode.HasContent())
						{
							bestellung.ZahlungDaten.CVV = openTransOrder.Payment?.Card.AuthCode ?? string.Empty;
						}

						if (openTransOrder.Payment.Card.Number.HasContent())
						{
							bestellung.ZahlungDaten.Kartennummer = openTransOrder.Payment?.Card.Number ?? string.Empty;
						}

						if (openTransOrder.Payment.Card.RefNumber.HasContent())
						{
							bestellung.ZahlungsTransactionId = openTransOrder.Payment?.Card.RefNumber ?? string.Empty;
						}
					}
				}

				// Vorkasse is what account payments map to, so the account data is copied here:
				// BankAccount goes to IBAN and BankCode to BIC.
				if (bestellung.Zahlungsart == Zahlungsart.Vorkasse)
				{
					bestellung.ZahlungDaten = new ZahlungDaten();
					if (openTransOrder.Payment != null && openTransOrder.Payment.Account != null)
					{
						if (openTransOrder.Payment.Account.Holder.HasContent())
						{
							bestellung.ZahlungDaten.Inhaber = openTransOrder.Payment?.Account.Holder ?? string.Empty;
						}

						if (openTransOrder.Payment.Account.BankAccount.HasContent())
						{
							bestellung.ZahlungDaten.IBAN = openTransOrder.Payment?.Account.BankAccount ?? string.Empty;
						}

						if (openTransOrder.Payment.Account.BankCode.HasContent())
						{
							bestellung.ZahlungDaten.BIC = openTransOrder.Payment?.Account.BankCode ?? string.Empty;
						}

						if (openTransOrder.Payment.Account.BankName.HasContent())
						{
							bestellung.ZahlungDaten.Bank = openTransOrder.Payment?.Account.BankName ?? string.Empty;
						}
					}
				}

				// Without parties no customer can be built, so the order is dropped even though
				// the payment fields above are already filled.
				if (openTransOrder.Parties == null || openTransOrder.Parties.Count == 0)
				{
					return null;
				}

				// Roles are matched by exact string. When only one role is present, the lines
				// below let that same party serve as both invoice and delivery address.
				var invoice = openTransOrder.Parties.FirstOrDefault(party => party.Roles.Contains("invoice"));
				var delivery = openTransOrder.Parties.FirstOrDefault(party => party.Roles.Contains("delivery"));
				if (invoice == null && delivery == null)
				{
					return null;
				}

				invoice ??= delivery;
				delivery ??= invoice;
				
				// On the invoice side a missing first name becomes empty, and a missing surname
				// falls back to Name3. Email is the first non-empty address. UStId prefers the VAT
				// id over the tax number, and the country is looked up by ISO code first, then by
				// country name.
				bestellung.Kunde = new Kunde
				{
					Firma = invoice.Name,
					Vorname = invoice.ContactDetails?.FirstName.HasContent() == true ? invoice.ContactDetails?.FirstName : string.Empty,
					Nachname = invoice.ContactDetails?.Name.HasContent() == true ? invoice.ContactDetails?.Name : invoice.Name3,
					Zhd = invoice.ContactDetails?.ContactName,
					Email = invoice.ContactDetails?.EmailAddresses.FirstOrDefault(mail => mail.HasContent()),
					UStId = invoice.VATId.HasContent() ? invoice.VATId : invoice.TaxNumber,
					Telefon = invoice.Phone,
					Titel = invoice.ContactDetails?.AcademicTitle,
					MarktplatzKundennummer = invoice.Id,
					Adresse = new Adresse
					{
						Straße = invoice.Street,
						PLZ = invoice.Zip,
						Ort = invoice.City,
						Land = Land.GetLandFromIso(invoice.CountryCode.ToString()) ?? Land.GetLand(invoice.Country),
						Anmerkung = invoice.Remarks
					}
				};
				
				// Unlike the customer, the delivery address falls back to Name2 for the first name
				// and has no marketplace customer number.
				bestellung.Lieferanschrift = new Anschrift
				{
					Firma = delivery.Name,
					Vorname = delivery.ContactDetails?.FirstName.HasContent() == true ? delivery.ContactDetails?.FirstName : delivery.Name2,
					Nachname = delivery.ContactDetails?.Name.HasContent() == true ? delivery.ContactDetails?.Name : delivery.Name3,
					Zhd = delivery.ContactDetails?.ContactName,
					Email = delivery.ContactDetails?.EmailAddresses.FirstOrDefault(mail => mail.HasContent()),
					UStId = delivery.VATId.HasContent() ? delivery.VATId : delivery.TaxNumber,
					Telefon = delivery.Phone,
					Titel = delivery.ContactDetails?.AcademicTitle,
					Adresse = new Adresse
					{
						Straße = delivery.Street,
						PLZ = delivery.Zip,
						Ort = delivery.City,
						Land = Land.GetLandFromIso(delivery.CountryCode.ToString()) ?? Land.GetLand(delivery.Country),
						Anmerkung = delivery.Remarks
					}
				};

				// SupplierPId is preferred over SupplierIdRef for both ShopId and ArtikelNummer. A
				// missing quantity counts as 1, and the cast to long drops any fraction, so 2.5
				// becomes 2.
				foreach (var orderItem in openTransOrder.OrderItems)
				{
					var artikel = new Artikel
					{
						ShopId = orderItem.ProductId.SupplierPId.HasContent() ? orderItem.ProductId.SupplierPId : orderItem.ProductId.SupplierIdRef,
						ArtikelNummer = orderItem.ProductId.SupplierPId.HasContent() ? orderItem.ProductId.SupplierPId : orderItem.ProductId.SupplierIdRef,
						Menge = (long)(orderItem.Quantity ?? 1),
						Preis = orderItem.PriceAmount ?? 0,
					};

					if (orderItem.Remarks is { } && orderItem.Remarks.ContainsKey("product_name"))
					{
						artikel.Name = orderItem.Remarks["product_name"];
					}

					// The line amount from the order wins. Otherwise the total is unit price times
					// quantity, for example 9.99 × 3 = 29.97.
					if (orderItem.PriceLineAmount != null)
					{
						artikel.GesamtPreis = orderItem.PriceLineAmount ?? 0;
					}
					else
					{
						artikel.GesamtPreis = artikel.Preis * artikel.Menge;
					}

					// Items without fixed tax details are booked at 19 percent. MapSteuer itself
					// may return Steuer.Undefined, which is stored unchanged.
					if (orderItem.TaxDetailsFix != null)
					{
						artikel.MwSt = MapSteuer(orderItem.TaxDetailsFix);
					}
					else
					{
						artikel.MwSt = Steuer.MwSt19;
					}

					bestellung.Artikel.Add(artikel);
				}

				// A positive additional_costs value becomes a free position named "Gebühren" with
				// quantity 1. A zero, negative or unparsable value adds nothing.
				if (openTransOrder.Remarks != null && openTransOrder.Remarks.ContainsKey("additional_costs"))
				{
					decimal zusatzkosten = 0;
					ExceptionUtils.DoCatched(() =>
					{
						decimal.TryParse(openTransOrder.Remarks["additional_costs"] ?? "0.0", NumberStyles.Any, new CultureInfo("en-US"), out zusatzkosten);
					});
					if (zusatzkosten > 0)
					{
						bestellung.Artikel.Add(new Artikel
						{
							ArtikelType = BestellposType.Freiposition,
							Name = "Gebühren",
							Preis = zusatzkosten,
							GesamtPreis = zusatzkosten,
							Menge = 1
						});
					}
				}

				// The order's own total is taken only if it parses to a positive amount. Otherwise
				// Gesamtkosten stays at whatever value it already had.
				if (openTransOrder.TotaAmount.HasContent())
				{
					decimal.TryParse(openTransOrder.TotaAmount, NumberStyles.Any, new CultureInfo("en-US"), out decimal gesamtkosten);
					if (gesamtkosten > 0)
					{
						bestellung.Gesamtkosten = gesamtkosten;
					}
				}

				// As a fallback, the total is computed as shipping plus every line total,
				// including the fee line. For example, 4.95 + 29.97 + 2.00 = 36.92.
				if (bestellung.Gesamtkosten <= 0)
				{
					decimal gesamt = 0;
					gesamt += bestellung.Versandkosten;
					foreach (var artikel in bestellung.Artikel)
					{
						gesamt += artikel.GesamtPreis;
					}

					if (gesamt > 0)
					{
						bestellung.Gesamtkosten = gesamt;
					}
				}

				return bestellung;
			}
			catch (Exception exc)
			{
				Log.Warning(exc, shop);
			}

			return null;
		}

		/// <summary>
		/// A recognised payment_type remark, compared in lower case, takes priority. An unknown
		/// remark falls through to the Payment object, whose parts are checked in the fixed order
		/// Account, Card, Cash, Check, Debit, with the first non-null part deciding. No payment or
		/// no set part yields Check24.
		/// </summary>
		private static Zahlungsart MapZahlungsart(Payment payment, string paymentType)
		{
			if (!string.IsNullOrEmpty(paymentType) && paymentType.HasContent())
			{
				var paymentTypeLower = paymentType.ToLower();
				if (paymentTypeLower.Equals("check24"))
				{
					return Zahlungsart.Check24;
				}

				if (paymentTypeLower.Equals("account"))
				{
					return Zahlungsart.Vorkasse;
				}

				if (paymentTypeLower.Equals("card"))
				{
					return Zahlungsart.Kreditkarte;
				}

				if (paymentTypeLower.Equals("cash"))
				{
					return Zahlungsart.Barzahlung;
				}

				if (paymentTypeLower.Equals("check"))
				{
					return Zahlungsart.Überweisung;
				}

				if (paymentTypeLower.Equals("debit"))
				{
					return Zahlungsart.Lastschrift;
				}
			}

			if (payment == null)
			{
				return Zahlungsart.Check24;
			}

			if (payment.Account != null)
			{
				return Zahlungsart.Vorkasse;
			}

			if (payment.Card != null)
			{
				return Zahlungsart.Kreditkarte;
			}

			// A cash payment whose term names the marketplace, in any of the three spellings,
			// counts as Check24. Any other cash payment is Barzahlung.
			if (payment.Cash != null)
			{
				if (payment.Cash.PaymentTerm.HasContent())
				{
					var cashType = payment.Cash.PaymentTerm.ToLower();
					if (cashType.Equals("testsieger"))
					{
						return Zahlungsart.Check24;
					}

					if (cashType.Equals("testsieger.de"))
					{
						return Zahlungsart.Check24;
					}

					if (cashType.Equals("check24"))
					{
						return Zahlungsart.Check24;
					}
				}
				return Zahlungsart.Barzahlung;
			}

			if (payment.Check != null)
			{
				return Zahlungsart.Überweisung;
			}

			if (payment.Debit != null)
			{
				return Zahlungsart.Lastschrift;
			}
			
			return Zahlungsart.Check24;
		}

		/// <summary>
		/// Tax values are read in two scales. A value between 0 and 1 is taken as a fraction and
		/// scaled by 100, so 0.19 becomes 19. A value between 1 and 100, both exclusive, is used as
		/// a percentage as is. Exactly 1 or 100 and above skip both checks, as does a value with no
		/// matching Steuer.
		/// </summary>
		private static Steuer MapSteuer(TaxDetailsFix taxDetailsFix)
		{
			int mwst7Value = 1;
			int mwst19Value = 100;

			if (taxDetailsFix.Tax != null && taxDetailsFix.Tax > 0 && taxDetailsFix.Tax < mwst7Value)
			{
				var steuer = Steuer.GetSteuer((taxDetailsFix.Tax ?? -1) * 100);
				if (steuer != Steuer.Undefined)
				{
					return steuer;
				}
			}
			if (taxDetailsFix.Tax != null && taxDetailsFix.Tax > mwst7Value && taxDetailsFix.Tax < mwst19Value)
			{
				var steuer = Steuer.GetSteuer(taxDetailsFix.Tax ?? -1);
				if (steuer != Steuer.Undefined)
				{
					return steuer;
				}
			}

			// The category is the fallback: zero rate and exemption give NoMwSt, reduced rate
			// gives 7 percent, standard rate gives 19 percent. Any other category, or none, ends
			// in Undefined.
			if (taxDetailsFix.TaxCategory != null)
			{
				switch (taxDetailsFix.TaxCategory)
				{
					case TaxCategory.Zero_Rate:
					case TaxCategory.Exemption:
						return Steuer.NoMwSt;
					case TaxCategory.Reduced_Rate:
						return Steuer.MwSt7;
					case TaxCategory.Standard_Rate:
						return Steuer.MwSt19;
				}
			}

			//default
			return Steuer.Undefined;
		}
	}
}
