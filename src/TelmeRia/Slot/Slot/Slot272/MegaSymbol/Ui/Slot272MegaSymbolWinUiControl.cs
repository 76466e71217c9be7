/*
 * Scene control for a 1x1 icon object. It caches a show animation and runs it on request. It sets
 * the displayed icon either by running an icon animation or by sending an icon state event to its
 * icons node.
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
    /// <summary>
    /// Unlike the spin and stop controls, this uses SceneResource with a fixed path that has no
    /// size placeholder.
    /// </summary>
    [SceneResource("game272/slot/icons/icons1x1/icon1x1.object", SceneAspect.Default)]
    [NotUniquePerMoment(25)]
    public class Slot272MegaSymbolWinUiControl : UiControl, ISlot272MegaSymbolWin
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

        AbstractIntervalAction _showAction;
        protected ControlNode _icons;

        public AbstractNode Scene => this;

        public Slot272MegaSymbolWinUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _showAction = _sceneObject.GetAnimation("show");
        }

        public Task SetIconIdAsync(int id, CancellationToken token)
        {
            // The animation name is built from the id, e.g. id 5 runs "icon5", matching States.
            return _sceneObject.StartActionAsync(_icons.GetAnimation("icon" + id), token);
        }

        public Task ShowAsync(CancellationToken token)
        {
            // Relies on _showAction cached in OnInitialize, so initialization must come first.
            return _sceneObject.StartActionAsync(_showAction, token);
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
