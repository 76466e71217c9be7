/*
 * Reuses the generic Slot167Builder by closing it over Slot181BuilderModule. The Slot167 component
 * set is therefore built with this game's registrations and then extended by one component.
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
using TelmeRia.Slot.Slot.Slot181;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
  /// <summary>
  /// This adds only this game's random sounds to the Slot167 pipeline. Everything else comes from
  /// the base builder.
  /// </summary>
  public class Slot181Builder : Slot167Builder<Slot181BuilderModule>
  {
    public Slot181Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) { }

    protected override void AddComponentsInternal()
    {
      base.AddComponentsInternal();

      // Appended only after base.AddComponentsInternal returns, so it follows everything
      // Slot167Builder added, including that builder's own game components.
      Bootstrapper
        .AddComponent<Slot181RandomSlotSoundsComponent>();
    }
  }
}
