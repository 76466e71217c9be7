/*
 * Wraps one page indicator in the chat popup's paging row and switches its padingStates node
 * between the default and active states. The chat popup's SetStep resets every indicator to
 * default and then activates one.
 */
using TelmeRia.Core;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Palace.Chat
{
    [NotUniquePerMoment(5)]
    [SceneResource("Palace/BubblesChat/paging.object", SceneAspect.Palace)]
    public class PalaceRoomChatStepIndicatorUiControl : LayoutElementUiControl
    {
        #region Nested members

        public static class States
        {
            public const string Default = "default";
            public const string Active = "active";
        }

        #endregion


        protected ControlNode _padingStates;

        public PalaceRoomChatStepIndicatorUiControl(BoundsLayoutElementNode rootNode) : base(rootNode)
        {
        }


        #region Controll States

        public void PadingStates_Default()
        {
            _padingStates.StateMachine.SendEvent("default");
        }

        public void PadingStates_Active()
        {
            _padingStates.StateMachine.SendEvent("active");
        }

        #endregion


        /// <summary>
        /// The node is found before base.InitializeComponents runs, and the state helpers use it,
        /// so they require initialization to have happened first.
        /// </summary>
        protected override void InitializeComponents()
        {
            _padingStates = _sceneObject.FindById<ControlNode>("padingStates");

            base.InitializeComponents();
        }
    }

}
