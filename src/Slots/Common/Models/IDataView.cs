namespace Slots.Common.Models
{
    /// <summary>
    /// A view that shows one item of data, as a table's cell.
    /// </summary>
    public interface IDataView<T>
    {
        void SetData(T model);
    }
}
