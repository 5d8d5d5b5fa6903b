/*
 * Turns a list of item errors into one text, each error's ToString output joined by newlines.
 */
using System.Collections.Generic;
using Draderel.Utils;

namespace Draderel.Common.Exceptions;

public static class ItemErrorExtension
{
    public static string AsString(this List<ItemError> errors)
    {
        return errors.Map(e => e.ToString()).Implode("\n");
    }
}
