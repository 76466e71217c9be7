/*
 * Runs a six-item chest pick round with an idle timer; its first round scene is moved into the
 * slot screen's "bonus_holder". Each response records the pick and queues a select message that
 * counts the energy label up from the starting energy to levelAmount. When the bonus state is
 * Finished, the timer stops, queued messages are dropped, the unpicked chests are revealed, and
 * the last round is queued. Reaching that round sends the progressive-completed event. No restore
 * messages are built.
 */
using TelmeRia.Hall.Events;
using TelmeRia.Minigame.MiniGame174;
using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Shared;
using TelmeRia.Slot.SlotCommon.Slot179;
using JetBrains.Annotations;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Utils;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Logic;
using Slots.Common.Machines;
using Slots.Common.Slot;
using Slots.Common.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using TypeExtensions = Monosyne.Ext.TypeExtensions;
using Utils = TelmeRia.Shared.Utils;

namespace TelmeRia.Minigame.MiniGame179
{
    public class MiniGame179Chest : MiniGamePluginWithIdleTimer<BonusLevelResponse, Slot179Config>
    {
        private const string WinAnimationMsgKey = "winAnimation";
        
        /// <summary>
        /// Indices picked so far; used to leave picked chests out of the final reveal.
        /// </summary>
        [NotNull]
        private readonly List<int> _selectedItems = new List<int>();
        private ContainerNode _firstRoundHolder;
        /// <summary>
        /// Set from bonusMessage.jackpot at start and used as the starting value of every pick's
        /// counting animation.
        /// </summary>
        private double _startEnergy;
        
        private const string EnergyWinLabelId = "energy_win";
        private const int ItemsCount = 6;

        public MiniGame179Chest(IGameService gameService, MinigameStartParams startParams, SlotsGame game) 
            : base(179, gameService, startParams, ItemsCount, game)
        {
        }

        protected override string GetConfigFileName()
        {
            return "bonus/chest/chest.xml";
        }

        public override void CreateLoadingScreen()
        {
            CreateIdleTimer(SlotsGame);
        }

        /// <summary>
        /// The current round scene is taken off its parent and added under "bonus_holder", so the
        /// round is drawn inside the slot screen.
        /// </summary>
        public override void Initialize()
        {
            GameComponent currentRoundScene = MiniGameEngine.CurrentRound.Scene;
            currentRoundScene.GetParent().RemoveChild(currentRoundScene);
            
            _firstRoundHolder = Utils.FindSlotScreen(Scene).FindById<ContainerNode>("bonus_holder");
            _firstRoundHolder.AddChild(MiniGameEngine.CurrentRound.Scene);
        }

        /// <summary>
        /// Clears the holder before the base dispose, so the moved round scene is removed from the
        /// slot screen.
        /// </summary>
        public override void Dispose()
        {
            _firstRoundHolder?.RemoveAllChildren();
            base.Dispose();
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response, int localSelection)
        {
            _selectedItems.Add(response.userSelection);
            _notSelectedItems.Remove(response.userSelection);
            
            RoundMessage selectMessage = new RoundMessage(MessageResult.CollectableButton);
            selectMessage.SetValue("selectedIndex", response.userSelection);
            selectMessage.SetValue("selectedValue", response.multiplayer);
            selectMessage.SetValue("winAmount", response.levelAmount.ToCommaSeparatedString());
            selectMessage.DynamicActions.Add(WinAnimationMsgKey, GetWinAnimation(response.levelAmount));
            yield return selectMessage;

            // The timer and the message queue are stopped and cleared before the reveal, so any
            // queued messages don't play after the final result.
            if (BonusGameState == BonusState.Finished)
            {
                StopTimer();
                StopMessagesQueue(true);
                ClearMessagesQuery();
                yield return GetFinalMessage(response);

                IRoundMessage lastRoundMessage = GetFinishMessage(response);
                yield return new NextRoundMessage(MiniGameEngine.LastRoundIndex, lastRoundMessage);
            }
        }

        protected override void OnRoundReady(object sender, RoundReadyEventArgs e)
        {
            base.OnRoundReady(sender, e);

            // Sends the progressive-completed event only when the last round, the finish popup, is
            // ready.
            if (e.RoundIndex == MiniGameEngine.LastRoundIndex)
            {
                SendProgressiveCompletedEvent();
            }
        }

        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
        {
            // Returning null means no restore message is built for this round.
            return null;
        }

        protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse bonusMessage)
        {
            base.InitializeStartMessage(initMessage, bonusMessage);
            _startEnergy = bonusMessage.jackpot;
            initMessage.SetValue("winAmount", _startEnergy.ToCommaSeparatedString());
            // One pick is allowed per round.
            initMessage.Picks = 1;
        }
        
        [NotNull]
        private IMessageCore GetFinalMessage(BonusLevelResponse response)
        {
            RoundMessage roundMessage = new RoundMessage(MessageResult.Finished);
            roundMessage.SetValue("notSelectedIndexes", _notSelectedItems);
            // Keeps icons whose index wasn't picked: icons [10,20,30] with picks [1] give [10,30].
            roundMessage.SetValue("notSelectedValues", response.icons.Where((value, index) => !_selectedItems.Contains(index)));

            return roundMessage;
        }

        protected override IRoundMessage GetFinishMessage(BonusLevelResponse response, string formula = null)
        {
            IRoundMessage msg = base.GetFinishMessage(response, formula);
            msg.SetValue("TotalWinResult", response.levelAmount);
            return msg;
        }

        [NotNull]
        private AbstractIntervalAction GetWinAnimation(double win)
        {
            BitmapTextNode totalWinTxt = MiniGameEngine.CurrentRound.Scene.FindById<BitmapTextNode>(EnergyWinLabelId);

            InterpolateIntervalAction<double> energyAction = new InterpolateIntervalAction<double>().WithParameters(
                (float) CustomConfig.Progressive.BonusWinCountingTime, _startEnergy, win,
                MathHelper.LinearInterpolation);
            energyAction.ValueChange += x => { totalWinTxt.TextRenderer.Text = System.Math.Round(x).ToCommaSeparatedString(); };
            energyAction.Done += () => { totalWinTxt.TextRenderer.Text = win.ToCommaSeparatedString(); };
            return energyAction;
        }
    }
}
