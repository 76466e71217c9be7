/*
 * Wraps a progress bar scene with checkpoint containers and a hat node, and implements
 * IMilestoneBarUi. InitializeComponents finds the bar from the scene root, then the checkpoint
 * container and hat beneath the bar, and the checkpoint holder inside the container. Progress can
 * be set at once or animated from the bar's present value, with the animation returned as a task
 * tied to a cancellation token. The hat has an awaitable event path and immediate SendEvent
 * methods.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Actions;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Monosyne.Fsm;
using ZALVETIA.Common.UI.UserInterface.Crafting;
using ZALVETIA.Common.UI.UserInterface.MilestoneProgressBar;

namespace ZALVETIA.Common.UI.UserInterface.Crafting
{
    [SceneResource( "Crafting/MainPage/progressBar.object", SceneAspect.Native )]
    public class CraftingProgressBarUiControl : UiControl, IMilestoneBarUi
    {
        /// <summary>
        /// Fixed duration handed to the progress animation, so every animated change lasts the same
        /// time whatever its size.
        /// </summary>
        private const int AnimationDuration = 1000;

        /// <summary>
        /// Returns the node found as CheckPointContainer, not the _checkPointHolder field.
        /// </summary>
        public LinearLayoutGroupNode CheckPointHolder { get { return _checkPointContainer; } }

        protected ProgressBarNode _progressBar;
        protected LinearLayoutGroupNode _checkPointContainer;
        protected ControlNode _msHat;
        protected LinearLayoutGroupNode _checkPointHolder;

        public static class States
        {
            public const string Default = "default";
            public const string AddHat = "addHat";
        }

        public CraftingProgressBarUiControl( AbstractNode rootNode ) : base( rootNode )
        {
        }

        public void SetProgressWithoutAnimation( float value )
        {
            _progressBar.Numeric.Value = value;
        }

        public Task SetProgressAnimated( float value, CancellationToken token)
        {
            // Starts at the bar's value when called, so a move from 0.3 to 0.8 animates over
            // AnimationDuration starting at 0.3; a second call made during an animation starts
            // from wherever the bar is then.
            var progressBarAction = ActionHelpers.GetAnimateProgressBarValueAction( _progressBar, _progressBar.Numeric.Value,
                value, AnimationDuration );

            // The token is passed on to the action runner, and the returned task lets the caller
            // await the animation.
            return ActionHelpers.StartActionAsync( _progressBar, progressBarAction, token );
        }

        public Task AddHatAnimation( CancellationToken token )
        {
            // Posts the event and returns a task the caller can await with a token, unlike
            // MsHat_AddHat, which sends the same event without one.
            return _msHat.PostStateMachineEventAsync( States.AddHat, token );
        }

        
        // ReSharper disable InconsistentNaming

        public void MsHat_Default()
        {
            _msHat.StateMachine.SendEvent( States.Default );
        }

        public void MsHat_AddHat()
        {
            _msHat.StateMachine.SendEvent( States.AddHat );
        }

        // ReSharper restore InconsistentNaming

        protected override void InitializeComponents()
        {
            _progressBar = _sceneObject.FindById<ProgressBarNode>( "progressBar" );
            // The checkpoint container and hat are searched beneath the progress bar node, not
            // from the scene root.
            _checkPointContainer = _progressBar.FindById<LinearLayoutGroupNode>( "CheckPointContainer" );
            _msHat = _progressBar.FindById<ControlNode>( "msHat" );
            _checkPointHolder = _checkPointContainer.FindById<LinearLayoutGroupNode>( "CheckPointHolder" );
            
            base.InitializeComponents();
        }

        
    }
}
