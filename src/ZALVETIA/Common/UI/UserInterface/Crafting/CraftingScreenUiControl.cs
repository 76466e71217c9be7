/*
 * Shows the shared crafting screen popup, into which crafting pages are placed through the
 * CraftingPageHolder container. Two separate state machines are driven by event strings: one for
 * the visual transition between normal and transition, and one for transition sounds between
 * default and on. InitializeComponents finds both state nodes from the scene root and the page
 * holder beneath the transition-state node.
 */
using Facebook.Common;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Monosyne.Fsm;
using ZALVETIA.Common.UI.UserInterface.Popups;

namespace ZALVETIA.Common.UI.UserInterface.Crafting
{
    [SceneResource( "Crafting/CommonRes/scene.object", SceneAspect.Native )]
    public class CraftingScreenUiControl : PopupV3Layout<Unit>
    {
        /// <summary>
        /// Container that pages are added to; it stays null until InitializeComponents has run.
        /// </summary>
        public ContainerNode CraftingPageHolder { get { return _pageHolder; } }

        protected ControlNode _transitionStates;
        protected ControlNode _transitionSoundsStates;
        protected ContainerNode _pageHolder;

        /// <summary>
        /// Normal and Transition go to the transition-state node; Default and On go to the
        /// sound-state node.
        /// </summary>
        public static class States
        {
            public const string Normal = "normal";
            public const string Transition = "transition";
            public const string Default = "default";
            public const string On = "on";
        }

        public CraftingScreenUiControl( ContainerNode node ) : base( node )
        {
        }

        // ReSharper disable InconsistentNaming

        public void TransitionStates_Normal()
        {
            _transitionStates.StateMachine.SendEvent( States.Normal );
        }

        public void TransitionStates_Transition()
        {
            _transitionStates.StateMachine.SendEvent( States.Transition );
        }

        public void TransitionSoundsStates_Default()
        {
            _transitionSoundsStates.StateMachine.SendEvent( States.Default );
        }

        public void TransitionSoundsStates_On()
        {
            _transitionSoundsStates.StateMachine.SendEvent( States.On );
        }

        protected override void InitializeComponents()
        {
            _transitionStates = _sceneObject.FindById<ControlNode>( "transitionStates" );
            _transitionSoundsStates = _sceneObject.FindById<ControlNode>( "transitionSoundsStates" );
            // The page holder must be a descendant of the transition-state node in the scene.
            _pageHolder = _transitionStates.FindById<ContainerNode>( "pageHolder" );
            base.InitializeComponents();
        }
    }
}
