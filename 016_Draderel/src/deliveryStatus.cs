using System;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
[System.SerializableAttribute()]
public enum deliveryStatus
{
    NOT_SHIPPED,
    SHIPPED,
}
