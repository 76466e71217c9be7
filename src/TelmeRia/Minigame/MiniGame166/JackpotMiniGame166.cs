/*
 * Runs a wheel bonus round that, on its finishing response, looks up the jackpot prize and stops
 * the wheel on the matching sector. ConvertResponseToMessage sends the finishing spin with a
 * zero-length StopWheel placeholder and starts ProcessStopMessageAsync. That method asks
 * JackpotGetWinEvent for the prize, maps it to a jackpot index through
 * Slot166GetJackpotIndexEvent, and pushes the real stop message. _jackpotPrize is shared state:
 * ProcessStopMessageAsync writes it, and ProcessEndMessages reads it to queue the fly and win
 * animations, the finished and last-round messages, and to add the prize to the server balance.
 */
using TelmeRia.Minigame.MiniGame166.SlotSpecific.Progressives.ProgressiveChance;
using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Shared.Slot.Common.Events;
using TelmeRia.Slot.Events.Jackpot;
using TelmeRia.Slot.SlotCommon.Slot166;
using JetBrains.Annotations;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;
using Slots.Common.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Minigame.MiniGame166
{
    public class JackpotMiniGame166 : MiniGame166
    {
        /// <summary>
        /// Prize returned by JackpotGetWinEvent; it stays 0 until that event's task completes.
        /// </summary>
        private double _jackpotPrize;
        private readonly IGameSession _gameSession;
        
        public JackpotMiniGame166(IGameService gameService, IGameSession gameSession, MinigameStartParams startParams, SlotsGame game)
            : base(gameService, startParams, game)
        {
            _gameSession = gameSession;
        }
        
        protected override string GetConfigFileName()
        {
            return "bonus/config2.xml";
        }
        
        /// <summary>
        /// The code after the yield runs only when the caller asks for a second element, so
        /// ProcessStopMessageAsync starts only once the first message has been taken.
        /// </summary>
        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response, int localSelection)
        {
            if (BonusGameState != BonusState.Finished)
            {
                yield return base.GetWheelRotateMessage(response);
            }
            else
            {
                yield return GetWheelRotateMessage(response);
                ProcessStopMessageAsync(response);
            }
        }
        
        protected override RoundMessage GetWheelRotateMessage(BonusLevelResponse response)
        {
            RoundMessage roundMessage = base.GetWheelRotateMessage(response);

            // A zero-length action takes the place of the base stop animation, so the wheel keeps
            // spinning until ProcessStopMessageAsync sends the real StopWheel action.
            roundMessage.DynamicActions["StopWheel"] = new EmptyIntervalAction(0f);
            return roundMessage;
        }
        
        /// <summary>
        /// Callers don't await this async void method; the stop message is pushed only after both
        /// event tasks finish, in order: prize first, then index.
        /// </summary>
        private async void ProcessStopMessageAsync(BonusLevelResponse response)
        {
            JackpotGetWinEvent winEvent = new JackpotGetWinEvent(response.jackpotToken);
            EventAggregator.SendMessageAsync(winEvent);
            await winEvent.Task;
            _jackpotPrize = winEvent.Prize;

            Slot166GetJackpotIndexEvent indexEvent = new Slot166GetJackpotIndexEvent(_jackpotPrize);
            EventAggregator.SendMessage(indexEvent);
            await indexEvent.Task;

            RoundMessage roundMessage = new RoundMessage(MessageResult.FreeSpinsEnd);
            // The sector is relative to the current jackpot: for example, index 3 with
            // _currentJackpotIndex 1 passes 2 to GetSectorIndex.
            int index = _stateProvider.GetSectorIndex(indexEvent.Index - _currentJackpotIndex);
            roundMessage.DynamicActions.Add("StopWheel", GetStopWheelAnimation(index, _wheel));
            MiniGameEngine.ProceedMessage(roundMessage);
        }

        /// <summary>
        /// On the finished round the base handling is skipped, because ProcessEndMessages applies
        /// the jackpot prize itself.
        /// </summary>
        protected override void ProcessJackpotWinResult(long result)
        {
            if (BonusGameState != BonusState.Finished)
            {
                base.ProcessJackpotWinResult(result);
            }
        }

        /// <summary>
        /// Messages are queued in this order: jackpot fly and increase animations, then Finished,
        /// then the last-round popup. After that the prize is added to the server balance.
        /// </summary>
        protected override async void ProcessEndMessages(BonusLevelResponse response)
        {
            Slot166GetJackpotIndexEvent winEvent = new Slot166GetJackpotIndexEvent(_jackpotPrize);
            EventAggregator.SendMessage(winEvent);
            await winEvent.Task;

            RoundMessage winJackpotMessage = new RoundMessage(MessageResult.Win100To200X);
            winJackpotMessage.SetValue("WinSoundState", "win_0");
            
            AbstractIntervalAction flyJackpotAction = GetFlyJackpotAction(winEvent.Index);
            winJackpotMessage.DynamicActions.Add(JackpotFlyActionKey, flyJackpotAction);

            FuncIntervalAction setJackpotWinAction = new FuncIntervalAction(() =>
            {
                // Runs when the action plays, so the jackpot display updates after the fly
                // animation is queued, not when the message is built.
                EventAggregator.SendMessage(new Slot166SetJackpotEvent(winEvent.Index));
            }, true);
            winJackpotMessage.DynamicActions.Add(JackpotIncreaseActionKey, setJackpotWinAction);
            MiniGameEngine.ProceedMessage(winJackpotMessage);
            
            // Coin win plus jackpot: a totalWin of 500 and a prize of 2000 give 2500, which also
            // goes into response.amount and ShareTotalWin.
            long totalWin = (long)response.totalWin + (long)_jackpotPrize;
            response.amount = totalWin;
            ShareTotalWin = totalWin;
            
            RoundMessage roundMessage = new RoundMessage(MessageResult.Finished);
            MiniGameEngine.ProceedMessage(roundMessage);
            
            IRoundMessage lastRoundMessage = GetLastRoundMessage(totalWin, winEvent.Index, (long)_jackpotPrize);
            NextRoundMessage nextRoundMessage = new NextRoundMessage(MiniGameEngine.LastRoundIndex, lastRoundMessage);
            MiniGameEngine.ProceedMessage(nextRoundMessage);
            
            long serverBalance = _gameSession.ServerBalance.Balance + (long)_jackpotPrize;
            _gameSession.ServerBalance.Update(serverBalance);
        }

        /// <summary>
        /// Fills the popup: the jackpot and coin parts of the total, an item count, and a page
        /// chosen by whether any coins were won.
        /// </summary>
        private IRoundMessage GetLastRoundMessage(long totalWin, int jackpotIndex, long jackpotPrize)
        {
            IRoundMessage lastRoundMessage = GetFinishMessage(totalWin);
            lastRoundMessage.SetValue("JackpotPrize", jackpotPrize);
            
            long coinsPrize = totalWin - (long)jackpotPrize;
            lastRoundMessage.SetValue("CoinsPrize", coinsPrize);
            
            // For example, jackpot index 2 gives 7 items.
            int jackpotItemsCount = 5 + jackpotIndex;
            lastRoundMessage.SetValue("JackpotItemsCount", jackpotItemsCount);

            // Page 2 is used when the whole win is the jackpot, so index 2 with no coins gives
            // "page_7_2".
            int jackpotPage = coinsPrize > 0 ? 1 : 2;
            lastRoundMessage.SetValue("WinPage", $"page_{jackpotItemsCount}_{jackpotPage}");

            return lastRoundMessage;
        }
    }
}
