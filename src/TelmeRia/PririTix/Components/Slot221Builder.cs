/*
 * Configures this slot over the dynamic state machine builder rather than the multi-engine
 * builder. The generic Slot221Builder<TModule> carries all the setup for any
 * DynamicGameStateMachineBuilderModule with a parameterless constructor, and the non-generic class
 * closes it over Slot221BuilderModule. AddComponentsInternal removes the common wild and extra-win
 * components and puts two extra-win components back next to ScaleComponent. It then appends this
 * slot's components and finally moves two existing components.
 */
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Popups.MegaWin;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.Slot.Slot221;
using TelmeRia.Slot.Slot.Slot221.Bonus;
using TelmeRia.Slot.Slot.Slot221.FeatureBet;
using TelmeRia.Slot.Slot.Slot221.Jackpot;
using TelmeRia.Slot.Slot.Slot221.ScatterPay;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    public class Slot221Builder : Slot221Builder<Slot221BuilderModule>
    {

        public Slot221Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }
    }

    public class Slot221Builder<TModule> : DynamicGameStateMachineIocBuilder<TModule> where TModule : DynamicGameStateMachineBuilderModule, new()
    {
        public Slot221Builder(SlotBootstrapper componentCollection) : base(componentCollection)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();
            Bootstrapper
                .RemoveComponent<CommonWildActivatorComponent>()
                .RemoveCommonExtraWinComponents();
            // Both extra-win components use ScaleComponent as their anchor. These inserts come
            // after the removal above, so they are placed only once that removal has finished.
            Bootstrapper
                .InsertAfter<ExtraWinComponent, ScaleComponent>()
                .InsertAfter<ExtraWinAfterBonusComponent, ScaleComponent>();
            Bootstrapper
                .AddComponent<Slot221NudgingComponent>()
                .AddComponent<Slot221CashIconComponent>()
                .AddComponent<Slot221JackpotDataProvider>()
                .AddComponent<Slot221JackpotComponent>()
                .AddComponent<Slot221InGameProcessorFactory>()
                .AddComponent<CustomBackgroundComponent>()
                .AddComponent<StartSlotPopupComponent>()
                .AddComponent<LandedIconComponent>()
                .AddComponent<CompositeLandingAnimatorComponent>()
                .AddComponent<Slot221FeatureBetComponent>()
                .AddComponent<Slot221JackpotTooltipComponent>()
                .AddComponent<TotalWinAnimationComponentNew>()
                .AddComponent<RandomSlotSoundsComponent>()
                .AddComponent<AlternativeFreeSpinsBgSoundComponent>();
            // This step must follow the additions above, because StartBonusComponent is moved next
            // to Slot221JackpotComponent, which is only added in the previous chain.
            Bootstrapper
                .MoveBefore<FreeSpinAnimationComponent, ScatterAnimationComponent>()
                .MoveAfter<StartBonusComponent, Slot221JackpotComponent>();
        }
    }
}
