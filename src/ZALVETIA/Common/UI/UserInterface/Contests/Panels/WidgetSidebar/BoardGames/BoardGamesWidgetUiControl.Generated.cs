/*
 * Wraps the board-games widget scene object: an icon button, a main widget state machine, and
 * nested machines for a toaster, a progress bar area, a rank bubble, a tooltip and the button's
 * enabled state. InitializeComponents resolves every node by id, walking down from the scene root
 * through widgetStates and the other state nodes, and every other member depends on those fields
 * being set. Public helpers group one or more events into named operations, expose placeholder
 * containers to callers, and keep the bubble's number and size in step with an extra-picks count.
 * Two methods post widget events asynchronously so callers can await them.
 */
namespace ZALVETIA.Common.UI.UserInterface.Contests.Panels.WidgetSidebar.BoardGames
{
    using ZALVETIA.Common.UI.UserInterface.Contests.Panels.WidgetSidebar.BoardGames;
    using Monosyne.Ext;
    using Monosyne.Fsm;
    using Monosyne.Scene.V3;
    using Monosyne.Scene.V3.Layout;
    using Monosyne.Scene.V3.Widgets;
    using Monosyne.Scene.V3.BlendModes;
    using Monosyne.Scene.V3.Experimental;
    using Monosyne.Scene.V3.Animations;
    using Monosyne.Scene.V3.DisplayList;
    using Monosyne.Scene.V3.Stencil;
    using Monosyne.Scene.V3.MaterialSystem;
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Slots.Common.Screen;
    using Slots.Common.Scene.Resources;

    /// <summary>
    /// UI wrapper for "WidgetSidebar/Widgets/games.object" scene resource.
    /// </summary>
    [SceneResource("WidgetSidebar/Widgets/games.object")]
    public class BoardGamesWidgetUiControl : LayoutElementUiControl
    {
        /// <summary>
        /// Event names used by the widget's several state machines; some names, such as "hide" and
        /// "show", are shared by different machines, and the send methods use literals instead of
        /// these constants.
        /// </summary>
        public static class States
        {
            public const string EnableBtn = "enableBtn";
            public const string DisableBtn = "disableBtn";
            public const string Up = "up";
            public const string Hide = "hide";
            public const string Intro = "intro";
            public const string Static = "static";
            public const string BigIcon = "bigIcon";
            public const string SmallIcon = "smallIcon";
            public const string Outro = "outro";
            public const string Maintenance = "maintenance";
            public const string ToasterHide = "toasterHide";
            public const string ToasterIntro = "toasterIntro";
            public const string ToasterStatic = "toasterStatic";
            public const string ToasterOutro = "toasterOutro";
            public const string PBplaceholder = "pBplaceholder";
            public const string LoadingState = "loadingState";
            public const string BubbleHide = "bubbleHide";
            public const string BubbleIntro = "bubbleIntro";
            public const string BubbleStatic = "bubbleStatic";
            public const string BubbleOutro = "bubbleOutro";
            public const string HideBubble = "hideBubble";
            public const string Little = "little";
            public const string Medium = "medium";
            public const string Show = "show";
        }

        protected ControlNode _iconBtnStates;
        protected ControlNode _widgetStates;
        protected ButtonNode _iconBtn;
        protected ControlNode _toasterAnimStates;
        protected RenderStatesNode _gamePlaceholder;
        protected ControlNode _progressBarStates;
        protected SpriteNode _maintenance;
        protected ControlNode _rankBubbleStates;
        protected LinearLayoutGroupNode _specialPrizesHolder;
        protected ControlNode _tooltipStates;
        protected ContainerNode _toasterHolder;
        protected ContainerNode _pBplaceholder;
        protected ContainerNode _loading;
        protected ControlNode _rankBubbleAmount;
        protected BitmapTextNode _rankAmount;

        /// <summary>
        /// Forwards subscriptions straight to the icon button's Clicked event, so adding or
        /// removing a handler needs _iconBtn to have been found by InitializeComponents; no handler
        /// list is kept here.
        /// </summary>
        public event System.Action WidgetClicked
        {
            add { _iconBtn.Clicked += value; }
            remove { _iconBtn.Clicked -= value; }
        }

