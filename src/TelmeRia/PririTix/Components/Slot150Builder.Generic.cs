/*
 * Sets up the Slot150 game on the multi-engine state-machine builder, for any module type derived
 * from Slot150BuilderModule. The base builds the component list, and this class then edits it with
 * one removal, one move and chains of anchored insertions. The feature manager step builds one
 * dynamic paytable from the start-game response and hands it to two mini-slot components before
 * the base builds the manager.
 */
using ZALVETIA.Common.UserInterface.Slot;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot118;
using TelmeRia.Slot.Slot.Slot150;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot150;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.Components.InfoTooltip;
using TelmeRia.Shared.PririTix.Components;
using Monosyne;
using Monosyne.Components;
using Monosyne.Scene.V3;

namespace TelmeRia.PririTix.Components
{
    public class Slot150Builder<T> : MultiEngineGameStateMachineIocBuilder<T>
        where T : TelmeRia.Slot.BootstrapperModules.Slot150BuilderModule, new()
    {
        public Slot150Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            // Must run first: ScaleComponent, ReelsTouchAreaComponent and both footer components
            // serve as anchors below but are not added in this method.
            base.AddComponentsInternal();
            // Two runs result, one after ScaleComponent and one after ReelsTouchAreaComponent.
            // Each insertion anchors on the component placed one step earlier, so the written
            // order is the final order, and moving a line shifts everything after it.
            Bootstrapper
                .RemoveComponent<CommonWildActivatorComponent>()
                .MoveBefore<FooterComponent, FooterSoundComponent>()
                .InsertAfter<LandedIconComponent, ScaleComponent>()
                .InsertAfter<CompositeLandingAnimatorComponent, LandedIconComponent>()
                .InsertAfter<Slot150JackpotComponent, CompositeLandingAnimatorComponent>()
                .InsertAfter<Slot150MiniSlotAnimatorComponent, ReelsTouchAreaComponent>()
                .InsertAfter<Slot150FreeSpinsBgSoundComponent, Slot150MiniSlotAnimatorComponent>()
                .InsertAfter<AdditionalFreeSpinsBgComponent, Slot150FreeSpinsBgSoundComponent>()
                .InsertAfter<Slot118ReelSoundModelComponent, AdditionalFreeSpinsBgComponent>()
                .InsertAfter<RandomSlotSoundsComponent, Slot118ReelSoundModelComponent>()
                .InsertAfter<Slot118TotalWinAnimationComponent, RandomSlotSoundsComponent>()
                .InsertAfter<Slot118MiniSlotWinManager, Slot118TotalWinAnimationComponent>()
                .InsertAfter<Slot150MiniSlotsSwitcher, Slot118MiniSlotWinManager>()
                .InsertAfter<Slot118GameZoneManager, Slot150MiniSlotsSwitcher>()
                .InsertAfter<Slot150DeinitSlotVideosComponent, Slot118GameZoneManager>()
                .InsertAfter<InfoTooltipComponent, Slot150DeinitSlotVideosComponent>()
                .InsertAfter<Slot150HideSlotComponent, InfoTooltipComponent>()
                .InsertAfter<WelcomeSoundComponent, Slot150HideSlotComponent>();
        }

        public override GameFeatureManager BuildFeatureManager(StartGameResponse startGame)
        {
            var paytable = new Slot150DynamicPaytableComponent(
                startGame, Slot150Constants.PaytableMulitipliersIndexes);
            // Both consumers receive the same paytable object, so the switcher and the win manager
            // work from identical multiplier data.
            Bootstrapper.Resolve<Slot150MiniSlotsSwitcher>().MiniSlotPaytable = paytable;
            Bootstrapper.Resolve<Slot118MiniSlotWinManager>().DynamicPaytable = paytable;
            return base.BuildFeatureManager(startGame);
        }
    }
}
