/*
 * Binds the completed-feature popup's scene nodes to fields and shows the reward as a
 * comma-separated number. On collect it plays the coins animation through the coins container's
 * state machine and then closes with a Collect result.
 */
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.UI;
using ZALVETIA.Common.UI.Components;
using System;
using Monosyne.Input;
using System.Threading.Tasks;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.AlbumCompletePopup
{
    [DynamicSceneResource("{Odysseus}/CompletedFeaturePopup/completePopup.object")]
    public class AlbumFeatureCompletePopup : AlbumCompletePopupBase
    {
        protected ControlNode _popupStates;
        protected BitmapTextNode _reward;
        protected RenderStatesNode _collect_bttn;
        protected ControlNode _coinsAnimContainer;
        protected ButtonNode _collectbtn;
        public AlbumFeatureCompletePopup(ContainerNode node)
          : base(node)
        {
        }

        /// <summary>
        /// The fields must already be bound by InitializeComponents.
        /// </summary>
        public override void SetReward(double reward) => this._reward.TextRenderer.Text = reward.ToCommaSeparatedString<double>();

        protected override Task ShowCoinsAnimationAsync()
        {
            // A default token, so this animation cannot be cancelled from outside.
            return this._coinsAnimContainer.PostStateMachineEventAsync("showCoinsAnim", new System.Threading.CancellationToken());
        }

        /// <summary>
        /// Any exception from the animation is swallowed, and the finally block closes the popup
        /// with Collect in every case.
        /// </summary>
        protected override async void CollectButtonOnClicked()
        {
            try
            {
                await ShowCoinsAnimationAsync();
            }
            catch (Exception)
            {
            }
            finally
            {
                Close(new AlbumCompletePopupCloseResult()
                {
                    CompleteActionType = AlbumCompleteAction.Collect
                });
            }
        }

        /// <summary>
        /// Event names for the nested state machines; the helper methods below send the same
        /// strings.
        /// </summary>
        public static class States
        {
            public const string HidePopup = "hidePopup";
            public const string ShowPopup = "showPopup";
            public const string Up = "up";
            public const string HideCoinsAnim = "hideCoinsAnim";
            public const string ShowCoinsAnim = "showCoinsAnim";
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            this._collectbtn.Clicked += new System.Action(this.CollectButtonOnClicked);
        }
        public void PopupStates_HidePopup() => this._popupStates.StateMachine.SendEvent("hidePopup");

        public void PopupStates_ShowPopup() => this._popupStates.StateMachine.SendEvent("showPopup");

        public void Collectbtn_Up() => this._collectbtn.StateMachine.SendEvent("up");

        public void CoinsAnimContainer_HideCoinsAnim() => this._coinsAnimContainer.StateMachine.SendEvent("hideCoinsAnim");

        public void CoinsAnimContainer_ShowCoinsAnim() => this._coinsAnimContainer.StateMachine.SendEvent("showCoinsAnim");

        /// <summary>
        /// Lookups are nested, so popupStates must be found first and collect_bttn before
        /// collectbtn; the base call comes after all fields are set.
        /// </summary>
        protected override void InitializeComponents()
        {
            this._popupStates = this._sceneObject.FindById<ControlNode>("popupStates");
            this._reward = this._popupStates.FindById<BitmapTextNode>("reward");
            this._collect_bttn = this._popupStates.FindById<RenderStatesNode>("collect_bttn");
            this._coinsAnimContainer = this._popupStates.FindById<ControlNode>("coinsAnimContainer");
            this._collectbtn = this._collect_bttn.FindById<ButtonNode>("collectbtn");
            base.InitializeComponents();
        }
    }
}
