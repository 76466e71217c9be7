/*
 * Sets up the component set of one slot machine's game state machine on top of a shared builder.
 * The base class first builds the default component list through the bootstrapper. The override
 * then edits that list in one fluent chain: it drops some defaults, swaps others for
 * machine-specific types, inserts or appends new ones, and finally reorders one pair.
 */
using TelmeRia.Shared.Popups.MegaWin;
using TelmeRia.Shared.Popups.MegaWin.FreeDoubleXp;
using TelmeRia.Shared.Popups.Paytable;
using TelmeRia.Shared.Popups.StartSlot;
using TelmeRia.Shared.Slot.Components.DrawOrder;
using TelmeRia.Shared.Slot.Components.Sounds;
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Components;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Slot.Slot101;
using TelmeRia.Slot.Slot.Slot101.Jackpot;
using TelmeRia.Slot.Slot.Slot101.MysteryWilds;
using TelmeRia.Slot.Slot.Slot101.Wilds;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Footer;
using TelmeRia.Shared.OutOfcoins;
using ExtraWinsComponents = TelmeRia.Slot.ExtraWinsComponents;

namespace TelmeRia.PririTix.Components
{
    /// <summary>
    /// Only the component list is customised here; the rest of the state machine setup comes from
    /// the base class.
    /// </summary>
    public class Slot101Builder : CommonGameStateMachineBuilderNew<Slot101BuilderModule>
    {

        /// <summary>
        /// The bootstrapper goes straight to the base constructor, and no state of its own is kept.
        /// </summary>
        public Slot101Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {

        }

        /// <summary>
        /// Removes the default wild, popup and action plan parts, then adds the crab and whale
        /// wilds, jackpot, popups and its own action plan builder.
        /// </summary>
        protected override void AddComponentsInternal()
        {
            // Runs first so the default components exist before the chain below removes them,
            // replaces them or places new ones relative to them.
            base.AddComponentsInternal();

            // The chain applies its steps in written order. The plain action plan builder is
            // removed at the top, and the generic one bound to Slot101ActionPlanBuilder is added
            // near the end to take its place. MoveBefore comes last, after every addition, so it
            // works on the final list.
            Bootstrapper
                .RemoveComponent<CommonWildActivatorComponent>()
                .RemoveComponent<BaseActionPlanBuilderComponent>()
                .RemoveComponent<PopupEventSenderComponent>()

                .InsertAfter<Slot101WildActivatorComponent, ScaleComponent>()
                .InsertAfter<Slot101AnticipationActivatorComponent,AnticipatorsActivatorComponent>()
                .ReplaceComponent<ExtraWinsComponents.BigWinComponent,ExtraWinComponent>()
                .RemoveComponent<ExtraWinsComponents.MegaWinComponent>()
                .ReplaceComponent<RateUsComponent, NewRateUsComponent>()
                .ReplaceComponent<FreeDoubleXpComponent, ShowFreeDoubleXpComponent>()

                .AddComponent<AlternativeFreeSpinsBgSoundComponent>()
                .AddComponent<CustomAnticipatorsReelSoundModelComponent>()
                .AddComponent<UpperOrderedIconsDrawOrderComponent>()
                .AddComponent<Slot101FreeSpinsBgComponent>()
                .AddComponent<Slot101CrabWildsComponent>()
                .AddComponent<Slot101WhaleWildsComponent>()
                .AddComponent<Slot101JackpotIconComponent>()
                .AddComponent<Slot101JackpotPanelComponent>()
                .AddComponent<RandomSlotSoundsComponent>()
                .AddComponent<Slot101StackedWildActivatorComponent>()
                .AddComponent<TotalWinAnimationComponent>()
                .AddComponent<ShowStartSlotPopupComponent>()
                .AddComponent<FreeSpinStartPopupComponent>()
                .AddComponent<FreeSpinsEndPopupComponent>()
                .AddComponent<PaytablePopupComponent>()
                .AddComponent<OutOfCoinsComponent>()
                .AddComponent<BaseActionPlanBuilderComponent<Slot101ActionPlanBuilder>>()
                .MoveBefore<FooterComponent, FooterSoundComponent>()
                ;

        }

    }
}
