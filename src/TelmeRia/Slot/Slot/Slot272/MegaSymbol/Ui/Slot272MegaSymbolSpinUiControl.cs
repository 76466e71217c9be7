/*
 * Scene control for one spinning mega symbol. It caches the spin animation and runs it at a speed
 * that can be set. It picks the shown icon either by running an icon animation or by sending an
 * icon state on its icons node.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Actions.Interval;
using Monosyne.Data;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Screen;
using Slots.Common.Scene.Resources;

namespace TelmeRia.Slot.Slot.Slot272.MegaSymbol.Ui
{
    [DynamicSceneResource("game272/slot/icons/icons{3x3}/icon{3x3}.object", SceneAspect.Default)]
    [NotUniquePerMoment(25)]
    public class Slot272MegaSymbolSpinUiControl : UiControl, ISlot272MegaSymbolSpin
    {
        public static class States
        {
            public const string Icon2 = "icon2";
            public const string Icon3 = "icon3";
            public const string Icon4 = "icon4";
            public const string Icon5 = "icon5";
            public const string Icon6 = "icon6";
            public const string Icon7 = "icon7";
        }

        AbstractIntervalAction _spinAction;
        protected ControlNode _icons;

        public AbstractNode Scene => this;

        public Slot272MegaSymbolSpinUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _spinAction = _sceneObject.GetAnimation("spin");
        }

        public void SetTimeScale(float scale)
        {
            // Changes the cached spin action, so OnInitialize must have run; the scale stays for
            // later SpinAsync calls on this reused instance until it is set again.
            _spinAction.TimeScale = scale;
        }

        public Task SetIconIdAsync(int id, CancellationToken token)
        {
            // The animation name is built from the id, e.g. id 4 runs "icon4", the same names as
            // in States.
            return _sceneObject.StartActionAsync(_icons.GetAnimation("icon" + id), token);
        }

        public Task SpinAsync(CancellationToken token)
        {
            return _sceneObject.StartActionAsync(_spinAction, token);
        }

        /// <summary>
        /// Each of these sends the matching States event to the icons state machine instead of
        /// running an animation.
        /// </summary>
        public void Icons_Icon2()
        {
            _icons.StateMachine.SendEvent(States.Icon2);
        }

        public void Icons_Icon3()
        {
            _icons.StateMachine.SendEvent(States.Icon3);
        }

        public void Icons_Icon4()
        {
            _icons.StateMachine.SendEvent(States.Icon4);
        }

        public void Icons_Icon5()
        {
            _icons.StateMachine.SendEvent(States.Icon5);
        }

        public void Icons_Icon6()
        {
            _icons.StateMachine.SendEvent(States.Icon6);
        }

        public void Icons_Icon7()
        {
            _icons.StateMachine.SendEvent(States.Icon7);
        }

        protected override void InitializeComponents()
        {
            // Set before the base call, so _icons is already assigned while
            // base.InitializeComponents runs.
            _icons = _sceneObject.FindById<ControlNode>("icons");
            base.InitializeComponents();
        }
    }
}
