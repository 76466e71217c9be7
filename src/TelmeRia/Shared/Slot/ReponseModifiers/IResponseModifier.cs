/*
 * Takes current and previous responses to modify; the in type parameter is contravariant.
 */
namespace TelmeRia.Shared.Slot.ReponseModifiers
{
    public interface IResponseModifier<in TResponse>
    {
        void Modify(TResponse current, TResponse previous);
    }
}
