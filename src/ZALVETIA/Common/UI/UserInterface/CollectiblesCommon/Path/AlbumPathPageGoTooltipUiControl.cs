/*
 * Drives the tooltip beside the go button through one state container. InitializeComponents finds
 * tooltipStatesContainer, and each of the three public methods sends init, show or hide to its
 * state machine, so none of them may be called before initialization.
 */
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.Path
{
    [DynamicSceneResource("{CalroVio}/Path/goBtnTooltip.object")]
    public class AlbumPathPageGoTooltipUiControl : UiControl
    {
        /// <summary>
        /// These strings must match the event names in the tooltip scene; a typo here sends an
        /// event the state machine does not define.
        /// </summary>
        public static class States
        {
            public const string TooltipInit = "tooltipInit";
            public const string TooltipShow = "tooltipShow";
            public const string TooltipHide = "tooltipHide";
        }

        protected ControlNode _tooltipStatesContainer;

        public AlbumPathPageGoTooltipUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        public void TooltipStatesContainer_TooltipInit()
        {
            _tooltipStatesContainer.StateMachine.SendEvent(States.TooltipInit);
        }

        public void TooltipStatesContainer_TooltipShow()
        {
            _tooltipStatesContainer.StateMachine.SendEvent(States.TooltipShow);
        }

        public void TooltipStatesContainer_TooltipHide()
        {
            _tooltipStatesContainer.StateMachine.SendEvent(States.TooltipHide);
        }

        protected override void InitializeComponents()
        {
            _tooltipStatesContainer = _sceneObject.FindById<ControlNode>("tooltipStatesContainer");
            
            base.InitializeComponents();
        }
    }
}
