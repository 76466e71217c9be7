/*
 * Adapts the Slot137 cash-icon component for Slot262: bet updates pass the total feature bet to
 * the cash controller, and an icon's price is looked up in the icons-info feature of the
 * start-game response instead of being computed.
 */
using System.Linq;
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Slot.Slot.Slot137;
using Slots.Common.API.Model.Machine.Features;

namespace TelmeRia.Slot.Slot.Slot262.Cash;

internal class Slot262IconsCashComponent : Slot137IconsCashComponent
{
    private readonly IStartGameResponseProvider _startGameResponseProvider;

    public Slot262IconsCashComponent(ICashIconsController iconsValueProvider, IStartGameResponseProvider startGameResponseProvider, 
        int[] moonStickyIconsIds, params int[] staticEngineIndexes) 
        : base(iconsValueProvider, moonStickyIconsIds, staticEngineIndexes)
    {
        _startGameResponseProvider = startGameResponseProvider;
    }

    protected override void UpdateIcons()
    {
        // Only the bet is passed on; the base class's UpdateIcons is not called from here.
        CashIconsController.UpdateBet(BetManager.TotalFeatureValue);
    }

    protected override double GetIconPrice(int iconId)
    {
        var iconsInfo = _startGameResponseProvider.Response.SpinResponse.GetIconsInfoFeature()
            .FirstOrDefault(x => x.Id == iconId);

        // Returns the first pay of the entry with this id, or 0 when no entry matches.
        return iconsInfo?.Pays.FirstOrDefault() ?? 0;
    }
}
