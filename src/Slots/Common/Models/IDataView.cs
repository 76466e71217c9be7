using System;

namespace Slots.Common.Models
{
    /// <summary>
    /// A view that shows one item of data, as a table's cell; whoever holds the views disposes them.
    /// </summary>
    public interface IDataView<T> : IDisposable
    {
        void SetData(T model);
    }
}
