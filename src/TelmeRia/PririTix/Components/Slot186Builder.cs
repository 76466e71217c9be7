/*
 * Uses the generic Slot171 builder closed over Slot186BuilderModule. It adds no components and no
 * ordering of its own.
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
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
  /// <summary>
  /// The Slot171 pipeline is used unchanged with this game's module.
  /// </summary>
  public class Slot186Builder :Slot171Builder<Slot186BuilderModule>
  {
    /// <summary>
    /// Only forwards the bootstrapper. With no AddComponentsInternal override, the component list
    /// is whatever Slot171Builder&lt;Slot186BuilderModule&gt; builds, and only the module's
    /// registrations differ.
    /// </summary>
    public Slot186Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) { }
  }
}
