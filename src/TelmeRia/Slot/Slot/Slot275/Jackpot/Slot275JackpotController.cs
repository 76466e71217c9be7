/*
 * Plays the jackpot win sequence strictly in order. The footer gets the rare win and enters
 * busy-stop, and the icons start animating. The win popup is then shown and hidden, and a slot
 * action runs on the frame pulse. Finally the panel resets the won jackpot and the icons stop.
 */
namespace TelmeRia.Slot.Slot.Slot275.Jackpot;

using System.Threading;
using System.Threading.Tasks;
using Footer;
using Monosyne;
using Actions;
using Monosyne.Ext;

internal class Slot275JackpotController : ISlot275JackpotController
{
    private readonly IFramePulse _pulse;
    private readonly ISpinStopFooter _footer;
    private readonly ISlotActionProvider _animator;
    private readonly ISlot275JackpotPanelController _panel;
    private readonly ISlot275JackpotPopupController _popup;
    private readonly ISlot275JackpotIconsController _icons;
    private readonly ISlot275JackpotDataProvider _dataProvider;

    public Slot275JackpotController(
        ISlot275JackpotPopupController popup,
        ISlot275JackpotIconsController icons,
        ISlot275JackpotPanelController panel,
        ISpinStopFooter footer,
        ISlotActionProvider animator,
        ISlot275JackpotDataProvider dataProvider,
        IFramePulse pulse)
    {
        _pulse = pulse;
        _popup = popup;
        _icons = icons;
        _panel = panel;
        _footer = footer;
        _animator = animator;
        _dataProvider = dataProvider;
    }

    public async Task ShowJackpotAsync(CancellationToken token)
    {
        _footer.SetWin(0, _dataProvider.GetRareWin());
        _footer.ToBusyStop();
        _icons.StartAnimations();
        
        // The data is read once, before the popup, so the same JackpotId that was shown is the one
        // reset after the action finishes.
        var data = _dataProvider.GetWinJackpotData();
        
        await _popup.ShowJackpotPopupAsync(data, token);
        await _popup.HideJackpotPopupAsync(token);
        await _pulse.StartActionAsync(_animator.GetAction(), token);
        
        _panel.Reset(data.JackpotId);
        _icons.StopAnimations();
    }
}
