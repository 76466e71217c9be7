/*
 * Drives a benefits tooltip scene object by sending named events to the state machines of nodes in
 * its scene. InitializeComponents resolves the node fields by id, and OnInitialize then links the
 * fake button to HideTriggered and builds two parallel six-entry lists: the content holders and
 * the show actions. ShowTooltip picks a show event from a benefit count, and HideTooltip sends the
 * hide event. IsVisible stops either one from sending its event twice in a row. Disposing releases
 * the content holders before the base class disposes.
 */
using System;
using System.Collections.Generic;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Core;
using ZALVETIA.Common.UI.UserInterface.BenefitIcons;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UserInterface.BenefitIcons
{
    [DynamicSceneResource("BenefitIcons/BenefitIcons/benefitsIconsTooltip{Bundles}.object", SceneAspect.Object)]
    [NotUniquePerMoment(4)]
    public class BenefitTooltipUiControl : UiControl, IBenefitTooltipUiControl
    {
        #region Initialization

        /// <summary>
        /// Index i holds the action that sends the show event for i + 1 icons, and ShowTooltip
        /// depends on this order.
        /// </summary>
        private IList<Action> _showTooltipActions;

        protected ControlNode _benefitsIconsContainer;
        protected ButtonNode _fakeBtn;
        protected ContainerNode _contentHolder1;
        protected ContainerNode _contentHolder2;
        protected ContainerNode _contentHolder3;
        protected ContainerNode _contentHolder4;
        protected ContainerNode _contentHolder5;
        protected ContainerNode _contentHolder6;
        protected ControlNode _moreInfoContainer;
        protected ButtonNode _moreInfoBtn;
        protected ControlNode _bgPart;

        public bool IsVisible { get; private set; }

        public event Action HideTriggered;

        /// <summary>
        /// Holds contentHolder1 through contentHolder6 in that order, and Dispose disposes them.
        /// </summary>
        public IList<ContainerNode> TooltipHolders { get; private set; }

        public BenefitTooltipUiControl(AbstractNode root)
            : base(root)
        {
        }

        /// <summary>
        /// Reads _fakeBtn and the content holder fields, so those fields must already be resolved
        /// by InitializeComponents when this runs.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();

            // A click does not change IsVisible or send any state event here. It only notifies
            // HideTriggered subscribers, if there are any.
            _fakeBtn.Clicked += () => HideTriggered?.Invoke();

            TooltipHolders = new List<ContainerNode>
                {
                    _contentHolder1, 
                    _contentHolder2,
                    _contentHolder3,
                    _contentHolder4,
                    _contentHolder5,
                    _contentHolder6, 
                };

            _showTooltipActions = new List<Action>
                {
                    BenefitsIconsContainer_1IconsTooltip,
                    BenefitsIconsContainer_2IconsTooltip,
                    BenefitsIconsContainer_3IconsTooltip,
                    BenefitsIconsContainer_4IconsTooltip,
                    BenefitsIconsContainer_5IconsTooltip,
                    BenefitsIconsContainer_6IconsTooltip,
                };
        }

        #endregion

        #region API

        public void ShowTooltip(int benefitsCount)
        {
            // The count is clamped to the last entry, so 3 gives index 2 (three icons) and 9 gives
            // Math.Min(8, 5) = 5 (six icons). A count of 0 or less gives a negative index, which
            // the list indexer rejects with an exception. This lookup runs before the visibility
            // check, so that also happens while the tooltip is shown.
            var showTooltip = _showTooltipActions[Math.Min(benefitsCount - 1, _showTooltipActions.Count - 1)];

            // While the tooltip is shown, a call with a different count does not switch the
            // layout. The caller has to hide it first.
            if (IsVisible)
            {
                return;
            }

            showTooltip?.Invoke();
            IsVisible = true;
        }

        public void HideTooltip()
        {
            // The hide event is sent only after a successful show, so repeated hides send nothing.
            if (!IsVisible)
            {
                return;
            }

            BenefitsIconsContainer_HideIconsTooltip();
            IsVisible = false;
        }

        private void DisposeObjectsList(IEnumerable<IDisposable> objectsList)
        {
            foreach (var p in objectsList)
            {
                // Null entries are skipped instead of throwing.
                p?.Dispose();
            }
        }

        #endregion

        #region Overridees

        protected override void Dispose(bool disposing)
        {
            // The holders are disposed only on explicit disposal, not from a finalizer path.
            if (disposing)
            {
                DisposeObjectsList(TooltipHolders);
            }

            base.Dispose(disposing);
        }

        #endregion

        #region StateMachineStates

        /// <summary>
        /// These names match the event strings that the methods below send as literals, so renaming
        /// one side means changing the other as well.
        /// </summary>
        public static class States
        {
            public const string HideIconsTooltip = "hideIconsTooltip";
            public const string N6IconsTooltip = "6IconsTooltip";
            public const string N5IconsTooltip = "5IconsTooltip";
            public const string N4IconsTooltip = "4IconsTooltip";
            public const string N3IconsTooltip = "3IconsTooltip";
            public const string N2IconsTooltip = "2IconsTooltip";
            public const string N1IconsTooltip = "1IconsTooltip";
            public const string Up = "up";
            public const string Hide = "hide";
            public const string Show = "show";
            public const string Off = "off";
            public const string On = "on";
        }

        #endregion

        /// <summary>
        /// Each method below sends one fixed event to the state machine of its own node. Which
        /// transition that event causes depends on the scene's state machine definition.
        /// </summary>
        public void BenefitsIconsContainer_HideIconsTooltip()
        {
            _benefitsIconsContainer.StateMachine.SendEvent("hideIconsTooltip");
        }

        public void BenefitsIconsContainer_6IconsTooltip()
        {
            _benefitsIconsContainer.StateMachine.SendEvent("6IconsTooltip");
        }

        public void BenefitsIconsContainer_5IconsTooltip()
        {
            _benefitsIconsContainer.StateMachine.SendEvent("5IconsTooltip");
        }

        public void BenefitsIconsContainer_4IconsTooltip()
        {
            _benefitsIconsContainer.StateMachine.SendEvent("4IconsTooltip");
        }

        public void BenefitsIconsContainer_3IconsTooltip()
        {
            _benefitsIconsContainer.StateMachine.SendEvent("3IconsTooltip");
        }

        public void BenefitsIconsContainer_2IconsTooltip()
        {
            _benefitsIconsContainer.StateMachine.SendEvent("2IconsTooltip");
        }

        public void BenefitsIconsContainer_1IconsTooltip()
        {
            _benefitsIconsContainer.StateMachine.SendEvent("1IconsTooltip");
        }

        public void FakeBtn_Up()
        {
            _fakeBtn.StateMachine.SendEvent("up");
        }

        public void MoreInfoContainer_Hide()
        {
            _moreInfoContainer.StateMachine.SendEvent("hide");
        }

        public void MoreInfoContainer_Show()
        {
            _moreInfoContainer.StateMachine.SendEvent("show");
        }

        public void MoreInfoBtn_Up()
        {
            _moreInfoBtn.StateMachine.SendEvent("up");
        }

        public void BgPart_Off()
        {
            _bgPart.StateMachine.SendEvent("off");
        }

        public void BgPart_On()
        {
            _bgPart.StateMachine.SendEvent("on");
        }

        /// <summary>
        /// Each lookup searches under a node found on an earlier line: moreInfoBtn under
        /// moreInfoContainer, and bgPart under moreInfoBtn. Reordering these lines would search
        /// from a field that is still null. The base call comes after every field is assigned.
        /// </summary>
        protected override void InitializeComponents()
        {
            _benefitsIconsContainer = _sceneObject.FindById<ControlNode>("benefitsIconsContainer");
            _fakeBtn = _benefitsIconsContainer.FindById<ButtonNode>("fakeBtn");
            _contentHolder1 = _benefitsIconsContainer.FindById<ContainerNode>("contentHolder1");
            _contentHolder2 = _benefitsIconsContainer.FindById<ContainerNode>("contentHolder2");
            _contentHolder3 = _benefitsIconsContainer.FindById<ContainerNode>("contentHolder3");
            _contentHolder4 = _benefitsIconsContainer.FindById<ContainerNode>("contentHolder4");
            _contentHolder5 = _benefitsIconsContainer.FindById<ContainerNode>("contentHolder5");
            _contentHolder6 = _benefitsIconsContainer.FindById<ContainerNode>("contentHolder6");
            _moreInfoContainer = _benefitsIconsContainer.FindById<ControlNode>("moreInfoContainer");
            _moreInfoBtn = _moreInfoContainer.FindById<ButtonNode>("moreInfoBtn");
            _bgPart = _moreInfoBtn.FindById<ControlNode>("bgPart");
            base.InitializeComponents();
        }
    }
}
