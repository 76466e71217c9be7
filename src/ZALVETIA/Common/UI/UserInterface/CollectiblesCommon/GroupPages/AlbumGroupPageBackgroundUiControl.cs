/*
 * Drives the animated layers of an album group page background by sending named events to three
 * state-machine nodes found in the loaded scene object. InitializeComponents fills the three node
 * fields, and every event-sending method relies on it having run. ShowIntroAnimation sends "show"
 * to the background and god nodes together. SetCompletedState only sends "active" to the character
 * node, and only for a completed group.
 */
using System;
using Monosyne;
using Monosyne.Scene.V3;
using Monosyne.Utils;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.GroupPages
{
    [DynamicSceneResource("{CalroVio}/GroupPages/groupContent{1}.object")]
    public class AlbumGroupPageBackgroundUiControl : UiControl, IAlbumGroupBackgroundUiControl
    {
        #region Nested Type: States

        /// <summary>
        /// Event names passed to SendEvent: the background and god nodes get static, show or hide,
        /// and the character node gets silhouette or active.
        /// </summary>
        public static class States
        {
            #region __Constants__
            public const String Static = "static";
            public const String Show = "show";
            public const String Hide = "hide";
            public const String Silhouette = "silhouette";
            public const String Active = "active";
            #endregion
        }

        #endregion

        #region __Variables__

        protected ControlNode _backgroundStates;

        protected ControlNode _godStates;

        protected ControlNode _characterStates;

        #endregion

        #region __Properties__

        /// <summary>
        /// Returns the control itself as its scene node.
        /// </summary>
        public AbstractNode Scene { get { return this; } }
        #endregion

        #region __Public_methods__

        public AlbumGroupPageBackgroundUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        public void SetCompletedState(bool groupCompleted)
        {
            // A false value sends nothing, so the character node keeps whatever state it last
            // received, such as silhouette.
            if (groupCompleted)
            {
                CharacterStates_Active();
            }
        }

        public void ShowIntroAnimation()
        {
            BackgroundStates_Show();
            GodStates_Show();
        }

        public void BackgroundStates_Static() => _backgroundStates.StateMachine.SendEvent(States.Static);

        public void BackgroundStates_Show() => _backgroundStates.StateMachine.SendEvent(States.Show);

        public void BackgroundStates_Hide() => _backgroundStates.StateMachine.SendEvent(States.Hide);

        public void GodStates_Static() => _godStates.StateMachine.SendEvent(States.Static);

        public void GodStates_Show() => _godStates.StateMachine.SendEvent(States.Show);

        public void GodStates_Hide() => _godStates.StateMachine.SendEvent(States.Hide);

        public void CharacterStates_Silhouette() => _characterStates.StateMachine.SendEvent(States.Silhouette);

        public void CharacterStates_Active() => _characterStates.StateMachine.SendEvent(States.Active);

        #endregion

        #region __Private_Methods__

        protected override void InitializeComponents()
        {
            _backgroundStates = _sceneObject.FindById<ControlNode>("backgroundStates");
            _godStates = _sceneObject.FindById<ControlNode>("godStates");
            // The character node is looked up inside the god node's subtree, not from the scene
            // root, so it must be nested under godStates.
            _characterStates = _godStates.FindById<ControlNode>("characterStates");

            base.InitializeComponents();
        }
        #endregion
    }
}
