/*
 * Scene control for a stopped mega symbol. It caches its stop and win animations on initialize and
 * runs each one as an awaitable action with a cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Actions.Interval;
using Monosyne.Core;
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
    [DynamicSceneResource("game272/slot/icons/icons{3x3}/icon{7}_{3x3}Win.object", SceneAspect.Default)]
    [NotUniquePerMoment(5)]
    public class Slot272MegaSymbolStopUiControl : UiControl, ISlot272MegaSymbolStop
    {
        AbstractIntervalAction _stopAction;
        AbstractIntervalAction _winAction;

        public AbstractNode Scene => this;

        public Slot272MegaSymbolStopUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _stopAction = _sceneObject.GetAnimation("stop");
            _winAction = _sceneObject.GetAnimation("win");
        }

        public Task StopAsync(CancellationToken token)
        {
            // Relies on _stopAction cached in OnInitialize, so initialization must come first.
            return _sceneObject.StartActionAsync(_stopAction, token);
        }

        public Task WinAsync(CancellationToken token)
        {
            return _sceneObject.StartActionAsync(_winAction, token);
        }

        /// <summary>
        /// Adds nothing to the base; unlike the spin and win controls, it looks up no icons node.
        /// </summary>
        protected override void InitializeComponents()
        {
            base.InitializeComponents();
        }
    }
}
