using System;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema = false)]
public enum ItemsChoiceType1
{
    attributes,
    bundlingId,
    categories,
    deliveryCosts,
    description,
    name,
    options,
    price,
    refGroup,
    refNumber,
    simpleFeatures,
    stock,
    summary,
    taxes,
}
