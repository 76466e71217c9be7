using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Screen;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot269.Sticky
{
    /// <summary>
    /// A sticky chip on the reels: its prize text and the states it plays. A jackpot chip (tier 0
    /// and up; -1 for a plain chip) plays its tier's variant of a state, "win_jackpot_2"; a chip whose
    /// prize was updated plays the "_updated" variant.
    /// </summary>
    internal abstract class Slot269ChipUiControlBase : UiControl
    {
        private const string CoinTextId = "coin_txt";

        private ControlNode _root;
        private TextRendererNode _text;

        protected Slot269ChipUiControlBase(AbstractNode rootNode)
            : base(rootNode)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            _root = (ControlNode)_sceneObject;
            _text = _root.FindById<TextRendererNode>(CoinTextId);
        }

        public void Show(bool animated, int jackpot, bool updated)
        {
            _root.PostStateMachineEvent(GetState(animated ? "show" : "static", jackpot, updated));
        }

        public void Update()
        {
            _root.PostStateMachineEvent("update");
        }

        public AbstractIntervalAction GetWinAction(int jackpot, bool updated)
        {
            return _root.PostStateMachineEventAndWait(GetState("win", jackpot, updated));
        }

        public void Hide()
        {
            _root.PostStateMachineEvent("default");
        }

        public void SetCoinValue(double value)
        {
            // A value of zero or below leaves the label blank instead of printing 0.
            _text.TextLineRenderer.Text = value > 0 ? value.ToShortenedStringEx() : string.Empty;
        }

        private static string GetState(string state, int jackpot, bool updated)
        {
            if (jackpot >= 0)
                return $"{state}_jackpot_{jackpot}";
            return updated ? $"{state}_updated" : state;
        }
    }
}
