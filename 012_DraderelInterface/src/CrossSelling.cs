/*
 * Serializable Artikel subtype that adds no members of its own.
 */
using System;
using Draderel.Utils;

namespace Draderel.Interface
{
    [Serializable]
    public class CrossSelling : Artikel
    {
    }
}
