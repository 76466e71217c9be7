/*
 * Gives one line of buttons a contiguous id range [min, max] and converts between ids and
 * zero-based positions by offsetting from min.
 */
namespace TelmeRia.Minigame.MiniGame158
{
    using System.Collections.Generic;
    using System.Linq;

    public class ButtonSet : IButtonSet
    {
        private readonly int _min;
        private readonly int _max;

        public IList<int> ButtonList { get; }

        public int LineId { get; }

        public ButtonSet(int lineId, int min, int max)
        {
            _min = min;
            _max = max;
            LineId = lineId;
            // For example, min 3 and max 7 give count 5 and ids [3,4,5,6,7].
            var count = _max - _min + 1;
            ButtonList = Enumerable.Range(_min, count).ToArray();
        }

        public bool Contains(int buttonId)
        {
            return buttonId >= _min && buttonId <= _max;
        }

        public int GetButtonIndex(int id)
        {
            // Does no range check, so with min 3, id 5 gives index 2 and id 1 gives -2.
            return id - _min;
        }

        public int GetButtonId(int buttonIndex)
        {
            return _min + buttonIndex;
        }
    }
}
