/*
 * Drives the dragon swap button scene object, which has a container, a button, a pet icon state
 * machine and a name text inside the button, and a separate tooltip. The container is switched on
 * at initialization, and a click on the button is forwarded as OnClicked. SetDragonState posts a
 * caller-chosen state to the pet icon and then shows the tooltip, and SetDragonName replaces the
 * label text.
 */
using System;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Fsm;
using Monosyne.Ext;

namespace ZALVETIA.Common.UI.UserInterface.Pet
{
    [SceneResource("Pet/MainPage/swapDragon.object")]
    public class PetDragonValleySwapButtonUiControl : UiControl
    {
        public event Action OnClicked;

        protected ControlNode _swapDragonBtnContainer;
        protected ControlNode _swapDragonBtnTooltip;
        protected ButtonNode _swapDragonBtn;
        protected ControlNode _pet;
        protected BitmapTextNode _dragonName;

        public static class States
        {
            public const string Off = "off";
            public const string On = "on";
            public const string Up = "up";
            public const string Dis = "dis";
            public const string DragonGirl = "dragonGirl";
            public const string PetDragon = "petDragon";
            public const string Appear = "appear";
            public const string Disappear = "disappear";
        }

        public PetDragonValleySwapButtonUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Wired after base.OnInitialize; the container is then sent its on event right away,
            // so no caller has to turn it on.
            _swapDragonBtn.Clicked += () => OnClicked?.Invoke();
            SwapDragonBtnContainer_On();
        }

        public void SetDragonState(string state)
        {
            // state is passed through as given, so it needs to name an event the pet machine
            // knows, such as States.DragonGirl or States.PetDragon; the tooltip appear event
            // follows on every call, even when the state is the same as before.
            _pet.PostStateMachineEvent(state);
            SwapDragonBtnTooltip_Appear();
        }

        public void SetDragonName(string name)
        {
            _dragonName.TextRenderer.Text = name;
        }

        #region state machines

        public void SwapDragonBtnContainer_Off()
        {
            _swapDragonBtnContainer.StateMachine.SendEvent("off");
        }

        public void SwapDragonBtnContainer_On()
        {
            _swapDragonBtnContainer.StateMachine.SendEvent("on");
        }

        public void SwapDragonBtn_Up()
        {
            _swapDragonBtn.StateMachine.SendEvent("up");
        }

        public void SwapDragonBtn_Dis()
        {
            _swapDragonBtn.StateMachine.SendEvent("dis");
        }

        public void Pet_DragonGirl()
        {
            _pet.StateMachine.SendEvent("dragonGirl");
        }

        public void Pet_PetDragon()
        {
            _pet.StateMachine.SendEvent("petDragon");
        }

        public void SwapDragonBtnTooltip_Off()
        {
            _swapDragonBtnTooltip.StateMachine.SendEvent("off");
        }

        public void SwapDragonBtnTooltip_Appear()
        {
            _swapDragonBtnTooltip.StateMachine.SendEvent("appear");
        }

        public void SwapDragonBtnTooltip_Disappear()
        {
            _swapDragonBtnTooltip.StateMachine.SendEvent("disappear");
        }
        #endregion
        
        protected override void InitializeComponents()
        {
            // The button is found inside its container, and the pet icon and name text are found
            // inside the button, so these lookups must keep this order before
            // base.InitializeComponents runs.
            _swapDragonBtnContainer = _sceneObject.FindById<ControlNode>("swapDragonBtnContainer");
            _swapDragonBtnTooltip = _sceneObject.FindById<ControlNode>("swapDragonBtnTooltip");
            _swapDragonBtn = _swapDragonBtnContainer.FindById<ButtonNode>("swapDragonBtn");
            _pet = _swapDragonBtn.FindById<ControlNode>("pet");
            _dragonName = _swapDragonBtn.FindById<BitmapTextNode>("dragonName");

            base.InitializeComponents();
        }
    }
}
