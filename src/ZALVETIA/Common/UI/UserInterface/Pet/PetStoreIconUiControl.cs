/*
 * Wraps the pet store button scene. InitializeComponents finds the shop holder and the button
 * inside it. OnInitialize turns button clicks into the StoreButtonClicked event. Callers put
 * either an accessory icon or the default store icon into the holder, and can switch the button
 * between its "up" and "dis" states. PetShopHolder exposes the holder as a ContainerNode.
 */
using System;
using ZALVETIA.Common.UI.UserInterface.Pet.PetAccessoryIcons;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Screen;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.Pet
{
    [SceneResource("PetCommon/WashMeIndicator/PetStore.object")]
    public class PetStoreIconUiControl : UiControl
    {
        public static class States
        {
            public const string Up = "up";
            public const string Dis = "dis";
        }

        protected ControlNode _petShopHolder;
        protected ButtonNode _petShopButton;
        public ContainerNode PetShopHolder => _petShopHolder;

        public PetStoreIconUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        /// <summary>
        /// The base initialization runs before the click handler is attached. _petShopButton must
        /// already be set by InitializeComponents.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            _petShopButton.Clicked += PetShopButtonOnClicked;
        }

        public event Action StoreButtonClicked;

        /// <summary>
        /// Both icon setters add a child to the same holder, and neither removes an existing child
        /// here. Calling both, or calling one twice, leaves several icons in the holder.
        /// </summary>
        public void SetAccessoryIcon(PetAccessoryUiControl petAccessoryUiControl)
        {
            _petShopHolder.AddChild(petAccessoryUiControl);
        }

        public void SetStoreIcon(PetStoreDefaultIconUiControl petStoreIconUiControl)
        {
            _petShopHolder.AddChild(petStoreIconUiControl);
        }

        /// <summary>
        /// Null-conditional invoke, so a click with no subscribers is ignored.
        /// </summary>
        private void PetShopButtonOnClicked()
        {
            StoreButtonClicked?.Invoke();
        }

        public void PetShopButton_Up()
        {
            _petShopButton.StateMachine.SendEvent("up");
        }

        public void PetShopButton_Dis()
        {
            _petShopButton.StateMachine.SendEvent("dis");
        }

        protected override void InitializeComponents()
        {
            _petShopHolder = _sceneObject.FindById<ControlNode>("PetShopHolder");
            _petShopButton = _petShopHolder.FindById<ButtonNode>("PetShopButton");
            base.InitializeComponents();
        }
    }
}
