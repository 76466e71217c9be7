/*
 * Lobby counter with two slot progress indicators. Each SetSlotNProgress writes the progress
 * number as text, switches that indicator's state machine to active or inactive from IsEnabled,
 * and hides the indicator when IsVisible is false. InitializeComponents finds both indicator nodes
 * in the scene, and then each counter text inside its own indicator, before base initialization.
 */
#region Using Directives

using ZALVETIA.Common.UI.Model.Progress;
using Monosyne.Scene.V3;
using Slots.Common.Screen;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;

#endregion

namespace ZALVETIA.Common.UI.UserInterface.Progress {
    [NotUniquePerMoment(2)]
    [SceneResource("SharedRoomProgress/Xmas4/scene.object")]
    public class Xmas4SharedProgressCounterControl : UiControl, IProgressLobbyCounterControl {
        public static class States {
            public const string Inactive = "inactive";
            public const string Active = "active";
        }

        protected ControlNode _bonusProgress0;
        protected ControlNode _bonusProgress1;
        protected MultilineBitmapTextNode _bonusCounter0;
        protected MultilineBitmapTextNode _bonusCounter1;

        /// <summary>
        /// Returns the control itself as the node for callers to place in a scene.
        /// </summary>
        public AbstractNode SceneNode {
            get { return this; }
        }

        public Xmas4SharedProgressCounterControl(ContainerNode rootNode) : base(rootNode) {
        }

        /// <summary>
        /// Slot 1 drives the index-0 nodes and slot 2 the index-1 nodes. With a progress of 7,
        /// IsEnabled false and IsVisible true, the counter shows "7", the indicator gets
        /// "inactive", and it stays shown.
        /// </summary>
        public void SetSlot1Progress(SlotProgress progress) {
            _bonusCounter0.TextRenderer.Text = progress.Progress.ToString();

            if (progress.IsEnabled) {
                BonusProgress0_Active();
            }
            else {
                BonusProgress0_Inactive();
            }

            // Visibility is set after the text and state, so a hidden indicator still gets both
            // updated and shows them once it is made visible again.
            _bonusProgress0.Hidden = !progress.IsVisible;
        }

        public void SetSlot2Progress(SlotProgress progress) {
            _bonusCounter1.TextRenderer.Text = progress.Progress.ToString();

            if (progress.IsEnabled) {
                BonusProgress1_Active();
            }
            else {
                BonusProgress1_Inactive();
            }

            _bonusProgress1.Hidden = !progress.IsVisible;
        }

        public void BonusProgress0_Inactive() {
            // The event names used here match States.Inactive and States.Active.
            _bonusProgress0.StateMachine.SendEvent("inactive");
        }

        public void BonusProgress0_Active() {
            _bonusProgress0.StateMachine.SendEvent("active");
        }

        public void BonusProgress1_Inactive() {
            _bonusProgress1.StateMachine.SendEvent("inactive");
        }

        public void BonusProgress1_Active() {
            _bonusProgress1.StateMachine.SendEvent("active");
        }

        protected override void InitializeComponents() {
            _bonusProgress0 = _sceneObject.FindById<ControlNode>("bonusProgress0");
            _bonusProgress1 = _sceneObject.FindById<ControlNode>("bonusProgress1");
            // Each counter is searched under its own indicator node, so the indicator lookups must
            // run first.
            _bonusCounter0 = _bonusProgress0.FindById<MultilineBitmapTextNode>("bonusCounter0");
            _bonusCounter1 = _bonusProgress1.FindById<MultilineBitmapTextNode>("bonusCounter1");

            base.InitializeComponents();
        }
    }
}
