using System;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

namespace ZALVETIA.Common.UserInterface.Jackpot
{
    /// <summary>
    /// One pool's button on the jackpot top panel with the state changes the panel hands it: its info
    /// tooltip shown or hidden, the pool active or not, and the text that names the pool's last winner.
    /// </summary>
    public class JackpotToolTipItem
    {
        private readonly Action _infoShow;
        private readonly Action _infoHide;
        private readonly Action _active;
        private readonly Action _inactive;

        public JackpotToolTipItem(Action infoShow, Action infoHide, Action active, Action inactive,
            ButtonNode button, AbstractTextRendererNode winnerName)
        {
            _infoShow = infoShow;
            _infoHide = infoHide;
            _active = active;
            _inactive = inactive;
            Button = button;
            WinnerName = winnerName;
        }

        public ButtonNode Button { get; }

        public AbstractTextRendererNode WinnerName { get; }

        public void Show() => _infoShow();

        public void Hide() => _infoHide();

        public void Activate() => _active();

        public void Inactivate() => _inactive();
    }
}
