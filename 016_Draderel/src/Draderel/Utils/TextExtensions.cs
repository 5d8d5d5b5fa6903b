using System.Linq;

namespace Draderel.Utils
{
    public static class TextExtensions
    {
        /// <summary>The text without any whitespace (for ids such as a VAT number written with blanks); null stays null.</summary>
        public static string ExceptBlanks(this string text)
        {
            return text == null ? null : new string(text.Where(c => !char.IsWhiteSpace(c)).ToArray());
        }
    }
}
