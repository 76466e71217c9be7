/*
 * Shows a completed-feature popup that displays a coin amount, offers a holder node for coin
 * animation, and turns collect button clicks into the CollectButtonClicked event.
 * InitializeComponents looks up the scene nodes by id, and OnInitialize depends on the button it
 * finds there. Callers set the text via SetCoinsAmountText and can push the button to "up" through
 * CollectBtn_Up.
 */
using ZALVETIA.Common.UI.UserInterface.Crafting.Interfaces;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;
using Slots.Common.StagesBase;
using System;

namespace ZALVETIA.Common.UI.UserInterface.Crafting
{
    [SceneResource("Crafting/FeatureCompletedPopup/scene.object", SceneAspect.Primary)]
    public class CraftingAlbumCompletePopup : PopupV3Layout<Unit>, ICraftingCollectPopup
    {
        public static class States
        {
            public const string Up = "up";
        }

        protected MaskTextureNode _movieClip53;
        protected ButtonNode _collectBtn;
        protected BitmapTextNode _coinsAmountTxt;
        protected ContainerNode _coinsAnimationHolder;
        public ContainerNode AnimationHolder => _coinsAnimationHolder;
        public event Action CollectButtonClicked;

        public CraftingAlbumCompletePopup(ContainerNode rootNode) : base(rootNode)
        {

        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _collectBtn.Clicked += OnCollectButtonClicked;
        }

        private void OnCollectButtonClicked()
        {
            // With no subscribers, a click does nothing.
            CollectButtonClicked?.Invoke();
        }

        public void SetCoinsAmountText(string coinsAmount)
        {
            _coinsAmountTxt.TextRenderer.Text = coinsAmount;
        }

        public void CollectBtn_Up()
        {
            // Drives the button's own state machine with the "up" event, without raising Clicked.
            _collectBtn.StateMachine.SendEvent(States.Up);
        }

        protected override void InitializeComponents()
        {
            // Each id must match a node in the scene resource named in the attribute.
            _movieClip53 = _sceneObject.FindById<MaskTextureNode>("MovieClip53");
            _collectBtn = _sceneObject.FindById<ButtonNode>("collectBtn");
            _coinsAmountTxt = _sceneObject.FindById<BitmapTextNode>("coinsAmountTxt");
            _coinsAnimationHolder = _sceneObject.FindById<ContainerNode>("coinsAnimationHolder");

            // The base call comes after the lookups, so the fields are bound by then.
            base.InitializeComponents();
        }
    }
}
