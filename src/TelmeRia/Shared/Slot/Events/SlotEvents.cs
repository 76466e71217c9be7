using System.Threading.Tasks;
using Monosyne.Components;
using Monosyne.Ext;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Shared.Slot.Events
{
    /// <summary>
    /// Messages a slot sends through its event aggregator: wins, popups, bonus and scatter rounds.
    /// </summary>
    public static class SlotEvents
    {
        /// <summary>
        /// A win to show; Count is the win in coins, FreeSpinsAmount the free-spin total that goes with it.
        /// </summary>
        public class Win
        {
            public long Count { get; }
            public double FreeSpinsAmount { get; }

            public Win(long count, double freeSpinsAmount = 0)
            {
                Count = count;
                FreeSpinsAmount = freeSpinsAmount;
            }
        }

        /// <summary>
        /// Coins credited to the user's balance outside the regular spin result.
        /// </summary>
        public class UpdateUserBalance
        {
            public long WinAmount { get; }
            public double FreeSpinsAmount { get; }

            public UpdateUserBalance(long winAmount, double freeSpinsAmount = 0)
            {
                WinAmount = winAmount;
                FreeSpinsAmount = freeSpinsAmount;
            }
        }

        public class PopupIsOpened
        {
        }

        public class PopupIsClosed
        {
        }

        /// <summary>
        /// A V3 popup to show; the handler completes CompletionSource when the popup closes.
        /// </summary>
        public class ShowPopupV3Event
        {
            public GameComponent Popup { get; }
            public TaskCompletionSource<bool> CompletionSource { get; }

            public ShowPopupV3Event(GameComponent popup, TaskCompletionSource<bool> completionSource)
            {
                Popup = popup;
                CompletionSource = completionSource;
            }
        }

        /// <summary>
        /// A bonus round starts; listeners hold the slot through Awaiter until they are done.
        /// </summary>
        public class OnBonus
        {
            public Awaiter Awaiter { get; }
            public MinigameStartParams StartParams { get; }

            public OnBonus(Awaiter awaiter, MinigameStartParams startParams)
            {
                Awaiter = awaiter;
                StartParams = startParams;
            }
        }

        public class BonusFinished
        {
            public int BonusId { get; set; }
        }

        public class BonusCanceled
        {
            public int BonusId { get; set; }
        }

        /// <summary>
        /// The bonus round ended with WinAmount coins.
        /// </summary>
        public class BonusEnded
        {
            public long WinAmount { get; }

            public BonusEnded(long winAmount)
            {
                WinAmount = winAmount;
            }
        }

        /// <summary>
        /// The big/mega/super win kind the bonus round ended with, read from the server's win type string (None
        /// when it names no kind).
        /// </summary>
        public class BonusExtraWin
        {
            public ExtraWinType WinType { get; }

            public BonusExtraWin(string winType)
            {
                WinType = winType.ParseValuedEnum(ExtraWinType.None);
            }
        }

        /// <summary>
        /// A progressive bonus is complete; StartGame is the game state after it, null when unknown.
        /// </summary>
        public class ProgressiveBonusCompleted
        {
            public Slots.Common.API.Model.Machine.StartGameResponse StartGame { get; }

            public ProgressiveBonusCompleted(Slots.Common.API.Model.Machine.StartGameResponse startGame = null)
            {
                StartGame = startGame;
            }
        }

        public class ProgressiveBonusFinished
        {
            public TelmeRia.Core.ReelNetAPI.StartGameResponse StartGame { get; }
            public MinigameStartParams StartParams { get; }

            public ProgressiveBonusFinished(TelmeRia.Core.ReelNetAPI.StartGameResponse startGame, MinigameStartParams startParams)
            {
                StartGame = startGame;
                StartParams = startParams;
            }
        }

        /// <summary>
        /// The end of a progress bonus; listeners hold the flow through Awaiter while they show the prize.
        /// </summary>
        public class EndProgressBonus
        {
            public Awaiter Awaiter { get; }
            public double ProgressivePrize { get; }

            public EndProgressBonus(Awaiter awaiter, double progressivePrize)
            {
                Awaiter = awaiter;
                ProgressivePrize = progressivePrize;
            }
        }

        public class StartGameReceived
        {
            public TelmeRia.Core.ReelNetAPI.StartGameResponse StartGame { get; }

            public StartGameReceived(TelmeRia.Core.ReelNetAPI.StartGameResponse startGame)
            {
                StartGame = startGame;
            }
        }

        public class ScatterIsStarted
        {
            public ScatterType ScatterType { get; }

            /// <summary>
            /// Text the footer shows for the scatter round; null when the scatter type has none.
            /// </summary>
            public string ScatterInfo => ScatterType?.ScatterInfo;

            public ScatterIsStarted(ScatterType scatterType)
            {
                ScatterType = scatterType;
            }
        }

        public class ScatterIsFinished
        {
            public int FreeSpinModeId { get; set; }
        }

        public class ScatterInResult
        {
        }

        public class FreeSpinInResult
        {
        }

        public class ReSpinInResult
        {
        }

        public class BonusInResult
        {
        }

        /// <summary>
        /// The out-of-coins popup; the sender waits on Awaiter until it is closed.
        /// </summary>
        public class OutOfCoinsPopup
        {
            public Awaiter Awaiter { get; }

            public OutOfCoinsPopup(Awaiter awaiter)
            {
                Awaiter = awaiter;
            }
        }

        public class OutOfCoins
        {
        }

        public class SlotCanceled
        {
        }

        public class SlotClosed
        {
        }

        public class TutorialPassed
        {
        }

        public class UpgradeButtonHideEvent
        {
        }

        public class InternalAnimation
        {
            public bool Started { get; set; }
        }

        /// <summary>
        /// The start-slot popup plays AnimName; the sender waits on Awaiter.
        /// </summary>
        public class StartSlotPopup
        {
            public Awaiter Awaiter { get; }
            public string AnimName { get; }
            public bool IsPossibleClose { get; }

            public StartSlotPopup(Awaiter awaiter, string animName, bool isPossibleClose)
            {
                Awaiter = awaiter;
                AnimName = animName;
                IsPossibleClose = isPossibleClose;
            }
        }
    }
}
