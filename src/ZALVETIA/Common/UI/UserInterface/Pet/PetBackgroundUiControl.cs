/*
 * Wraps the pet main-page background scene object and drives two state machines: one on the
 * background node for the show, static and hide transitions, and one on a sounds node for
 * background audio. Show and Static each send their background event and then start the background
 * sound. HideAsync silences the sound first and then hands back the task of the posted hide event.
 * InitializeComponents must have resolved every node before any of these calls, and
 * SetBackgroundImage places image nodes inside the render-states node found within the background
 * states.
 */
using System.Threading;
using System.Threading.Tasks;
using Slots.Common;
using Slots.Common.Models;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Ext;

namespace ZALVETIA.Common.UI.UserInterface.Pet
{
    [DynamicSceneResource("Pet/MainPage/pageBackground.object")]
    [NotUniquePerMoment]
    public class PetBackgroundUiControl : UiControl
    {
        /// <summary>
        /// Receives the default, show, static and hide events, and is also the search scope for
        /// _backState.
        /// </summary>
        protected ControlNode _backgroundStates;
        protected ControlNode _sounds;
        protected ContainerNode _backState;
        protected RenderStatesNode _backgroundsImage;

        public static class States
        {
            public const string Default = "default";
            public const string Show = "show";
            public const string Static = "static";
            public const string Hide = "hide";
            public const string SoundOff = "soundOff";
            public const string BgSound = "bgSound";
        }

        public PetBackgroundUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        public void Show()
        {
            BackgroundStates_Show();
            PlaySound();
        }

        public void Static()
        {
            BackgroundStates_Static();
            PlaySound();
        }

        public Task HideAsync(CancellationToken cancellationToken)
        {
            // Sound is switched off before the hide event is posted, so the audio change does not
            // wait on the hide transition; the posted name matches States.Hide.
            Sounds_SoundOff();
            return _backgroundStates.PostStateMachineEventAsync("hide", cancellationToken);
        }

        public void SetBackgroundImage(WebImageNode webImageNode)
        {
            // Each call adds one more child, and nothing in this class removes an earlier one.
            _backgroundsImage.AddChild(webImageNode);
        }

        public void PlaySound()
        {
            Sounds_BgSound();
        }

        #region state machines
        public void BackgroundStates_Default()
        {
            _backgroundStates.StateMachine.SendEvent("default");
        }

        public void BackgroundStates_Show()
        {
            _backgroundStates.StateMachine.SendEvent("show");
        }

        public void BackgroundStates_Static()
        {
            _backgroundStates.StateMachine.SendEvent("static");
        }

        public void BackgroundStates_Hide()
        {
            _backgroundStates.StateMachine.SendEvent("hide");
        }

        public void Sounds_SoundOff()
        {
            _sounds.StateMachine.SendEvent("soundOff");
        }

        public void Sounds_BgSound()
        {
            _sounds.StateMachine.SendEvent("bgSound");
        }
        #endregion

        protected override void InitializeComponents()
        {
            // The lookups run in this order because _backState is searched inside
            // _backgroundStates and _backgroundsImage inside _backState; base.InitializeComponents
            // runs only after all four fields are set.
            _backgroundStates = _sceneObject.FindById<ControlNode>("backgroundStates");
            _sounds = _sceneObject.FindById<ControlNode>("sounds");
            _backState = _backgroundStates.FindById<ContainerNode>("backState");
            _backgroundsImage = _backState.FindById<RenderStatesNode>("backgroundsImage");

            base.InitializeComponents();
        }
    }
}
