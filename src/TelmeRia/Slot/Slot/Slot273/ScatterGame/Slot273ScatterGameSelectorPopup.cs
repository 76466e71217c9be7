/*
 * Extends the scatter selector popup with a final animation. It announces the chosen free spin
 * mode, dims the other buttons, reveals a mystery pack's result, waits a configured delay, and
 * then hands over to the base animation. Init must run before ShowFinalAnimation, because the
 * token and config it uses are set only there.
 */
namespace TelmeRia.Slot.Slot.Slot273.ScatterGame
{
    using System;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using TelmeRia.Core.EventArgs.FreeSpins;
    using TelmeRia.Shared.Slot.ScatterGameSelector.Popup;
    using TelmeRia.Shared.Slot.SlotCommon.Slot273.Scatter;
    using TelmeRia.Slot.ScatterGameSelector;
    using Monosyne;
    using Monosyne.Ext;
    using Monosyne.Scene.V3;
    using Slots.Common;

    class Slot273ScatterGameSelectorPopup : ScatterGameSelectorPopup
    {
        readonly IEventAggregator _eventAggregator;

        CancellationToken _cancellationToken;
        Slot273ScatterGameConfig _config;

        public Slot273ScatterGameSelectorPopup(Monosyne.Scene.V3.ContainerNode node, IEventAggregator eventAggregator) : base(node)
        {
            _eventAggregator = eventAggregator;
        }

        public void Init(CancellationToken cancellationToken, Slot273ScatterGameConfig config)
        {
            _cancellationToken = cancellationToken;
            _config = config;
        }

        public override async void ShowFinalAnimation(GameSelected gameSelected)
        {
            // When the stage is already cancelled, the method returns early and skips both the
            // message and the base final animation.
            if (_cancellationToken.IsCancellationRequested)
            {
                return;
            }

            var index = gameSelected.SelectedIndex;
            // The id sent is the one rewritten by the selector component, and the switcher
            // component listens for this message to change engines.
            _eventAggregator.SendMessage(new UpdateMode { FreeSpinModeId = gameSelected.ScatterInfos[index].Id });

            try
            {
                await Task.WhenAll(Buttons
                                  .Where((v, i) => i != SelectedButtonId)
                                  .Select(x => x.PostStateMachineEventAsync("dimmed", _cancellationToken)));

                if (index == _config.MysteryPack)
                {
                    Buttons[index].FindById<BitmapTextNode>(_config.WinTextId).TextRenderer.Text = gameSelected.SelectedInfo.FreeSpinCount.ToString();
                    // The event name is built by appending the selected scatter's id to the
                    // configured mystery prefix, so each id triggers its own reveal state.
                    await Buttons[index].PostStateMachineEventAsync(_config.MysteryId + gameSelected.ScatterInfos[index].Id, _cancellationToken);
                }

                await GameTimer.Wait(_config.ScatterPopupCloseDelay, token: _cancellationToken);
            }
            catch (OperationCanceledException) { }

            // Cancellation during the dimming, reveal or delay is swallowed above, so this base
            // call still runs.
            base.ShowFinalAnimation(gameSelected);
        }
    }
}
