/*
 * Wraps the machine purchase button scene resource. It finds its nodes through a nested id chain
 * (mf_benefits, then bg, then the placeholder and buy button) and re-raises the buy button's click
 * as its own Clicked event. Its state methods send fixed event names to the state machines of the
 * benefits panel and the button. OnInitialize subscribes to _buyButton, so it relies on
 * InitializeComponents having found that node first.
 */
using System;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.MachineFeatures
{
    [SceneResource("MachineFeatures/MachineButton/purchaseButton.object")]
    public class MachineFeaturesMachineButton : UiControl
    {
        public event Action Clicked;


        public ContainerNode ImagePlaceholder => _machine_placeholder;

        protected ControlNode _mf_benefits;

        protected ContainerNode _bg;

        protected ContainerNode _machine_placeholder;
        protected ButtonNode _buyButton;

        public MachineFeaturesMachineButton(AbstractNode rootNode) : base(rootNode)
        {
        }


        protected override void OnInitialize()
        {
            base.OnInitialize();
            
            // Clicked is read at click time, so handlers added after initialization still run, and
            // a click with no handlers does nothing.
            _buyButton.Clicked += () => Clicked?.Invoke();
        }

        /// <summary>
        /// Event names sent to node state machines: the first three go to the benefits panel, and
        /// Up goes only to the buy button.
        /// </summary>
        public static class States
        {
            public const string Default = "default";
            public const string Show = "show";
            public const string Static = "static";
            public const string Up = "up";
        }

        #region States
        public void MfBenefits_Default()
        {
            _mf_benefits.StateMachine.SendEvent(States.Default);
        }
        public void MfBenefits_Show()
        {
            _mf_benefits.StateMachine.SendEvent(States.Show);
        }
        public void MfBenefits_Static()
        {
            _mf_benefits.StateMachine.SendEvent(States.Static);
        }
        public void BuyButton_Up()
        {
            _buyButton.StateMachine.SendEvent(States.Up);
        }
        #endregion


        protected override void InitializeComponents()
        {
            _mf_benefits = _sceneObject.FindById<ControlNode>("mf_benefits");
            // Each lookup is scoped to the node found before it, so bg must sit under mf_benefits,
            // and both the placeholder and the button must sit under bg.
            _bg = _mf_benefits.FindById<ContainerNode>("bg");
            _machine_placeholder = _bg.FindById<ContainerNode>("machine_placeholder");
            _buyButton = _bg.FindById<ButtonNode>("buyButton");
            
            base.InitializeComponents();
        }
    }
}
