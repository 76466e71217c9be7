/*
 * Maps button ids onto lines of a grid. Each line is a `ButtonSet` covering a contiguous id range,
 * and every lookup finds the first set whose line id or range matches and then delegates to it.
 */
namespace TelmeRia.Minigame.MiniGame158
{
    using System.Collections.Generic;
    using System.Linq;

    public class ButtonLineSet : IButtonLineSet
    {
        private readonly IList<IButtonSet> _buttons;

        public int Count { get; }

        public ButtonLineSet(IList<IButtonSet> buttons)
        {
            _buttons = buttons;
            // Computed once, so later changes to the sets do not update it.
            Count = buttons.Sum(x => x.ButtonList.Count);
        }

        public IList<int> GetButtonsOnLine(int lineId)
        {
            return _buttons.First(x => x.LineId == lineId).ButtonList;
        }

        public int GetButtonIndex(int buttonId)
        {
            // Uses LINQ `First`, so an id outside every range throws `InvalidOperationException`
            // instead of returning a sentinel.
            return _buttons.First(x => x.Contains(buttonId)).GetButtonIndex(buttonId);
        }

        public int GetButtonId(int lineId, int buttonIndex)
        {
            return _buttons.First(x => x.LineId == lineId).GetButtonId(buttonIndex);
        }
    }
}
