/*
 * Icon enumerator component that overrides the general free-spins start hook with an empty body,
 * so the base handling for that event does not run.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot270.SwapIconsFeature;
using TelmeRia.Shared.Slot.MultiEngine;

namespace TelmeRia.Slot.Slot.Slot270
{
    internal class Slot270MultiEngineIconEnumeratorComponent : MultiEngineIconEnumeratorComponent
    {
        protected override void OnStartGeneralFreeSpins(SpinResponse spinResponse)
        {
        }
    }
}
