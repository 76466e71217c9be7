/*
 * Popup loaded from the respins scene resource. InitializeComponents finds the page node and the
 * total-win text. SetPage then switches the page to a numbered win state, shows the popup and arms
 * the inherited auto-close, so it must be called after component initialization.
 */
using TelmeRia.Shared.Slot.SlotCommon;
using TelmeRia.Shared.Slot.Components.PopupsComponents.InnerJackpot;
using TelmeRia.Slot.Slot.Slot214.Progress;
using TelmeRia.Slot.SlotCommon.Slot153;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Fonts;
using Monosyne.Scene.V3.Widgets;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot214.Moving
{
    [SlotResource("slot/popups/respins/scene.object")]
    internal partial class Slot214RespinsWinPopup : InnerJackpotPopupV3
    {
        /// <summary>
        /// This value is passed to InitAutoClose by every SetPage call.
        /// </summary>
        private const int PopupAutoCloseDelay = 5000;

        private AbstractNode _page;

        private GameTimer _timer;

        public Slot214RespinsWinPopup (ContainerNode node) : base (node)
        {
        }

        protected override void InitializeComponents ()
        {
            base.InitializeComponents ();
            _page = FindById<AbstractNode> ("page");
            TotalWinTxt = FindById<AbstractTextRendererNode> ("totalwin_text");
        }

        public void SetPage (int pageId)
        {
            // Page 3 posts "win_3" to the page node before the popup itself is shown.
            _page.PostStateMachineEvent (string.Format ("{0}_{1}", "win", pageId));
            _sceneObject.PostStateMachineEvent ("show");
            InitAutoClose (PopupAutoCloseDelay);
        }

        protected override void Dispose (bool disposing)
        {
            // The null-conditional call stops a timer only if one exists, then base disposal runs.
            _timer?.Stop ();
            base.Dispose (disposing);
        }
    }
}
