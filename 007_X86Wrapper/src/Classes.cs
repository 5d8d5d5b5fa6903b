/*
 * Returns the runtime type name of the instance it is called on.
 */
namespace X86Wrapper
{
    public class Classes
    {
        public string getClasses()
        {
            return this.GetType().Name;
        }
    }
}
