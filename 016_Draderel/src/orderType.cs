using System;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
[System.SerializableAttribute()]
public enum orderType
{
    MERCHANT_ORDER,
    CUSTOMER_RETURN_ORDER,
    CANCEL_ORDER,
}
