/*
 * Keeps a sticky wild on reel 2 during respins and removes it afterwards. The respins state
 * machine is fetched through GetStateMachineInternal, and entering respins recovery triggers
 * CreateStickyWild. Animations run through an ActionLauncher on the scene's frame pulse, which is
 * created in Initialize and disposed in Dispose. RemoveStickyWild writes icon 32 into the stopped
 * entity at reel 2, row 2, clears all sticky entities and stops the wild animation.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.RespinsSlot;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.StickyIcons;
using Monosyne.Actions;
using ReelsEngine.Components;
using Slots.Common.Utils;
using static TelmeRia.Shared.Slot.ReelEngineInfra.ReelEngineExtensions;
using static ReelsEngine.Components.ComponentNames;

namespace TelmeRia.Slot.Slot.Slot135.WildAnimations
{
    internal class Slot135StickyWildComponent : StickyIconComponent
    {
        private const int StickyWildLineIndex = 1;

        private IRespinsStateMachine<SpinResponse> _machine;
        private ActionLauncher _actionLauncher;
        
        protected override IGameStateMachine<SpinResponse> GetStateMachineInternal()
        {
            // _machine is assigned only here, so Subscribe and Unsubscribe need this method to
            // have been called first.
            return _machine = MachineEnvironment.GetGameStateMachine<IRespinsStateMachine<SpinResponse>>();
        }

        public override void Initialize()
        {
            base.Initialize();
            _actionLauncher = new ActionLauncher(MachineEnvironment.GameScene.Game.FramePulse);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            // The same handler is removed in Unsubscribe before the base class unsubscribes,
            // mirroring this order.
            _machine.RespinsRecovery.Entered += CreateStickyWild;
        }

        public override void Unsubscribe()
        {
            _machine.RespinsRecovery.Entered -= CreateStickyWild;
            base.Unsubscribe();
        }

        public void CreateStickyWild()
        {
            // The sticky entity is created only if none exists at reel 2, row 1 with icon 32, so
            // entering recovery again does not add a duplicate.
            if (MachineEnvironment.ReelEngine.GetStickyIconEntity(2, 1, 32) == null)
            {
                MachineEnvironment.ReelEngine.CreateStickyWildIconEntity(2, 1, 32);
            }

            // int.MaxValue is passed as the animation number; the same value is used when the
            // animation is stopped.
            var stickyWild = new FuncIntervalAction(() =>
                MachineEnvironment.WildActivator.Start(2, 1, 15, int.MaxValue), true);

            _actionLauncher.StartActionAsync(stickyWild);
        }

        public void RemoveStickyWild()
        {
            // With no stopped entity at reel 2, row 2 there is nothing to replace, and the sticky
            // entities and animation are left as they are.
            var stickyWild = MachineEnvironment.ReelEngine.GetStopedEntity(2, 2);
            if (stickyWild == null)
            {
                return;
            }

            var drawableIndex = MachineEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(DrawableIndex);
            // Icon 32 is written into the stopped entity before the sticky entities are removed.
            stickyWild.Set(drawableIndex, 32);
            MachineEnvironment.ReelEngine.EntitiesEngine.RemoveAllStickyIconEntities();

            var wild = new FuncIntervalAction(() =>
                MachineEnvironment.WildActivator.Stop(2, 1, 15, int.MaxValue), true);
            _actionLauncher.StartActionAsync(wild);
        }

        public override void Dispose()
        {
            _actionLauncher.Dispose();
            base.Dispose();
        }
    }
}
