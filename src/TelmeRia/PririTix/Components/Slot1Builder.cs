/*
 * Builds the component list for a slot game on the dynamic game-state-machine setup rather than
 * the multi-engine one. After the base list is built, it adds free-spin sound, paytable,
 * out-of-coins, free-spin end popup and scatter resume components. It removes the wild and
 * anticipator activators, the popup event sender and the common extra-win components, and inserts
 * ExtraWinComponent after ScaleComponent. Finally it swaps the rate-us and free double XP
 * components for their replacements.
 */
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Shared.Popups.MegaWin;
using TelmeRia.Shared.Popups.MegaWin.FreeDoubleXp;
using TelmeRia.Shared.Popups.Paytable;
using TelmeRia.Shared.OutOfcoins;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot1;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Components;

namespace TelmeRia.PririTix.Components
{
      public class Slot1Builder : DynamicGameStateMachineIocBuilder<Slot1BuilderModule>
      {

            public Slot1Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
            {
            }

            protected override void AddComponentsInternal()
            {
                  base.AddComponentsInternal();

                  // ExtraWinComponent is inserted only after RemoveCommonExtraWinComponents has
                  // run, so that bulk removal cannot take it out again.
                  Bootstrapper
                              .AddComponent<AlternativeFreeSpinsBgSoundComponent>()
                              .AddComponent<PaytablePopupComponent>()
                              .AddComponent<OutOfCoinsComponent>()
                              .AddComponent<FreeSpinsEndPopupComponent>()
                        .AddComponent<Slot1ScatterGameStateMachineResumeComponent>()
                              .RemoveComponent<CommonWildActivatorComponent>()
                              .RemoveComponent<AnticipatorsActivatorComponent>()
                              .RemoveComponent<PopupEventSenderComponent>()
                        .RemoveCommonExtraWinComponents()
                              .InsertAfter<ExtraWinComponent, ScaleComponent>()

                              .ReplaceComponent<RateUsComponent, NewRateUsComponent>()
                              .ReplaceComponent<FreeDoubleXpComponent, ShowFreeDoubleXpComponent>();
                  
            }
      }
}
