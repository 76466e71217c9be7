/*
 * Builds Slot188's component list from its base builder's list. The common wild activator goes,
 * and landing components follow the scale component. Dynamic icon, jackpot and bingo components go
 * ahead of the icon enumerator, and the win animation, tooltip, wild reel and sound components are
 * appended at the end.
 */
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Shared.Slot.Components.DrawOrder;
using TelmeRia.Shared.Slot.Components.InfoTooltip;
using TelmeRia.Shared.Slot.Components.PuzzleFeature.Panel;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Components.RandomFeature;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot171.BreakingTiles;
using TelmeRia.Slot.Slot.Slot188;
using TelmeRia.Slot.Slot.Slot188.Bingo;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
  public class Slot188Builder : DynamicGameStateMachineIocBuilder<Slot188BuilderModule>
  {
    public Slot188Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) { }

    protected override void AddComponentsInternal()
    {
      base.AddComponentsInternal();

      Bootstrapper.RemoveComponent<CommonWildActivatorComponent>();

      // Both InsertBefore calls name the icon enumerator, so bingo lands between the dynamic icon
      // component and the enumerator.
      Bootstrapper
        .MoveBefore<FooterComponent, FooterSoundComponent>()
        .InsertAfter<LandedIconComponent, ScaleComponent>()
        .InsertAfter<CompositeLandingAnimatorComponent, LandedIconComponent>()
        .InsertBefore<Slot188DynamicIconComponent, IconEnumeratorComponent>()
        .InsertBefore<Slot188BingoComponent, IconEnumeratorComponent>()
        .AddComponent<TotalWinAnimationComponent>()
        .AddComponent<Slot171TooltipComponent>()
        .AddComponent<Slot188WildReelComponent>()
        .AddComponent<WelcomeSoundComponent>()
        .AddComponent<RandomSlotSoundsComponent>()
        .AddComponent<AlternativeFreeSpinsBgSoundComponent>();

      // This runs after bingo is placed, so that run ends up as Slot188DynamicIcon,
      // Slot188Jackpot, Slot188Bingo, IconEnumerator.
      Bootstrapper.InsertBefore<Slot188JackpotComponent, Slot188BingoComponent>();
    }
  }
}
