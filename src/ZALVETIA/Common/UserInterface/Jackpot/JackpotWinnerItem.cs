using System.Diagnostics;
using System.Threading.Tasks;
using Monosyne.Ext;

namespace ZALVETIA.Common.UserInterface.Jackpot
{
    /// <summary>
    /// Shows a pool's last winner on its top panel button: the winner's name is written and the button
    /// goes to its winners state ("init_winners"); showing plays "show_winners" to its end, after which
    /// the item waits for the next winner. Duration is how many milliseconds the last showing took.
    /// </summary>
    public class JackpotWinnerItem : IJackpotWinnerItem
    {
        private readonly JackpotToolTipItem _toolTip;

        public JackpotWinnerItem(JackpotToolTipItem toolTip)
        {
            _toolTip = toolTip;
        }

        public int Duration { get; private set; }

        public bool ReadyToShow { get; private set; }

        public void InitWinnerData(string firstName, string lastName, string winnerId)
        {
            _toolTip.WinnerName.TextRenderer.Text = $"{firstName} {lastName}".Trim();
            _toolTip.Button.StateMachine.SendEvent("init_winners");
            ReadyToShow = true;
        }

        public async Task ShowWinnerAsync()
        {
            var shown = Stopwatch.StartNew();
            await _toolTip.Button.PostStateMachineEventAsync("show_winners");
            Duration = (int)shown.ElapsedMilliseconds;
            ReadyToShow = false;
        }
    }
}
