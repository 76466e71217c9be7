/*
 * Worker that decides whether to play the giant emerald animation. It looks at one symbol of the
 * current response's reels and checks it against the green and black icon sets in the respins
 * config.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot287.Config;
using TelmeRia.Slot.Slot.Slot287.ReSpins;

namespace TelmeRia.Slot.Slot.Slot287.Workers;

internal class Slot287GiantAnimationWorker : IWorker
{
    private readonly Slot287GiantStickyIconController _giantIcon;
    private readonly IResponseProvider<SpinResponse> _spinResponse;
    private readonly Slot287RespinsConfig _respinConfig;

    public Slot287GiantAnimationWorker(Slot287GiantStickyIconController giantIcon, IResponseProvider<SpinResponse> spinResponse, Slot287RespinsConfig respinConfig)
    {
        _spinResponse = spinResponse;
        _respinConfig = respinConfig;
        _giantIcon = giantIcon;
    }

    public Task DoWorkAsync(CancellationToken token)
    {
        // Only the reel at index 1, position 0 is inspected.
        int topIconId = _spinResponse.Current.ViewReels[1][0];
        if (_respinConfig.GiantGreenEmeraldIcons.Item1.Contains(topIconId))
        {
            _giantIcon.ShowAnim(isBlack: false);
        }
        // The two checks are independent. An id in neither set plays nothing, and an id in both
        // sets plays the green animation and then the black one.
        if (_respinConfig.GiantBlackEmeraldIcons.Item1.Contains(topIconId))
        {
            _giantIcon.ShowAnim(isBlack: true);
        }
        return Task.CompletedTask;
    }
}
