namespace Slots.Common.Models
{
    public interface IDataView<T>
    {
    }
}
