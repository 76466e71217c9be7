/*
 * Arranges the components of a multi-engine slot game on top of the base multi-engine setup. After
 * the base list is built, two components are removed and FooterComponent is repositioned. One long
 * chain then places the game's scoops, wheel feature, mini-game, popups, free spins, request and
 * response handling, jackpot, reel engine, landing animation, tooltip, background and sound
 * components relative to components already in the list. The order of calls matters throughout,
 * because most insertions use a component placed by an earlier call as their anchor.
 */
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot151.Jackpot;
using TelmeRia.Slot.Slot.Slot197;
using TelmeRia.Slot.Slot.Slot197.Jackpot;
using TelmeRia.Slot.Slot.Slot197.Minigame;
using TelmeRia.Slot.Slot.Slot197.Respins;
using TelmeRia.Slot.Slot.Slot197.Scoops;
using TelmeRia.Slot.Slot.Slot197.WheelFeature;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
      public class Slot197Builder : MultiEngineGameStateMachineIocBuilder<Slot197BuilderModule>
      {
            public Slot197Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
            {
            }

            protected override void AddComponentsInternal()
            {
                  base.AddComponentsInternal();

                  // The removals and the Footer move come first, so the later insertion anchored
                  // to FooterComponent places Slot197ScoopsComponent relative to the Footer's new
                  // position.
                  Bootstrapper
                        .RemoveComponent<CommonWildActivatorComponent>()
                        .RemoveComponent<StartBonusComponent>()
                        .MoveBefore<FooterComponent, FooterSoundComponent>();

                  // Each InsertAfter or MoveAfter names the component to place first and its
                  // anchor second. Most anchors are the component from the call just before, which
                  // builds runs such as FooterComponent, Slot197ScoopsComponent,
                  // Slot197WheelFeatureComponent, or BaseGameLogicComponent followed by the
                  // switcher, mini-game, popups, free spins and so on. Reordering or dropping one
                  // call therefore shifts every component after it in that run.
                  Bootstrapper
                              .InsertAfter<Slot197ScoopsComponent, FooterComponent>()
                              .InsertAfter<Slot197WheelFeatureComponent, Slot197ScoopsComponent>()
                              .InsertAfter<Slot197SlotSwitcherComponent, BaseGameLogicComponent>()
                              .InsertAfter<Slot197MysteryMiniGameComponent, Slot197SlotSwitcherComponent>()
                              .InsertAfter<Slot197CoinsPopupComponent, Slot197MysteryMiniGameComponent>()
                              .InsertAfter<Slot197JackpotPopupComponent, Slot197CoinsPopupComponent>()
                              .InsertAfter<Slot197FreeSpinsComponent, Slot197JackpotPopupComponent>()
                              .InsertAfter<Slot197WheelFeatureHolderFactory, Slot197FreeSpinsComponent>()
                              .InsertAfter<Slot197RequestHelperComponent, Slot197WheelFeatureHolderFactory>()
                              .InsertAfter<Slot197JackpotComponent, Slot197RequestHelperComponent>()
                              .InsertAfter<Slot197UpdateResponseComponent, Slot197JackpotComponent>()
                              .InsertAfter<MultiEngineDefaultReelEngineComponent, ReelEngineComponentBase>() 
                              .InsertAfter<LandedIconComponent, ScaleComponent>()
                              .InsertAfter<CompositeLandingAnimatorComponent, LandedIconComponent>() 
                              .MoveAfter<BigWinComponent, CompositeLandingAnimatorComponent>()
                              .InsertAfter<Slot197EventSender, ExperienceComponent>()
                              .InsertAfter<Slot151TooltipComponent, ReelsTouchAreaComponent>()
                              .InsertAfter<Slot197InfoPanelComponent, Slot151TooltipComponent>()
                              .InsertAfter<Slot197CustomBackgroundComponent, Slot197InfoPanelComponent>()
                              .InsertAfter<TotalWinAnimationComponent, Slot197CustomBackgroundComponent>()
                              .InsertAfter<Slot197LuckyComponent, TotalWinAnimationComponent>() 
                              .InsertAfter<WelcomeSoundComponent, Slot197LuckyComponent>()
                              .InsertAfter<Slot137SoundComponent, WelcomeSoundComponent>();
            }
      }
}
