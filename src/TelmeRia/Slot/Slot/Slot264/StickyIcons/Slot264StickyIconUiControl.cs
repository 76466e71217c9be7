/*
 * A scene control for one sticky icon, loaded from the sticky_icons object path. It looks up its
 * child nodes "value", "value_0", "value_1" and every "text" renderer once during
 * InitializeComponents. The setters post state-machine events to those nodes, and SetPrice writes
 * the same shortened price into every text renderer. The setters rely on InitializeComponents
 * having run, because until then the cached fields are null. As an IMovableIcon, it exposes itself
 * as the node and keeps a settable position.
 */
using System.Collections.Generic;
using Autofac;
using TelmeRia.Shared.Slot.Components.MovableIcons;
using Monosyne;
using Monosyne.Components;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Utils;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;
using Slots.Common.Utils;
using XLog;
using Color = Monosyne.Color;

namespace TelmeRia.Slot.Slot.Slot264.StickyIcons
{
    [NotUniquePerMoment(46)] 
    [DynamicSlotResource("slot/sticky_icons/{sticky_icons}.object")]
    class Slot264StickyIconUiControl : UiControl, IMovableIcon
    {
        private AbstractNode _iconValueObject;
        private AbstractNode _iconUpperValueObject;
        private AbstractNode _iconLowerValueObject;
        private List<AbstractTextRendererNode> _priceTextList;

        public AbstractNode Node => this;
        
        /// <summary>
        /// Only stored here; nothing in this class reads it.
        /// </summary>
        public Point CurrentPosition { get; set; }
        
        public Slot264StickyIconUiControl(AbstractNode rootNode)
            : base(rootNode)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            _iconValueObject = _sceneObject.FindById<AbstractNode>("value");
            _iconUpperValueObject = _sceneObject.FindById<AbstractNode>("value_0");
            _iconLowerValueObject = _sceneObject.FindById<AbstractNode>("value_1");
            // FindAllById collects every node with id "text", so one price can appear in several
            // text renderers.
            _priceTextList = FindAllById<AbstractTextRendererNode>("text");
        }
        
        public void SetState(string state)
        {
            _sceneObject.PostStateMachineEvent(state);
        }

        public void SetIconValue(string value)
        {
            _iconValueObject.PostStateMachineEvent(value);
        }

        public void SetIconUpperValue(string value)
        {
            _iconUpperValueObject.PostStateMachineEvent(value);
        }

        public void SetIconLowerValue(string value)
        {
            _iconLowerValueObject.PostStateMachineEvent(value);
        }

        public void SetPrice(double price)
        {
            // Every renderer gets the same string, formatted by ToShortenedStringEx.
            _priceTextList.ForEach(i => i.TextRenderer.Text = price.ToShortenedStringEx());
        }

        /// <summary>
        /// The "default" animation is fetched again on each read, not cached.
        /// </summary>
        public AbstractIntervalAction IdleAnimation => _sceneObject.GetAnimation("default");
    }
}
