using System;
using System.Collections.Generic;

namespace ZALVETIA.Common.UserInterface.Widgets.RadioButton
{
    /// <summary>
    /// Check boxes of which exactly one is checked: clicking one (or setting SelectedItem) checks it and
    /// unchecks the others; clicking the checked one leaves it checked. SelectedButtonChanged tells of the
    /// button that lost the selection, then of the one that got it; ButtonClicked follows every click.
    /// </summary>
    public class RadioButtonGroup<T>
    {
        private readonly RadioButtonItem<T>[] _items;
        private int _selectedIndex = -1;

        public RadioButtonGroup(int selectedIndex, params RadioButtonItem<T>[] items)
        {
            _items = items;
            foreach (var item in items)
            {
                var clicked = item;
                item.CheckBox.Clicked += () => OnClicked(clicked);
            }

            Select(selectedIndex);
        }

        public event Action<T> ButtonClicked;

        public event Action<T, bool> SelectedButtonChanged;

        public T SelectedItem
        {
            get => _items[_selectedIndex].Value;
            set => Select(Array.FindIndex(_items, item => EqualityComparer<T>.Default.Equals(item.Value, value)));
        }

        private void OnClicked(RadioButtonItem<T> item)
        {
            Select(Array.IndexOf(_items, item));
            ButtonClicked?.Invoke(item.Value);
        }

        private void Select(int index)
        {
            for (var i = 0; i < _items.Length; i++)
            {
                _items[i].CheckBox.Checked = i == index;
            }

            if (index == _selectedIndex)
            {
                return;
            }

            var previous = _selectedIndex;
            _selectedIndex = index;
            if (previous >= 0)
            {
                SelectedButtonChanged?.Invoke(_items[previous].Value, false);
            }

            SelectedButtonChanged?.Invoke(_items[index].Value, true);
        }
    }
}
