/*
 * Configures Slot118 on the multi-engine builder, generic over its module so a subclass can swap
 * the module and keep the same layout. AddComponentsInternal registers landing, mini-slot and
 * game-zone components in an anchored chain, then moves four spin animation components behind the
 * zone manager. BuildFeatureManager resolves two of those components, so they must already be
 * registered. It gives both the same dynamic paytable before the base class builds the feature
 * manager.
 */
using ZALVETIA.Common;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.InnerTickableJackpot;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.Footer;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Slot.Slot118;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot118;
using Monosyne.Scene;

namespace TelmeRia.PririTix.Components
{
    public class Slot118Builder<T> : MultiEngineGameStateMachineIocBuilder<T> where T : MultiEngineComponentsBuilderModule, new()
    {
        public Slot118Builder(SlotBootstrapper bootstraper) : base(bootstraper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            Bootstrapper
                .RemoveComponent<CommonWildActivatorComponent>();

            Bootstrapper.MoveBefore<FooterComponent, FooterSoundComponent>();

            // Slot118MiniSlotAnimator is added without an anchor and then serves as the anchor for
            // the next insert.
            Bootstrapper
                .InsertAfter<LandedIconComponent, ScaleComponent>()
                .InsertAfter<CompositeLandingAnimatorComponent, LandedIconComponent>()
                .InsertAfter<StartSlotPopupComponent, PopupEventSenderComponent>()
                .AddComponent<Slot118MiniSlotAnimator>()
                .InsertAfter<AlternativeFreeSpinsBgSoundComponent, Slot118MiniSlotAnimator>()
                .InsertAfter<Slot118ReelSoundModelComponent, AlternativeFreeSpinsBgSoundComponent>()
                .InsertAfter<RandomSlotSoundsComponent, Slot118ReelSoundModelComponent>()
                .InsertAfter<TotalWinAnimationComponent, RandomSlotSoundsComponent>()
                .InsertAfter<IJackpotComponent, TotalWinAnimationComponent>()
                .InsertAfter<Slot118MiniSlotWinManager, IJackpotComponent>()
                .InsertAfter<Slot118MiniSlotsSwitcher, Slot118MiniSlotWinManager>()
                .InsertAfter<Slot118GameZoneManager, Slot118MiniSlotsSwitcher>();
            // Each MoveAfter anchors on the type moved just before it, so the animations end up
            // after Slot118GameZoneManager in the order regular spin, bonus, scatter, free spin.
            Bootstrapper
                .MoveAfter<RegularSpinAnimationComponent, Slot118GameZoneManager>()
                .MoveAfter<BonusAnimationComponent, RegularSpinAnimationComponent>()
                .MoveAfter<ScatterAnimationComponent, BonusAnimationComponent>()
                .MoveAfter<FreeSpinAnimationComponent, ScatterAnimationComponent>();
        }

        public override GameFeatureManager BuildFeatureManager(Core.ReelNetAPI.StartGameResponse startGame)
        {
            // One instance is built from the start-game response and assigned to both the switcher
            // and the win manager, so both read the same paytable object.
            Slot118DynamicPaytableComponent featurePaytable = new Slot118DynamicPaytableComponent(startGame, Slot118Constants.PaytableMultipliersIndexes);
            Bootstrapper.Resolve<Slot118MiniSlotsSwitcher>().MiniSlotPaytable = featurePaytable;
            Bootstrapper.Resolve<Slot118MiniSlotWinManager>().DynamicPaytable = featurePaytable;

            return base.BuildFeatureManager(startGame);
        }
    }

    /// <summary>
    /// Binds the generic builder to Slot118BuilderModule.
    /// </summary>
    public class Slot118Builder : Slot118Builder<Slot118BuilderModule>
    {
        public Slot118Builder(SlotBootstrapper bootstraper) : base(bootstraper)
        {
        }
    }
}
