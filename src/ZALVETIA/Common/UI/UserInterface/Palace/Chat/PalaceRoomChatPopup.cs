/*
 * Controls a chat bubble popup with a character image, chapter text, a next button and a row of
 * page indicators. AddStepIndicator keeps a list in the same order as the layout children, and
 * SetStep then highlights one of them. Both the list and the layout are emptied on deinitialize.
 * Show, hide and button states are sent to node state machines, and HideAction exposes the enter
 * action of the hide state.
 */
using System;
using System.Collections.Generic;
using ZALVETIA.Common.UI.UserInterface.Popups;
using TelmeRia.Core;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Renderers;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.StagesBase;
using Slots.Common.Utils;

namespace ZALVETIA.Common.UI.UserInterface.Palace.Chat
{
    [SceneResource("Palace/BubblesChat/scene.object", SceneAspect.Palace)]
    public class PalaceRoomChatPopup : PopupV3Layout<Unit>
    {
        #region Nested members

        public static class States
        {
            public const string Show = "show";
            public const string Hide = "hide";
            public const string Up = "up";
            public const string Dis = "dis";
        }

        #endregion


        public override OrientationInPortrait OrientationInPortrait => OrientationInPortrait.Up;

        public ButtonNode NextButton => _nextBtn;
        public Rectangle CharacterBoundingRect => _holderCharacter.BoundingRect;
        /// <summary>
        /// Looks up the hide state of the content state machine on each access.
        /// </summary>
        public AbstractAction HideAction => _contentStates.StateMachine.FindStateById(States.Hide).EnterAction;


        protected ControlNode _contentStates;

        protected RenderStatesNode _holderCharacter;
        protected MultilineBitmapTextNode _chapterText;
        protected ButtonNode _nextBtn;
        protected LinearLayoutGroupNode _holderPaging;

        /// <summary>
        /// SetStep indexes into this list, so its order must match the order in which indicators
        /// were added to _holderPaging.
        /// </summary>
        private readonly IList<PalaceRoomChatStepIndicatorUiControl> _steps =
            new List<PalaceRoomChatStepIndicatorUiControl>();

        public PalaceRoomChatPopup(ContainerNode node) : base(node)
        {
        }

        public void SetText(string text)
        {
            _chapterText.TextRenderer.Text = text;
        }

        /// <summary>
        /// Adding to both the list and the layout together keeps the list index and the visual
        /// position in step.
        /// </summary>
        public void AddStepIndicator(PalaceRoomChatStepIndicatorUiControl stepIndicatorUiControl)
        {
            _steps.Add(stepIndicatorUiControl);
            _holderPaging.AddLayoutElementAsChild(stepIndicatorUiControl);
        }

        public void AddCharacterImage(AbstractNode characterImage)
        {
            _holderCharacter.SetSingleChild(characterImage);
        }

        private void ClearSteps()
        {
            _steps.Clear();
            _holderPaging.RemoveAllChildren();
        }

        /// <summary>
        /// stepNumber is 1-based. Every indicator is first reset to default, then, for example,
        /// stepNumber 3 activates _steps[2]. A value of 0, or one past the count, leaves all
        /// indicators in default.
        /// </summary>
        public void SetStep(int stepNumber)
        {
            _steps.ForEach(p => p.PadingStates_Default());
            var index = stepNumber - 1;
            if (index < 0 || index >= _steps.Count)
            {
                return;
            }

            _steps[index].PadingStates_Active();
        }

        /// <summary>
        /// Clearing here removes both the tracked indicators and their layout children before the
        /// base deinitializes.
        /// </summary>
        protected override void OnDeinitialize()
        {
            ClearSteps();
            base.OnDeinitialize();
        }


        #region Controll States

        /// <summary>
        /// These literals match the States constants, so changing one means changing the other.
        /// </summary>
        public void ContentStates_Show()
        {
            _contentStates.StateMachine.SendEvent("show");
        }

        public void ContentStates_Hide()
        {
            _contentStates.StateMachine.SendEvent("hide");
        }

        public void NextBtn_Up()
        {
            _nextBtn.StateMachine.SendEvent("up");
        }

        public void NextBtn_Dis()
        {
            _nextBtn.StateMachine.SendEvent("dis");
        }

        #endregion


        /// <summary>
        /// Every lookup is made under contentStates, so these nodes must be its descendants.
        /// </summary>
        protected override void InitializeComponents()
        {
            _contentStates = _sceneObject.FindById<ControlNode>("contentStates");
            _holderCharacter = _contentStates.FindById<RenderStatesNode>("holderCharacter");
            _chapterText = _contentStates.FindById<MultilineBitmapTextNode>("chapterText");
            _nextBtn = _contentStates.FindById<ButtonNode>("nextBtn");
            _holderPaging = _contentStates.FindById<LinearLayoutGroupNode>("holderPaging");

            base.InitializeComponents();
        }
    }

}
