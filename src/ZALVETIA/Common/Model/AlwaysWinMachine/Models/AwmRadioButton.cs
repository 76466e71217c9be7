using System;
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.Model.AlwaysWinMachine.Models {
    /// <summary>
    /// Holds the check and uncheck callbacks for one item; choosing which item is checked is left
    /// to the caller.
    /// </summary>
    public class AwmRadioButton {
        public ControlNode ItemPlacholder { get; }
        public int Value { get; set; }

        /// <summary>
        /// These events are private, so only the constructor can attach handlers to them.
        /// </summary>
        private event Action CheckItem;

        private event Action UncheckItem;

        /// <param name="placeholder"><c>Placeholder</c> with entity.</param>
        /// <param name="checkAction">Action which is invoked when current item should be selected.</param>
        /// <param name="uncheckAction">Action which is invoked when current item should be unselected.</param>
        /// <seealso cref="ControlNode"/>
        public AwmRadioButton(ControlNode placeholder, Action checkAction, Action uncheckAction) {
            ItemPlacholder = placeholder;
            // Assignment replaces any handler; a null action makes the matching call do nothing.
            CheckItem = checkAction;
            UncheckItem = uncheckAction;
        }

        /// <summary>
        /// Invokes checking action.
        /// </summary>
        public void CheckButton() {
            // The null-conditional call makes checking do nothing when no check action was given.
            CheckItem?.Invoke();
        }

        /// <summary>
        /// Invokes unchecking action.
        /// </summary>
        public void UncheckButton() {
            // The null-conditional call makes unchecking do nothing when no uncheck action was
            // given.
            UncheckItem?.Invoke();
        }
    }
}
