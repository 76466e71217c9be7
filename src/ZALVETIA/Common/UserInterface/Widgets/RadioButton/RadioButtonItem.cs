using Monosyne.Scene.V3.Widgets;

namespace ZALVETIA.Common.UserInterface.Widgets.RadioButton
{
    /// <summary>
    /// One button of a radio button group: the check box drawn for it and the value it stands for.
    /// </summary>
    public class RadioButtonItem<T>
    {
        public RadioButtonItem(CheckBoxNode checkBox, T value)
        {
            CheckBox = checkBox;
            Value = value;
        }

        public CheckBoxNode CheckBox { get; }

        public T Value { get; }
    }
}
