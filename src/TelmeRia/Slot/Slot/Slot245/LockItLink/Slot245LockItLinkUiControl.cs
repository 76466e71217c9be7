/*
 * Scene control for the lock-it-link strip, loaded from its slot resource. During initialisation
 * it wraps each item_N node as a prize item, numbered by its position. It also hooks the reel
 * strip's roll state, so that ActionEnded fires when that state's enter action finishes. Show and
 * Hide post the show and default events to the root node.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Shared;
using Slots.Common.Scene.Resources.Slot;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Screen;

namespace TelmeRia.Slot.Slot.Slot245.LockItLink
{
    [SlotResource ("slot/lockitlink/rect5x1/scene.object")]
    public class Slot245LockItLinkUiControl : UiControl
    {
        #region Fields

        private ControlNode _node;
        private ControlNode _reelStrip;

        #endregion

        #region Properties

        /// <summary>
        /// The winning item is the second-to-last one; for example, 7 items give index 5. An empty
        /// list gives 0.
        /// </summary>
        public int WinItemIndex =>
            Items.Count > 0 ? Items.Count - 2 : 0;

        public IList<Slot245LockItLinkPrizeItem> Items { get; } = new List<Slot245LockItLinkPrizeItem> ( );

        public Slot245LockItLinkPrizeItem WinItem =>
            Items[ WinItemIndex ];

        #endregion

        #region Events

        public event Action ActionEnded;

        #endregion

        #region Ctors

        public Slot245LockItLinkUiControl ( AbstractNode rootNode ) : base (rootNode)
        {

        }

        #endregion

        #region Methods

        protected override void InitializeComponents ( )
        {
            base.InitializeComponents ( );

            _node = (ControlNode) _sceneObject;
            _reelStrip = _node.FindById<ControlNode> ("reelstrip");

            // Each item's index is its position in the order FindAllByPattern returns.
            var labels = _node.FindAllByPattern<ControlNode> ("item_{0}");
            for (var i = 0; i < labels.Count; i++)
            {
                Items.Add (new Slot245LockItLinkPrizeItem (labels [ i ], i));
            }

            var roll = _reelStrip.StateMachine.FindStateById ("roll");
            // Subscribers are invoked each time the roll state's enter action reports Done.
            roll.EnterAction.Done += ( ) => ActionEnded?.Invoke ( );
        }

        public void Show ( )
        {
            _node.PostStateMachineEvent ("show");
        }

        public void Hide ( )
        {
            _node.PostStateMachineEvent ("default");
        }

        #endregion
    }
}
