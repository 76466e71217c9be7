/*
 * Groups one button's nodes, its cover, win and grand-win images, with a callback for its up
 * state, so a caller can handle them as one unit. The instance only stores what it is given, apart
 * from SetWaitingState.
 */
using System;
using Monosyne;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Monosyne.Fsm;

namespace ZALVETIA.Common.UI.UserInterface.XBlast.XBlastSheetScreen
{
    public class XBlastGameButton
    {
        public ButtonNode Button { get; }
        public ContainerNode ItemCoverImage { get; }
        public AbstractLayoutGroupNode ItemWinImage { get; }
        public ContainerNode ItemGrandWinImage { get; }
        /// <summary>
        /// A public, settable field supplied by the creator; this type never invokes it.
        /// </summary>
        public Action SetUpState;

        public void SetWaitingState()
        {
            // Returns the button to its "idle" state through its state machine.
            Button.StateMachine.SendEvent("idle");
        }

        public XBlastGameButton(ButtonNode button, ContainerNode itemCoverImage, AbstractLayoutGroupNode itemWinImage, ContainerNode itemGrandWinImage, Action setUpState)
        {
            Button = button;
            ItemCoverImage = itemCoverImage;
            ItemWinImage = itemWinImage;
            ItemGrandWinImage = itemGrandWinImage;
            SetUpState = setUpState;
        }
    }
}
