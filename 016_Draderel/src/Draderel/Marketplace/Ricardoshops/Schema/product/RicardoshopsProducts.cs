/*
 * Defines the XML shape of a Ricardoshops product export for XmlSerializer: a products root with a
 * fullImport attribute holding repeated product elements. Each product carries translated texts, a
 * category, price, tax, stock, attributes and simple features. Constructors prefill lists and
 * nested objects, so callers can add entries directly. Defaults such as EUR prices of 0.00 and the
 * DE_full_19 tax appear unless overwritten. Localized text goes through translation, which writes
 * its content as a CDATA section and accepts only a single CDATA node when read back.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Draderel.Common.Interface;
using Draderel.Utils;

namespace Draderel.Marketplace.Ricardoshops.Schema.product
{
    [XmlRoot(ElementName = "products")]
    public class RicardoshopsProducts
    {
        public RicardoshopsProducts()
        {
            products = new List<RicardoshopsProduct>();
        }

        [XmlAttribute]
        public bool fullImport { get; set; }

        /// <summary>
        /// XmlElement on the list writes each product directly under the root, with no wrapper
        /// element.
        /// </summary>
        [XmlElement(ElementName = "product")]
        public List<RicardoshopsProduct> products { get; set; }
    }

    /// <summary>
    /// Properties without XML attributes become child elements named after the property. List
    /// properties such as name get a wrapper element holding one translation element per entry.
    /// </summary>
    [XmlRoot(ElementName = "product")]
    public class RicardoshopsProduct
    {
        /// <summary>
        /// deliveryCosts is not created here, so it stays null and is left out of the XML until
        /// set.
        /// </summary>
        public RicardoshopsProduct()
        {
            name = new List<translation>();
            summary = new List<translation>();
            description = new List<translation>();
            categories = new Categories();
            price = new Price();
            taxes = new Taxes();
            attributes = new List<attribute>();
            simpleFeatures = new List<simpleFeature>();
        }

        public string refNumber { get; set; }
        public string refGroup { get; set; }
        public string bundlingId { get; set; }
        public RicardoshopsStatus status { get; set; }
        public List<translation> name { get; set; }
        public List<translation> summary { get; set; }
        public List<translation> description { get; set; }
        public Categories categories { get; set; }
        public Price price { get; set; }
        public Taxes taxes { get; set; }
        public int stock { get; set; }

        public List<attribute> attributes { get; set; }
        public List<simpleFeature> simpleFeatures { get; set; }

        public deliveryCosts deliveryCosts { get; set; }

    }

    public class simpleFeature {
        public simpleFeature() {
            title = new List<translation>();
            value = new List<translation>();
        }

        public simpleFeature(string key) {
            title = new List<translation>();
            value = new List<translation>();
            this.key = key;
        }

        /// <summary>
        /// Builds a feature with one title and one value translation, each passed through
        /// TextUtils.Cut with a limit of 255.
        /// </summary>
        public simpleFeature(string key, Locale localeTitel, string titel, Locale localeValue, string value) {
            title = new List<translation>();
            this.value = new List<translation>();
            this.key = key;
            title.Add(new translation(localeTitel, TextUtils.Cut(titel, 255, Points.THREE, true)));
            this.value.Add(new translation(localeValue, TextUtils.Cut(value, 255, Points.THREE, true)));
        }

        [XmlAttribute]
        public string key { get; set; }
        public List<translation> title { get; set; }
        public List<translation> value { get; set; }
    }

    /// <summary>
    /// key and unit become XML attributes, and entries are written as repeated entry elements
    /// without a wrapper. The two-argument constructor adds one entry holding the given value.
    /// </summary>
    public class attribute {
        public attribute() {
            entry = new List<entry>();
        }

        public attribute(string key) {
            this.key = key;
            entry = new List<entry>();
        }

        public attribute(string key, string value) {
            this.key = key;
            entry = new List<entry>();
            entry.Add(new entry { value = value});
        }
            
        [XmlAttribute]
        public string key { get; set; }
        [XmlAttribute]
        public string unit { get; set; }
        [XmlElement("entry")]
        public List<entry> entry { get; set; }
    }
    public class entry
    {
        public entry()
        {
            
        }

        public entry(string value)
        {
            this.value = value;
        }

        public entry(Locale locale, string translation)
        {
            this.translation = new List<translation>();
            this.translation.Add(new translation(locale, translation));
        }

        /// <summary>
        /// IsNullable = false makes the serializer leave out a null member. An entry built from a
        /// plain value therefore writes only value, and one built from a locale writes only
        /// translation elements.
        /// </summary>
        [XmlElement(IsNullable = false)]
        public string value { get; set; }

        [XmlElement(IsNullable = false)]
        public List<translation> translation { get; set; }
    }

    /// <summary>
    /// Serializes as a currency attribute with the amount as element text, by default currency EUR
    /// and text 0.00.
    /// </summary>
    public class deliveryCosts
    {
        public deliveryCosts()
        {
            currency = "EUR";
            Text = "0.00";
        }

        [XmlAttribute()]
        public string currency { get; set; }

        [XmlText]
        public string Text;
    }

    public class Taxes
    {
        public Taxes()
        {
            tax = Tax.DE_full_19;
        }

        public Tax tax { get; set; }
    }

    /// <summary>
    /// Defaults to currency EUR and value 0.00; original price and both discounts stay null and are
    /// omitted until set.
    /// </summary>
    public class Price
    {
        public Price()
        {
            currency = "EUR";
            value = "0.00";
        }

        [XmlAttribute]
        public string currency { get; set; }

        public string value { get; set; }
        public string originalPrice { get; set; }
        public string absoluteDiscount { get; set; }
        public string relativeDiscount { get; set; }
    }

    public class Categories
    {
        public Categories()
        {
            
        }

        public string category { get; set; }
    }

    /// <summary>
    /// Defaults to locale de and empty content for whichever of the two is not given to a
    /// constructor.
    /// </summary>
    public class translation
    {
        public translation()
        {
            locale = Locale.de;
            content = string.Empty;
        }

        public translation(string content)
        {
            locale = Locale.de;
            this.content = content;
        }

        public translation(Locale locale)
        {
            this.locale = locale;
            content = string.Empty;
        }

        public translation(Locale locale, string content)
        {
            this.locale = locale;
            this.content = content;
        }

        [XmlAttribute]
        public Locale locale { get; set; }

        /// <summary>
        /// Hidden from the serializer; CDataContent carries this text instead.
        /// </summary>
        [XmlIgnore]
        public string content { get; set; }

        /// <summary>
        /// The getter wraps content in a CDATA section created from a throwaway XmlDocument, so
        /// text like a&lt;b is written unescaped inside CDATA. The setter accepts null, which
        /// clears content, or exactly one CDATA node. Any other array length, or a node of another
        /// type such as plain text, throws InvalidOperationException.
        /// </summary>
        [XmlText]
        public XmlNode[] CDataContent
        {
            get
            {
                var dummy = new XmlDocument();
                return new XmlNode[] { dummy.CreateCDataSection(content) };
            }
            set
            {
                if (value == null)
                {
                    content = null;
                    return;
                }

                if (value.Length != 1)
                {
                    throw new InvalidOperationException(
                        string.Format("Invalid array length {0}", value.Length));
                }

                var node = value[0];
                var cdataSection = node as XmlCDataSection;
                if (cdataSection == null)
                {
                    throw new InvalidOperationException(
                        string.Format("Invalid node type {0}", node.NodeType));
                }

                content = cdataSection.Data;
            }
        }
    }
}
