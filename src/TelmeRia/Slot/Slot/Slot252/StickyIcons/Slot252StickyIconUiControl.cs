/*
 * Wraps a sticky icon scene object. It exposes the object's "win" and "show" animations, forwards
 * state names to its state machine, and writes a shortened price into every "coin_txt" text node.
 */
using System.Collections.Generic;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot252.StickyIcons
{
    [NotUniquePerMoment(64)]
    [DynamicSlotResource("slot/{whitePearl}.object")]
    internal class Slot252StickyIconUiControl : UiControl
    {
        private IList<AbstractTextRendererNode> _priceTexts;

        /// <summary>
        /// Looked up from the scene object on each access, not cached.
        /// </summary>
        public AbstractIntervalAction WinAnimation => _sceneObject.GetAnimation("win");

        public AbstractIntervalAction IdleAnimation => _sceneObject.GetAnimation("show");

        public Slot252StickyIconUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            // Every node with this id is collected, so SetPrice updates all copies. SetPrice must
            // not run before InitializeComponents, because this list is null until then.
            _priceTexts = _sceneObject.FindAllById<AbstractTextRendererNode>("coin_txt");
        }

        public void SetState(string state)
        {
            _sceneObject.PostStateMachineEvent(state);
        }

        public void SetPrice(double price)
        {
            // The same shortened string goes to every text node.
            _priceTexts.ForEach(x => { x.TextRenderer.Text = price.ToShortenedStringEx(); });
        }
    }
}
