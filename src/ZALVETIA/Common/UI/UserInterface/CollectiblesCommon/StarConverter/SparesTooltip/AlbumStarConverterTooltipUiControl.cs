/*
 * Drives a tooltip scene object that shows a star total and switches between show and hide through
 * the state machine on its "tooltipStates" node. InitializeComponents resolves both nodes, and the
 * other members use them, so it has to run before any of them are called. ShowTooltip and
 * HideTooltip check the current state before sending an event, while the TooltipStates_ methods
 * send their event directly.
 */
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.StarConverter.SparesTooltip
{
    [DynamicSceneResource("{CalroVio}/{TopPanel}/tooltip.object", SceneAspect.None)]
    [NotUniquePerMoment(3)]
    public class AlbumStarConverterTooltipUiControl : UiControl
    {
        protected ControlNode _tooltipStates;
        protected BitmapTextNode _totalCount;

        public AlbumStarConverterTooltipUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        public void ShowTooltip()
        {
            // Sends TooltipShow only when that state is not already current, so repeated calls do
            // not send the event again.
            if (!_tooltipStates.IsInState(States.TooltipShow))
            {
                TooltipStates_TooltipShow();
            }
        }

        public void HideTooltip()
        {
            // Hides only from the TooltipShow state; in Default or TooltipHide the call does
            // nothing.
            if (_tooltipStates.IsInState(States.TooltipShow))
            {
                TooltipStates_TooltipHide();
            }
        }

        public int Stars
        {
            set
            {
                // Write-only; the count is formatted by the ToCommaSeparatedString extension
                // before it is shown.
                _totalCount.TextRenderer.Text = value.ToCommaSeparatedString();
            }
        }

        // States
        public void TooltipStates_Default()
        {
            _tooltipStates.StateMachine.SendEvent(States.Default);
        }

        public void TooltipStates_TooltipShow()
        {
            _tooltipStates.StateMachine.SendEvent(States.TooltipShow);
        }

        public void TooltipStates_TooltipHide()
        {
            _tooltipStates.StateMachine.SendEvent(States.TooltipHide);
        }

        public static class States
        {
            public const string Default = "default";
            public const string TooltipShow = "tooltipShow";
            public const string TooltipHide = "tooltipHide";
        }

        protected override void InitializeComponents()
        {
            // The count text node is searched under tooltipStates rather than the scene root, so
            // tooltipStates must be found first.
            _tooltipStates = _sceneObject.FindById<ControlNode>("tooltipStates");
            _totalCount = _tooltipStates.FindById<BitmapTextNode>("totalCount");
            base.InitializeComponents();
        }
    }
}
