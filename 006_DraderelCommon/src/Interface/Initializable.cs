/*
 * Generic contract with a single Init method that takes a T argument.
 */
namespace Draderel.Common.Interface
{
    public interface Initializable<T>
    {
        void Init(T t);
    }
}
