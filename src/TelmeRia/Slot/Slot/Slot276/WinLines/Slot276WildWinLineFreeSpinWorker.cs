/*
 * Runs the wild-spin win line action from Slot276WildSpinWinLineActionProvider on the frame pulse
 * as an awaitable task wrapped so the token can cancel the wait. A new action is requested on each
 * call.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using Monosyne.Ext;
using Core.Utils;
using Slots.Common.Helpers;
using TelmeRia.Slot.Actions;

namespace TelmeRia.Slot.Slot.Slot276.WinLines
{
    public class Slot276WildWinLineFreeSpinWorker : IWorker
    {
        private readonly Slot276WildSpinWinLineActionProvider _lineActionProvider;
        private readonly Monosyne.IFramePulse _framePulse;
        public Slot276WildWinLineFreeSpinWorker(Slot276WildSpinWinLineActionProvider lineActionProvider, Monosyne.IFramePulse framePulse)
        {
            _lineActionProvider = lineActionProvider;
            _framePulse = framePulse;
        }
        public Task DoWorkAsync(CancellationToken token)
        {
            return _framePulse.StartActionAsync(_lineActionProvider.GetAction(), token).WithCancellation(token);
        }
    }
}
