/*
 * Plain data holder pairing an Id with a Variable name and its Wert.
 */
namespace Draderel.Common.Exchange
{
    public class TemplateVar
    {
        public int Id { get; set; }
        public string Variable { get; set; }
        public string Wert { get; set; }
    }
}
