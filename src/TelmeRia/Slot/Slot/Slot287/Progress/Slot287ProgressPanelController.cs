using System;
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Utils;
using TelmeRia.Slot.Scene;

namespace TelmeRia.Slot.Slot.Slot287.Progress
{
    /// <summary>
    /// Slot287's progress panel: its texts show the average total bet and the global progress, and
    /// its state machine switches it between base-game, free-spins and respins mode and plays the
    /// progress update (Slot287ProgressPanelComponent and the respin workers drive it).
    /// </summary>
    public class Slot287ProgressPanelController
    {
        private readonly Lazy<ControlNode> _panel;

        public Slot287ProgressPanelController(ISlotSceneProvider slotSceneProvider)
        {
            _panel = new Lazy<ControlNode>(() => slotSceneProvider.SlotScene.FindById<ControlNode>("progress_panel"));
        }

        public void SetAverageBet(double averageBet)
        {
            _panel.Value.FindById<AbstractTextRendererNode>("average_bet_txt").TextRenderer.Text = averageBet.ToShortenedStringEx();
        }

        public void SetProgress(int progress)
        {
            _panel.Value.FindById<AbstractTextRendererNode>("progress_txt").TextRenderer.Text = progress.ToString();
        }

        public Task ShowProgressAsync(int progress, CancellationToken token)
        {
            SetProgress(progress);
            return _panel.Value.PostStateMachineEventAsync("progress_update", token);
        }

        public void SetBaseGameMode()
        {
            _panel.Value.PostStateMachineEvent("base_game");
        }

        public void SetFreeSpinsMode()
        {
            _panel.Value.PostStateMachineEvent("free_spins");
        }

        public void SetReSpinsMode()
        {
            _panel.Value.PostStateMachineEvent("respins");
        }
    }
}
