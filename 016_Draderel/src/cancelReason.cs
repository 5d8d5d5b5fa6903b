#region Imports

using System;

#endregion

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
[System.SerializableAttribute()]
public enum cancelReason
{
    no_longer_available,
    not_published,
    other,
}
