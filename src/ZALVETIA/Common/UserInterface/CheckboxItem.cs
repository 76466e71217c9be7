/*
 * Wraps a data item with a settable checked flag for checkbox lists.
 */
namespace ZALVETIA.Common.UserInterface
{
    public class CheckboxItem<T>
    {
        public CheckboxItem(T item)
        {
            Data = item;
        }

        public bool IsChecked { get; set; }

        public T Data { get; set; }
    }
}
