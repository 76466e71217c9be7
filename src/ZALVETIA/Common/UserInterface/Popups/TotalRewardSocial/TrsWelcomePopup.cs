/*
 * Shows a welcome popup for a Total Rewards Social member. Init picks the new or the old view,
 * sends the status tier's name to the Status node and writes the member's name, and the OK button
 * closes the popup with true.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Managers.TotalRewardSocial;
using Slots.Common.Scene.Resources;
using ZALVETIA.Common.UI.UserInterface.Popups;

namespace ZALVETIA.Common.UserInterface.Popups.TotalRewardSocial
{
    /// <summary>
    /// Welcomes a Total Rewards Social member by name, in the view of the member's status tier (the new or the old
    /// view); the OK button closes it with true.
    /// </summary>
    [SceneResource("Popups/TotalRewardSocial/sceneWelcome.object")]
    public class TrsWelcomePopup : PopupV3Layout<bool>, ITrsWelcomePopup
    {
        public static class States
        {
            public const string NewView = "NewView";
            public const string OldView = "OldView";
        }

        protected ControlNode _welcome;
        protected ControlNode _status;
        protected BitmapTextNode _name;
        protected ButtonNode _okBtn;

        public TrsWelcomePopup(ContainerNode node) : base(node)
        {
        }

        /// <summary>
        /// Call only after InitializeComponents; the TrsStatusType member's name must match a state
        /// of the Status node.
        /// </summary>
        public void Init(TrsStatusType status, bool newTrsView, string name)
        {
            _welcome.StateMachine.SendEvent(newTrsView ? States.NewView : States.OldView);
            _status.StateMachine.SendEvent(status.ToString());
            _name.TextRenderer.Text = name;
        }

        protected override void InitializeComponents()
        {
            // Welcome is found first because the other three nodes are looked up inside it.
            _welcome = _sceneObject.FindById<ControlNode>("Welcome");
            _status = _welcome.FindById<ControlNode>("Status");
            _name = _welcome.FindById<BitmapTextNode>("Name");
            _okBtn = _welcome.FindById<ButtonNode>("OkBtn");

            base.InitializeComponents();
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // True is the only result that any path here closes with.
            _okBtn.Clicked += () => Close(true);
        }
    }
}
