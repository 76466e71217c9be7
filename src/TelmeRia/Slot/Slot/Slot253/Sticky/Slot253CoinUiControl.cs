/*
 * Drives one coin scene object through its state machine and shows the coin's value as text.
 * InitializeComponents caches the root control node and its text child, so every other method
 * needs it to have run first. Show and Hide post events and return at once, while the Get...Action
 * methods return actions that wait for the state change, so callers can put them in sequences.
 */
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot253.Sticky
{
    [NotUniquePerMoment(30)]
    [SlotResource("slot/stickyicons/scene.object")]
    class Slot253CoinUiControl : UiControl
    {
        private const string CoinTextId = "coin_txt";

        private ControlNode _root;
        private TextRendererNode _text;

        public Slot253CoinUiControl(AbstractNode rootNode)
            : base(rootNode)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            _root = (ControlNode)_sceneObject;
            _text = _root.FindById<TextRendererNode>(CoinTextId);
        }

        public void Show(bool animated, bool doubled)
        {
            // When animated is true, "show" is posted and doubled is ignored; otherwise "double"
            // or "static" sets the resting state directly.
            var transition = doubled ? "double" : "static";
            _root.PostStateMachineEvent(animated ? "show" : transition);
        }

        public void Hide()
        {
            _root.PostStateMachineEvent("default");
        }

        public AbstractIntervalAction GetShowAction()
        {
            return _root.PostStateMachineEventAndWait("show");
        }

        public AbstractIntervalAction GetWinAction()
        {
            return _root.PostStateMachineEventAndWait("win");
        }

        public AbstractIntervalAction GetSeparateAction()
        {
            return _root.PostStateMachineEventAndWait("to_one");
        }

        public void SetCoinValue(double value)
        {
            // A zero or negative value clears the text instead of printing a shortened number.
            _text.TextLineRenderer.Text = value > 0 ? value.ToShortenedStringEx() : string.Empty;
        }
    }
}
