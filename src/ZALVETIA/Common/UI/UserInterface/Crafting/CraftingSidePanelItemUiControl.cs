/*
 * Builds one dish entry of the crafting side panel from a partial scene, exposing a dish image
 * slot, a crafting points slot, a progress bar and several state machines. InitializeComponents
 * finds the dish item from the scene root and then each part beneath it: the state nodes and
 * progress bar under the dish item state node, the image container under the dish state node, and
 * the points placeholder under the cooking points state node. Callers add content with SetImage
 * and SetCraftingPoints, animate progress, and play a position-based intro or jump to static
 * content. The position-to-intro map sends slots 0 to 2 to three different intro events.
 */
using System.Collections.Generic;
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
using System;

namespace ZALVETIA.Common.UI.UserInterface.Crafting
{
    /// <summary>
    /// The attribute's argument is kept as given.
    /// </summary>
    [NotUniquePerMoment( 3 )]
    [SceneResource( "Crafting/SidePanel/dishItem@.object", SceneAspect.Partial )]
    public class CraftingSidePanelItemUiControl : LayoutElementUiControl
    {
        /// <summary>
        /// Fixed duration for the progress animation, so each change takes the same time.
        /// </summary>
        private const int AnimationDuration = 1000;
        /// <summary>
        /// Maps a panel position to the intro event for that slot; it is filled once in the
        /// constructor and never changed.
        /// </summary>
        private readonly Dictionary<int, string> _introStates;

        protected BoundsLayoutElementNode _dishItem;
        protected ControlNode _dishItemStates;
        protected ControlNode _dishStates;
        protected ControlNode _pbIntroStates;
        protected ControlNode _cookingPointsStates;
        protected ProgressBarNode _progressBar;
        protected ContainerNode _imageDishContainer;
        protected ContainerNode _cPPlaceholder;

        public static class States
        {
            public const string Empty = "empty";
            public const string Intro1 = "intro1";
            public const string Intro2 = "intro2";
            public const string Intro3 = "intro3";
            public const string Static = "static";
            public const string Intro = "intro";
        }

        public CraftingSidePanelItemUiControl( BoundsLayoutElementNode rootNode ) : base( rootNode )
        {
            // Only positions 0, 1 and 2 have entries.
            _introStates = new Dictionary<int, string>
            {
                {0, States.Intro1},
                {1, States.Intro2},
                {2, States.Intro3}
            };
        }

        /// <summary>
        /// Only the dish item state machine gets the static event; the dish and cooking points
        /// machines are left as they are.
        /// </summary>
        public void ShowStaticContent()
        {
            DishItemStates_Static();
        }

        /// <summary>
        /// Adds the node as another child; earlier images are not removed, so repeated calls stack
        /// images in the container.
        /// </summary>
        public void SetImage( AbstractNode image )
        {
            _imageDishContainer.AddChild( image );
        }

        /// <summary>
        /// Animates from the bar's present value to the target over AnimationDuration; since it
        /// returns no task, callers cannot await the end of the animation.
        /// </summary>
        public async void SetProgressAnimated( float value, CancellationToken token )
        {
            var progressBarAction = ActionHelpers.GetAnimateProgressBarValueAction( _progressBar, _progressBar.Numeric.Value,
                value, AnimationDuration );

            await ActionHelpers.StartActionAsync(_progressBar, progressBarAction, token);
        }

        /// <summary>
        /// Adds the control as a child of the placeholder; earlier controls stay.
        /// </summary>
        public void SetCraftingPoints( UiControl craftingPointsControl)
        {
            _cPPlaceholder.AddChild( craftingPointsControl );
        }

        /// <summary>
        /// Position 1 posts intro2 and awaits it; a position with no entry, such as 3 or -1,
        /// returns a finished task and sends nothing.
        /// </summary>
        public Task PlayIntroAnimationAsync(int position, CancellationToken disposeToken)
        {
            if (!_introStates.ContainsKey(position))
            {
                return Task.CompletedTask;
            }

            return _dishItemStates.PostStateMachineEventAsync( _introStates[position], disposeToken );
        }

        // ReSharper disable InconsistentNaming
        public void DishItemStates_Empty()
        {
            _dishItemStates.StateMachine.SendEvent( States.Empty );
        }

        public void DishItemStates_Intro1()
        {
            _dishItemStates.StateMachine.SendEvent( States.Intro1 );
        }

        public void DishItemStates_Intro2()
        {
            _dishItemStates.StateMachine.SendEvent( States.Intro2 );
        }

        public void DishItemStates_Intro3()
        {
            _dishItemStates.StateMachine.SendEvent( States.Intro3 );
        }

        public void DishItemStates_Static()
        {
            _dishItemStates.StateMachine.SendEvent( States.Static );
        }

        public void DishStates_Empty()
        {
            _dishStates.StateMachine.SendEvent( States.Empty );
        }

        public void DishStates_Intro()
        {
            _dishStates.StateMachine.SendEvent( States.Intro );
        }

        public void DishStates_Static()
        {
            _dishStates.StateMachine.SendEvent( States.Static );
        }

        public void CookingPointsStates_Empty()
        {
            _cookingPointsStates.StateMachine.SendEvent( States.Empty );
        }

        public void CookingPointsStates_Intro()
        {
            _cookingPointsStates.StateMachine.SendEvent( States.Intro );
        }

        public void CookingPointsStates_Static()
        {
            _cookingPointsStates.StateMachine.SendEvent( States.Static );
        }

        // ReSharper restore InconsistentNaming

        protected override void InitializeComponents()
        {
            // Dish item from the scene root, then every other node from beneath it; a missing id
            // at any level breaks the lookups that follow.
            _dishItem = _sceneObject.FindById<BoundsLayoutElementNode>( "dishItem" );
            _dishItemStates = _dishItem.FindById<ControlNode>( "dishItemStates" );
            _dishStates = _dishItemStates.FindById<ControlNode>( "dishStates" );
            _pbIntroStates = _dishItemStates.FindById<ControlNode>( "pbIntroStates" );
            _cookingPointsStates = _dishItemStates.FindById<ControlNode>( "cookingPointsStates" );
            _progressBar = _dishItemStates.FindById<ProgressBarNode>( "progressBar" );
            _imageDishContainer = _dishStates.FindById<ContainerNode>( "imageDishContainer" );
            _cPPlaceholder = _cookingPointsStates.FindById<ContainerNode>( "CPPlaceholder" );

            base.InitializeComponents();
        }
    }
}
