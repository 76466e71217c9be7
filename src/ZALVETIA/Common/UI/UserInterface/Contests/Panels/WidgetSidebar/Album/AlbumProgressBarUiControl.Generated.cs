/*
 * Wraps a progress bar scene object that shows a "collected/total" count and is shown or hidden
 * through a single state machine. InitializeComponents finds the state node and then the text node
 * inside it. ShowItemsAmountIndication writes that text directly, while ShowProgressBar and
 * HideProgressBar only send events to the machine.
 */
namespace ZALVETIA.Common.UI.UserInterface.Contests.Panels.WidgetSidebar.Album
{
    using ZALVETIA.Common.UI.UserInterface.Contests.Panels.WidgetSidebar.Album;
    using Monosyne.Ext;
    using Monosyne.Fsm;
    using Monosyne.Scene.V3;
    using Monosyne.Scene.V3.BlendModes;
    using Monosyne.Scene.V3.Experimental;
    using Monosyne.Scene.V3.Animations;
    using Monosyne.Scene.V3.DisplayList;
    using Monosyne.Scene.V3.Stencil;
    using Monosyne.Scene.V3.MaterialSystem;
    using Slots.Common.Screen;
    using Slots.Common.Scene.Resources;

    /// <summary>
    /// UI wrapper for "WidgetSidebar/ProgressBars/albumPb.object" scene resource.
    /// </summary>
    [SceneResource("WidgetSidebar/ProgressBars/albumPb.object")]
    public class AlbumProgressBarUiControl : UiControl
    {
        /// <summary>
        /// Event names for the albumPbStates machine; the send methods repeat these as literals, so
        /// a rename must touch both.
        /// </summary>
        public static class States
        {
            public const string Hide = "hide";
            public const string Show = "show";
        }

        protected ControlNode _albumPbStates;
        protected MultilineBitmapTextNode _pBamount;

        public AlbumProgressBarUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        public void ShowItemsAmountIndication(int collectedCardsAmount, int totalCardsAmount)
        {
            // Formats both counts without any checks, e.g. 3 and 10 give "3/10", and a collected
            // count above the total is shown as is.
            _pBamount.TextRenderer.Text = $"{collectedCardsAmount}/{totalCardsAmount}";
        }

        public void ShowProgressBar()
        {
            AlbumPbStates_Show();
        }

        public void HideProgressBar()
        {
            AlbumPbStates_Hide();
        }

        #region State support code (generated automatically)
        /// <summary>
        /// Sends "hide" event to AlbumPbStates
        /// </summary>
        public void AlbumPbStates_Hide()
        {
            this._albumPbStates.StateMachine.SendEvent("hide");
        }
        
        /// <summary>
        /// Sends "show" event to AlbumPbStates
        /// </summary>
        public void AlbumPbStates_Show()
        {
            this._albumPbStates.StateMachine.SendEvent("show");
        }
        #endregion

        #region Display tree support code (generated automatically)
        protected override void InitializeComponents()
        {
            _albumPbStates = _sceneObject.FindById<ControlNode>("albumPbStates");
            // The text node is searched for inside albumPbStates, so the state node must be found
            // first.
            _pBamount = _albumPbStates.FindById<MultilineBitmapTextNode>("pBamount");

            base.InitializeComponents();
        }
        #endregion
    }
}
