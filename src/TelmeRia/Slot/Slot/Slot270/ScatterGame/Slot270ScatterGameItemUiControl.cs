/*
 * Wraps one pickable scatter item: a value text, a state-machine node that drives its animations,
 * and a button whose clicks are exposed as Clicked. The controller sets Index to the item's reel.
 */
namespace TelmeRia.Slot.Slot.Slot270.ScatterGame
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Monosyne.Ext;
    using Monosyne.Scene.V3;
    using Monosyne.Scene.V3.Widgets;
    using Slots.Common.Helpers;
    using Slots.Common.Scene.Resources;
    using Slots.Common.Scene.Resources.Slot;
    using Slots.Common.Screen;

    [NotUniquePerMoment(5)]
    [DynamicSlotResource("slot/scatter_pick/{scatter_pick}.object")]
    public class Slot270ScatterGameItemUiControl : UiControl
    {
        private AbstractTextRendererNode _valueTxt;
        private ControlNode _states;
        private AbstractButtonNode _button;

        public int Index { get; set; }

        /// <summary>
        /// Subscriptions are forwarded straight to the button, so they work only after
        /// InitializeComponents has found it.
        /// </summary>
        public event Action Clicked
        {
            add => _button.Clicked += value;
            remove => _button.Clicked -= value;
        }

        public Slot270ScatterGameItemUiControl(AbstractNode rootNode) 
            : base(rootNode)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            _valueTxt = FindById<AbstractTextRendererNode>("Value");
            _states = _sceneObject.FindById<ControlNode>("states");
            _button = _sceneObject.FindById<AbstractButtonNode>("Button");
        }

        /// <summary>
        /// Shows the amount as plain integer text; the controller passes the won amount for the
        /// picked item and the possible wins for the rest.
        /// </summary>
        public void SetValue(int amount)
        {
            _valueTxt.TextRenderer.Text = amount.ToString();
        }

        public Task SetStateAsync(string state, CancellationToken token)
        {
            return _states.PostStateMachineEventAsync(state, token).WithCancellation(token);
        }
    }
}
