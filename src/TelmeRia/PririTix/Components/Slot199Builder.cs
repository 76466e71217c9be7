/*
 * Builds the component list for another multi-engine slot game from the base multi-engine setup,
 * all in one fluent chain. The chain drops CommonWildActivatorComponent and reorders several
 * existing win, popup, bonus and touch-area components. It then appends a long run of the game's
 * own components: sounds, jackpot, slot switching, icon animations, background, respin popup and
 * counter, market data and market, info tooltip, wheel of fortune, denomination and reel sound
 * models. The chain runs left to right, so each step sees the list as the earlier steps left it.
 */
using TelmeRia.Shared.Slot.Components.InfoTooltip;
using TelmeRia.Shared.Slot.Components.Sounds;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot199;
using TelmeRia.Slot.Slot.Slot199.Components;
using TelmeRia.Slot.Slot.Slot199.WheelOfFortune;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
      public class Slot199Builder : MultiEngineGameStateMachineIocBuilder<Slot199BuilderModule>
      {
            public Slot199Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
            {
            }

            protected override void AddComponentsInternal()
            {
                  // The base list is built first, and the chain below edits that list.
                  base.AddComponentsInternal();

                  // MegaWinComponent is moved after FreeSpinAnimationComponent and BigWinComponent
                  // after MegaWinComponent, giving FreeSpinAnimation, MegaWin, BigWin. The same
                  // anchoring links StartSlotPopupComponent, StartBonusComponent and
                  // ReelsTouchAreaComponent behind PopupEventSenderComponent, and from there each
                  // new component hangs off the one before it. The market components come in the
                  // order request provider, data provider, market, and StartWheelOnEventComponent
                  // follows Slot199WheelOfFortuneComponent. Removing or reordering any link moves
                  // everything anchored after it.
                  Bootstrapper
                              .RemoveComponent<CommonWildActivatorComponent>()
                              .MoveBefore<FooterComponent, FooterSoundComponent>()
                              .InsertAfter<LandedIconComponent, ScaleComponent>()
                              .InsertAfter<MultiEngineDefaultReelEngineComponent, ReelEngineComponentBase>() 
                              .InsertAfter<CompositeLandingAnimatorComponent, LandedIconComponent>() 
                              .MoveAfter<MegaWinComponent, FreeSpinAnimationComponent>()
                              .MoveAfter<BigWinComponent, MegaWinComponent>()
                              .InsertAfter<StartSlotPopupComponent, PopupEventSenderComponent>()
                              .MoveAfter<StartBonusComponent, StartSlotPopupComponent>()
                              .MoveAfter<ReelsTouchAreaComponent, StartBonusComponent>()
                              .InsertAfter<TotalWinAnimationComponent, ReelsTouchAreaComponent>()
                              .InsertAfter<Slot199SoundComponent, TotalWinAnimationComponent>()
                              .InsertAfter<Slot199JackpotComponent, Slot199SoundComponent>()
                              .InsertAfter<Slot199SlotSwitcherComponent, Slot199JackpotComponent>()
                              .InsertAfter<Slot199CardIconAnimationComponent, Slot199SlotSwitcherComponent>()
                              .InsertAfter<Slot199OverlayIconsAnimationComponent, Slot199CardIconAnimationComponent>()
                              .InsertAfter<Slot199CustomBackgroundComponent, Slot199OverlayIconsAnimationComponent>()
                              .InsertAfter<Slot199ReSpinPopupComponent, Slot199CustomBackgroundComponent>()
                              .InsertAfter<Slot199MarketRequestDataProviderComponent, Slot199ReSpinPopupComponent>()
                              .InsertAfter<Slot199MarketDataProviderComponent, Slot199MarketRequestDataProviderComponent>()
                              .InsertAfter<Slot199MarketComponent, Slot199MarketDataProviderComponent>() 
                              .InsertAfter<InfoTooltipComponent, Slot199MarketComponent>()
                              .InsertAfter<Slot199WheelOfFortuneComponent, InfoTooltipComponent>()
                              .InsertAfter<StartWheelOnEventComponent, Slot199WheelOfFortuneComponent>()
                              .InsertAfter<Slot199DenominationComponent, StartWheelOnEventComponent>()
                              .InsertAfter<Slot199RandomSlotSoundsComponent, Slot199DenominationComponent>() 
                              .InsertAfter<CustomAnticipatorsReelSoundModelComponent, Slot199RandomSlotSoundsComponent>()
                              .InsertAfter<Slot199ReSpinCounterPanelComponent, CustomAnticipatorsReelSoundModelComponent>();
            }
      }
}
