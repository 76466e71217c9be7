/*
 * Declares a covariant contract for types that produce copies of themselves.
 */
namespace RemoteResources
{
    public interface ICanClone<out T>
    {
        T Clone();
    }
}
