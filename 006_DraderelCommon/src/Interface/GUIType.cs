/*
 * Input control kinds: text, checkbox or dropdown; Text is 0 and therefore the default.
 */
namespace Draderel.Common.Interface
{
    public enum GUIType
    {
        Text,
        Checkbox,
        Dropdown
    }
}
