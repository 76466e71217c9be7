/*
 * Reads the free-spin count for the end-of-free-spins summary from the currentProgress of the
 * current response's first progressive state.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot276.FreeSpins; 

public class Slot276EndFreeSpinsDataProvider
{
    private readonly IResponseProvider<SpinResponse> _responseProvider;

    public Slot276EndFreeSpinsDataProvider(IResponseProvider<SpinResponse> responseProvider)
    {
        _responseProvider = responseProvider;
    }

    /// <summary>
    /// First throws InvalidOperationException when ProgressiveStates is empty.
    /// </summary>
    public int GetFreeSpinsCount() =>
        _responseProvider.Current.ProgressiveStates
        .First().currentProgress;
}
