/*
 * Summary popup for a wash: it shows a coin amount, hosts a background image supplied by the
 * caller, offers a collect button and exposes an empty holder for a coin animation. The collect
 * button's click is re-raised as CollectClicked, so the owner closes or rewards through that
 * event. Nodes are resolved in InitializeComponents and the click forwarding is attached in
 * OnInitialize, so the setters and events depend on both having run.
 */
using System;

using Slots.Common.Models;
using Slots.Common.Scene.Resources;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

using ZALVETIA.Common.UI.UserInterface.Popups;

namespace ZALVETIA.Common.UI.UserInterface.PetCommon.WashMe
{
    [SceneResource("PetCommon/WashMeSummaryPopup/scene.object")]
    public class PetWashMeSummaryPopup : PopupV3Layout<Unit>
    {
        public static class States
        {
            public const string Up = "up";
        }
        
        protected ControlNode _backgroundHolder;
        protected ButtonNode _collectBtn;
        protected BitmapTextNode _coinsValue;
        protected ControlNode _coinsAnimationHolder;

        /// <summary>
        /// Exposed so a caller can place a separate coin animation control inside the popup's
        /// layout.
        /// </summary>
        public ControlNode CoinsAnimationHolder => _coinsAnimationHolder;

        public event Action CollectClicked;
        
        public PetWashMeSummaryPopup(ContainerNode node) : base(node) { }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // CollectClicked is read when the click happens, so a click with no subscribers is
            // ignored.
            _collectBtn.Clicked += () => { CollectClicked?.Invoke(); };
        }

        /// <summary>
        /// The image node becomes a child of the holder; each call adds another child without
        /// removing earlier ones.
        /// </summary>
        public void SetBackground(WebImageNode background)
        {
            _backgroundHolder.AddChild(background);
        }
        
        public void SetCoinsAmount(double coinsAmount)
        {
            // Sets the label once with no animation, for example 12500 formatted with comma
            // separators.
            _coinsValue.TextRenderer.Text = coinsAmount.ToCommaSeparatedString();
        }
        
        public void CollectBtn_Up()
        {
            _collectBtn.StateMachine.SendEvent(States.Up);
        }
        
        protected override void InitializeComponents()
        {
            _backgroundHolder       = _sceneObject.FindById<ControlNode>("backgroundHolder");
            _collectBtn             = _sceneObject.FindById<ButtonNode>("collectBtn");
            _coinsValue             = _sceneObject.FindById<BitmapTextNode>("coinsValue");
            _coinsAnimationHolder   = _sceneObject.FindById<ControlNode>("coinsAnimationHolder");

            base.InitializeComponents();
        }
    }
}
