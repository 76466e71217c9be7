/*
 * Shows one reward entry: reward icons are appended to a layout row, and two nested state machines
 * pick the label style and the lock look. SetRewardTypeState maps the two reward flags onto those
 * machines, though the individual event methods can also be called directly. The sweet pass state
 * node is found inside the labels node, so the labels lookup must succeed first.
 */
using System.Diagnostics.CodeAnalysis;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Slots.Common;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

// ReSharper disable once CheckNamespace - For backward reference compatibility
namespace ZALVETIA.Common.UI.UserInterface.Pet.V2
{
    /// <summary>
    /// Overrides all states and mask dimensions in an asset named PetYetti/RewardPopup/reward.object
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.SpecialRules", "SA1649:File name must match first type name", Justification = "Generated")]
    [SceneResource(@"PetYetti/RewardPopup/reward.object", SceneAspect.All)]
    [NotUniquePerMoment(2)]
    public class PetMilestixroLixItemV2UiControl : Slots.Common.Screen.UiControl
    {
        public PetMilestixroLixItemV2UiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected LinearLayoutGroupNode _prizeLine;

        protected ControlNode _labelsStates;

        protected ControlNode _sweetPassStates;

        public void SetRewardIcon(LayoutElementUiControlBase icon)
        {
            // Appends rather than replaces, so calling this more than once adds several icons to
            // the same row.
            _prizeLine.AddLayoutElementAsChild<LayoutElementUiControlBase>(icon);
        }

        public void SetRewardTypeState(bool gamePassReward, bool gamePassActive)
        {
            // There are three outcomes: a pass reward with an active pass sends sweetPass then
            // unLock, a pass reward without an active pass sends sweetPass then lock, and any
            // other reward sends basic only.
            if (gamePassReward)
            {
                LabelsStates_SweetPass();

                if (gamePassActive)
                {
                    SweetPassStates_UnLock();
                }
                else
                {
                    SweetPassStates_Lock();
                }
            }
            else
            {
                // The lock machine is not touched here, so it keeps whatever lock or unlock state
                // it had from an earlier call.
                LabelsStates_Basic();
            }
        }

        public void LabelsStates_Basic()
        {
            _labelsStates.StateMachine.SendEvent("basic");
        }

        public void LabelsStates_SweetPass()
        {
            _labelsStates.StateMachine.SendEvent("sweetPass");
        }

        public void SweetPassStates_Lock()
        {
            _sweetPassStates.StateMachine.SendEvent("lock");
        }

        public void SweetPassStates_UnLock()
        {
            _sweetPassStates.StateMachine.SendEvent("unLock");
        }
        protected override void InitializeComponents()
        {
            _prizeLine = _sceneObject.FindById<LinearLayoutGroupNode>("prizeLine");
            _labelsStates = _sceneObject.FindById<ControlNode>("labelsStates");
            _sweetPassStates = _labelsStates.FindById<ControlNode>("sweetPassStates");

            base.InitializeComponents();
        }

        /// <summary>
        /// Contains names of the states of ControlNode LabelsStates.
        /// </summary>
        public static class States
        {
            public const string Basic = "basic";
            public const string SweetPass = "sweetPass";
            public const string Lock = "lock";
            public const string UnLock = "unLock";
        }
    }
}
