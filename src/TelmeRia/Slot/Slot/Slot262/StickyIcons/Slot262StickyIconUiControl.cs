/*
 * Scene control for one sticky pot or jackpot icon. It forwards state names to the scene's state
 * machine and writes a shortened price into every text node with the coin text id. It also exposes
 * the update, win and show animations and a settable position, for use by the icon movement
 * controller.
 */
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Ext.Enumerable;
using Monosyne.Scene.V3;
using Monosyne.Tools.StringUtils;
using Monosyne.Utils;
using Slots.Common.Scene.Resources;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;
using Slots.Common.Utils;
using System.Collections.Generic;
using TelmeRia.Shared.Slot.Components.MovableIcons;

namespace TelmeRia.Slot.Slot.Slot262.StickyIcons
{
    [NotUniquePerMoment(15)]
    [DynamicSlotResource("slot/{whitePearl}.object")]
    internal class Slot262StickyIconUiControl : UiControl, IMovableIcon
    {
        private const string _updateStateName = "number_update";
        private const string _winStateName = "win";
        private const string _idleStateName = "show";
        private const string _priceTextName = "coin_txt";

        private ControlNode Scene;
        private IReadOnlyList<AbstractTextRendererNode> _priceTexts;

        public AbstractIntervalAction UpdateAnimation => Scene.GetAnimation(_updateStateName);
        public AbstractIntervalAction WinAnimation => Scene.GetAnimation(_winStateName);
        public AbstractIntervalAction IdleAnimation => Scene.GetAnimation(_idleStateName);
        public AbstractNode Node => this;
        public Point CurrentPosition { get; set; }

        public Slot262StickyIconUiControl(AbstractNode rootNode) : base(rootNode)
        {

        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            // Scene and the price text list are assigned only here, so the animation properties
            // and SetPrice work only after component initialization.
            Scene = (ControlNode) _sceneObject;

            _priceTexts = _sceneObject.FindAllById<AbstractTextRendererNode>(_priceTextName);
        }

        public void SetState(string state)
        {
            _sceneObject.PostStateMachineEvent(state);
        }

        public void SetPrice(double price)
        {
            // The same shortened text goes to every matching node; if none were found, the call
            // does nothing.
            _priceTexts.ForEach(x => x.TextRenderer.Text = price.ToShortenedStringEx());
        }
    }
}