        /// <summary>
        /// Returns the gamePlaceholder render-states node through its ContainerNode type.
        /// </summary>
        public ContainerNode ProfileImageContainer => _gamePlaceholder;

        public ContainerNode ProgressBarContainer => _pBplaceholder;

        public ContainerNode ToasterContainer => _toasterHolder;

        /// <summary>
        /// Unlike the other exposed holders, this keeps its LinearLayoutGroupNode type so callers
        /// can use its layout members.
        /// </summary>
        public LinearLayoutGroupNode SpecialPrizesContainer => _specialPrizesHolder;

        public BoardGamesWidgetUiControl(BoundsLayoutElementNode rootNode) : base(rootNode)
        {
        }

        /// <summary>
        /// Moves the widget machine to "static" and the progress bar machine to its placeholder
        /// state, touching two separate machines.
        /// </summary>
        public void SetAvailableState()
        {
            WidgetStates_Static();
            ProgressBarStates_PBplaceholder();
        }

        /// <summary>
        /// Sends "static" and then "maintenance" to the same widget machine, in that order; the
        /// progress bar machine is left as it was.
        /// </summary>
        public void SetMaintenanceState()
        {
            WidgetStates_Static();
            WidgetStates_Maintenance();
        }

        public void ShowBubble()
        {
            // The intro goes to the outer rankBubbleStates machine, while HideBubble sends to the
            // inner rankBubbleAmount machine, so showing and hiding act on different nodes.
            RankBubbleStates_BubbleIntro();
        }

        public void HideBubble()
        {
            // Unlike SetExtraPicksCount with zero, this leaves the bubble text in place, so a
            // later SetExtraPicksCount with the same count sees no change and sends nothing.
            RankBubbleAmount_HideBubble();
        }

        public void ShowToaster()
        {
            ToasterAnimStates_ToasterIntro();
        }

        public void HideToaster()
        {
            ToasterAnimStates_ToasterOutro();
        }

        public void ShowTooltip()
        {
            TooltipStates_Show();
        }

        public void HideTooltip()
        {
            TooltipStates_Hide();
        }

        /// <summary>
        /// Counts from this value up use the "medium" bubble size; lower counts use "little".
        /// </summary>
        private const int BubbleTwoDigitMinValue = 10;
        /// <summary>
        /// Largest count shown as digits; anything above it is displayed as this value followed by
        /// a plus sign.
        /// </summary>
        private const int BubbleMaxValue = 99;

        public void SetExtraPicksCount(int count)
        {
            // Zero hides the bubble and clears the text, so any later non-zero count is treated as
            // a change and reopens the bubble.
            if (count == 0)
            {
                RankBubbleAmount_HideBubble();
                _rankAmount.TextRenderer.Text = string.Empty;
                return;
            }

            // The displayed text is the only record of the last count; a failed parse, such as on
            // the empty text left after a zero, sets currentCount to 0.
            int.TryParse(_rankAmount.TextRenderer.Text, out var currentCount);
            // True whenever the requested count differs from the number parsed back from the text.
            var isCurrentlyUnset = count != currentCount;
            // Trace: after a zero, count 5 parses "" as 0, differs, sends "little", writes "5" and
            // replays the intro. A second call with 5 parses 5 and does nothing. Then 12 sends
            // "medium", writes "12" and replays the intro.
            if (isCurrentlyUnset)
            {
                if (count < BubbleTwoDigitMinValue) RankBubbleAmount_Little();
                else RankBubbleAmount_Medium();

                // For example, 150 is written as "99+" while still taking the medium size.
                if (count > BubbleMaxValue) _rankAmount.TextRenderer.Text = BubbleMaxValue + "+";
                else _rankAmount.TextRenderer.Text = count.ToString();

                // Sent on every detected change, so each new count replays the bubble intro.
                RankBubbleStates_BubbleIntro();
            }
        }

        public Task ShowBigWidgetAnimation(CancellationToken cancellationToken)
        {
            // Posts the same event WidgetStates_BigIcon sends, but returns the task from
            // PostStateMachineEventAsync with the caller's token, so the caller can await or
            // cancel it.
            return _widgetStates.PostStateMachineEventAsync("bigIcon", cancellationToken);
        }

