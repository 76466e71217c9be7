/*
 * Specialises the shared cash-icons component with the configured cash icon ids and only the
 * regular engine index, and refreshes icons by passing the bet manager's feature value to the
 * controller.
 */
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Slot.Slot.Slot137;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot253.Respin;

internal class Slot253CashIconsComponent : Slot137IconsCashComponent
{
    public Slot253CashIconsComponent(ICashIconsController cashIconsController, Slot253Config config) : base(
        cashIconsController, config.CashIconIds.ToArray(), new[] { config.RegularEngineIndex })
    {
    }

    protected override void UpdateIcons()
    {
        CashIconsController.UpdateBet(BetManager.FeatureValue);
    }
}
