/*
 * Worker that finishes a free-spins round. When the IsFreeSpinsNow condition holds, it awaits the
 * free-spins end popup and then passes the response's free-spin feature win to the coins
 * controller's balance.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Controllers;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot276.Characters;

namespace TelmeRia.Slot.Slot.Slot276.FreeSpins;

internal class Slot276EndFreeSpinsWorker : IWorker
{
    private readonly Slot276SlotCoinsController _coinsController;
    private readonly IResponseProvider<SpinResponse> _responseProvider;
    private readonly IFreeSpinsEndController _fsController;
    private readonly ICondition _isFreeSpins;

    public Slot276EndFreeSpinsWorker(Slot276SlotCoinsController coinsController, 
        IResponseProvider<SpinResponse> responseProvider, IFreeSpinsEndController fsController,
        IConditionProvider conditionProvider)
    {
        _coinsController = coinsController;
        _responseProvider = responseProvider;
        _fsController = fsController;
        _isFreeSpins = conditionProvider.GetCondition<ICondition>("IsFreeSpinsNow");
    }

    public async Task DoWorkAsync(CancellationToken token)
    {
        // The inverted condition makes this an early exit outside free spins, so neither the popup
        // nor the balance update runs.
        if (_isFreeSpins.GetInverted().IsSatisfied())
            return;

        await _fsController.ShowPopupAsync(token);
        // Runs only after the popup task has completed, so the balance is updated once the player
        // has seen the end popup.
        _coinsController.UpdateBalance(_responseProvider.Current.GetFreeSpinFeaturesWin().FeatureWin);
    }
}