        public Task ShowSmallWidgetAnimation(CancellationToken cancellationToken)
        {
            // Asynchronous counterpart of WidgetStates_SmallIcon, posting "smallIcon" with the
            // given token.
            return _widgetStates.PostStateMachineEventAsync("smallIcon", cancellationToken);
        }

        #region State support code (generated automatically)
        /// <summary>
        /// Sends "enableBtn" event to IconBtnStates
        /// </summary>
        public void IconBtnStates_EnableBtn()
        {
            this._iconBtnStates.StateMachine.SendEvent("enableBtn");
        }
        
        /// <summary>
        /// Sends "disableBtn" event to IconBtnStates
        /// </summary>
        public void IconBtnStates_DisableBtn()
        {
            this._iconBtnStates.StateMachine.SendEvent("disableBtn");
        }
        
        /// <summary>
        /// Sends "up" event to IconBtn
        /// </summary>
        public void IconBtn_Up()
        {
            // This event goes to the button node's own state machine rather than to iconBtnStates.
            this._iconBtn.StateMachine.SendEvent("up");
        }
        
        /// <summary>
        /// Sends "hide" event to WidgetStates
        /// </summary>
        public void WidgetStates_Hide()
        {
            this._widgetStates.StateMachine.SendEvent("hide");
        }
        
        /// <summary>
        /// Sends "intro" event to WidgetStates
        /// </summary>
        public void WidgetStates_Intro()
        {
            this._widgetStates.StateMachine.SendEvent("intro");
        }
        
        /// <summary>
        /// Sends "static" event to WidgetStates
        /// </summary>
        public void WidgetStates_Static()
        {
            this._widgetStates.StateMachine.SendEvent("static");
        }
        
        /// <summary>
        /// Sends "bigIcon" event to WidgetStates
        /// </summary>
        public void WidgetStates_BigIcon()
        {
            this._widgetStates.StateMachine.SendEvent("bigIcon");
        }
        
        /// <summary>
        /// Sends "smallIcon" event to WidgetStates
        /// </summary>
        public void WidgetStates_SmallIcon()
        {
            this._widgetStates.StateMachine.SendEvent("smallIcon");
        }
        
        /// <summary>
        /// Sends "outro" event to WidgetStates
        /// </summary>
        public void WidgetStates_Outro()
        {
            this._widgetStates.StateMachine.SendEvent("outro");
        }
        
        /// <summary>
        /// Sends "maintenance" event to WidgetStates
        /// </summary>
        public void WidgetStates_Maintenance()
        {
            this._widgetStates.StateMachine.SendEvent("maintenance");
        }
        
        /// <summary>
        /// Sends "toasterHide" event to ToasterAnimStates
        /// </summary>
        public void ToasterAnimStates_ToasterHide()
        {
            this._toasterAnimStates.StateMachine.SendEvent("toasterHide");
        }
        
        /// <summary>
        /// Sends "toasterIntro" event to ToasterAnimStates
        /// </summary>
        public void ToasterAnimStates_ToasterIntro()
        {
            this._toasterAnimStates.StateMachine.SendEvent("toasterIntro");
        }
        
        /// <summary>
        /// Sends "toasterStatic" event to ToasterAnimStates
        /// </summary>
        public void ToasterAnimStates_ToasterStatic()
        {
            this._toasterAnimStates.StateMachine.SendEvent("toasterStatic");
        }
        
        /// <summary>
        /// Sends "toasterOutro" event to ToasterAnimStates
        /// </summary>
        public void ToasterAnimStates_ToasterOutro()
        {
            this._toasterAnimStates.StateMachine.SendEvent("toasterOutro");
        }
        
        /// <summary>
        /// Sends "hide" event to ProgressBarStates
        /// </summary>
        public void ProgressBarStates_Hide()
        {
            this._progressBarStates.StateMachine.SendEvent("hide");
        }
        
        /// <summary>
        /// Sends "pBplaceholder" event to ProgressBarStates
        /// </summary>
        public void ProgressBarStates_PBplaceholder()
        {
            this._progressBarStates.StateMachine.SendEvent("pBplaceholder");
        }
        
        /// <summary>
        /// Sends "loadingState" event to ProgressBarStates
        /// </summary>
        public void ProgressBarStates_LoadingState()
        {
            this._progressBarStates.StateMachine.SendEvent("loadingState");
        }
        
        /// <summary>
        /// Sends "bubbleHide" event to RankBubbleStates
        /// </summary>
        public void RankBubbleStates_BubbleHide()
        {
            this._rankBubbleStates.StateMachine.SendEvent("bubbleHide");
        }
        
        /// <summary>
        /// Sends "bubbleIntro" event to RankBubbleStates
        /// </summary>
        public void RankBubbleStates_BubbleIntro()
        {
            this._rankBubbleStates.StateMachine.SendEvent("bubbleIntro");
        }
        
        /// <summary>
        /// Sends "bubbleStatic" event to RankBubbleStates
        /// </summary>
        public void RankBubbleStates_BubbleStatic()
        {
            this._rankBubbleStates.StateMachine.SendEvent("bubbleStatic");
        }
        
        /// <summary>
        /// Sends "bubbleOutro" event to RankBubbleStates
        /// </summary>
        public void RankBubbleStates_BubbleOutro()
        {
            this._rankBubbleStates.StateMachine.SendEvent("bubbleOutro");
        }
        
        /// <summary>
        /// Sends "hideBubble" event to RankBubbleAmount
        /// </summary>
        public void RankBubbleAmount_HideBubble()
        {
            this._rankBubbleAmount.StateMachine.SendEvent("hideBubble");
        }
        
        /// <summary>
        /// Sends "little" event to RankBubbleAmount
        /// </summary>
        public void RankBubbleAmount_Little()
        {
            this._rankBubbleAmount.StateMachine.SendEvent("little");
        }
        
        /// <summary>
        /// Sends "medium" event to RankBubbleAmount
        /// </summary>
        public void RankBubbleAmount_Medium()
        {
            this._rankBubbleAmount.StateMachine.SendEvent("medium");
        }
        
        /// <summary>
        /// Sends "hide" event to TooltipStates
        /// </summary>
        public void TooltipStates_Hide()
        {
            this._tooltipStates.StateMachine.SendEvent("hide");
        }
        
        /// <summary>
        /// Sends "show" event to TooltipStates
        /// </summary>
        public void TooltipStates_Show()
        {
            this._tooltipStates.StateMachine.SendEvent("show");
        }
        #endregion

        #region Display tree support code (generated automatically)
        protected override void InitializeComponents()
        {
            // The two outer state nodes come straight from the scene root. Every later lookup
            // searches inside a node found earlier in this method, so the order of these
            // assignments must be kept.
            _iconBtnStates = _sceneObject.FindById<ControlNode>("iconBtnStates");
            _widgetStates = _sceneObject.FindById<ControlNode>("widgetStates");
            // The button sits under iconBtnStates, while all remaining nodes sit under
            // widgetStates or its children.
            _iconBtn = _iconBtnStates.FindById<ButtonNode>("iconBtn");
            _toasterAnimStates = _widgetStates.FindById<ControlNode>("toasterAnimStates");
            _gamePlaceholder = _widgetStates.FindById<RenderStatesNode>("gamePlaceholder");
            _progressBarStates = _widgetStates.FindById<ControlNode>("progressBarStates");
            _maintenance = _widgetStates.FindById<SpriteNode>("maintenance");
            _rankBubbleStates = _widgetStates.FindById<ControlNode>("rankBubbleStates");
            _specialPrizesHolder = _widgetStates.FindById<LinearLayoutGroupNode>("specialPrizesHolder");
            _tooltipStates = _widgetStates.FindById<ControlNode>("tooltipStates");
            // Second-level lookups under the toaster, progress bar and bubble state nodes.
            _toasterHolder = _toasterAnimStates.FindById<ContainerNode>("toasterHolder");
            _pBplaceholder = _progressBarStates.FindById<ContainerNode>("pBplaceholder");
            _loading = _progressBarStates.FindById<ContainerNode>("loading");
            _rankBubbleAmount = _rankBubbleStates.FindById<ControlNode>("rankBubbleAmount");
            // Three levels down: rankBubbleStates, then rankBubbleAmount, then this text node,
            // which SetExtraPicksCount both reads and writes.
            _rankAmount = _rankBubbleAmount.FindById<BitmapTextNode>("rankAmount");

            // Base initialization runs only after every node field here is assigned.
            base.InitializeComponents();
        }
        #endregion
    }
}
