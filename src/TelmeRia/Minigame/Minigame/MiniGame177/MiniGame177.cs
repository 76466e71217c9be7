/*
 * Runs a pick-style bonus round in which each pick can add progress to one of several free-spins
 * prizes, and the round ends by awarding one of them. The prize list comes from the start
 * response, and every later server response is turned into a queue of round messages for the
 * engine. For restores, the saved picks are rebuilt as messages. When a response closes the bonus,
 * the remaining icons are revealed and a final message carries the won free spins, which Stop then
 * reports. Particle bursts restart when a win animation begins and stop emitting when it
 * completes, and a timer plays idle animations on random items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Minigame.MiniGamePluginV3.Controls;
using TelmeRia.Shared;
using TelmeRia.Slot.Events.BonusEndEvents;
using TelmeRia.Slot.Events.MiniGameEvents;
using TelmeRia.Slot.Events.TopPanelEvents;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Environment;
using MinigameEngine.Infrastructure.Messaging;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using static Slots.Common.EventAggregator;
using Slots.Common.Machines;
using Slots.Common.Slot;
using StateStatus = Slots.Common.API.Model.Machine.BonusState;

namespace TelmeRia.Minigame.Minigame.MiniGame177
{
    /// <summary>
    /// The generic argument makes the base class hand every server reply to this class as a
    /// Slot177BonusResponse.
    /// </summary>
    public class MiniGame177 : MiniGamePluginV3<Slot177BonusResponse>
    {
        private const string PrizeIdMsgKey = "PrizeId";
        private const string PrizeValueMsgKey = "PrizeValue";
        private const string PrizeIndexesMsgKey = "PrizeIndexes";
        private const string PrizeValuesMsgKey = "PrizeValues";
        private const string PrizeMultipliersMsgKey = "PrizeMultipliers";
        private const string ItemValueMsgKey = "ItemValue";
        private const string ItemMultiplierMsgKey = "ItemMultiplier";
        private const string FreeSpinsNumMsgKey = "FreeSpinsNumber";
        private const string FreeSpinsMultiplierMsgKey = "FreeSpinsMultiplier";
        private const string WinAnimationBeganMsgKey = "WinAnimationBegan";
        private const string WinAnimationCompletedMsgKey = "WinAnimationCompleted";
        /// <summary>
        /// Sent to the engine as the number of picks in the round.
        /// </summary>
        private const int PicksCount = 20;
        /// <summary>
        /// Interval handed to the GameTimer that fires ShowIdleAnimation.
        /// </summary>
        private const int IdleAnimationInterval = 3000;

        /// <summary>
        /// Built by ProcessBonusPrizes; every GetPrize lookup depends on it, so
        /// InitializeStartMessage must run first.
        /// </summary>
        private IList<BonusPrize> _bonusPrizes;
        private IList<int> _prizeIndexes;
        /// <summary>
        /// Set only when a response closes the bonus, and read by the last round message and by
        /// Stop.
        /// </summary>
        private BonusPrize _prizeWon;
        private GameTimer _idleTimer;
        private readonly List<ParticleRendererNode> _boostFlyParticles = new List<ParticleRendererNode>();
        private readonly List<ParticleRendererNode> _fsFlyParticles = new List<ParticleRendererNode>();
        private readonly List<ControlNode> _idleAnimations = new List<ControlNode>();

        public MiniGame177(IGameService gameService, MinigameStartParams startParams, SlotsGame game, int subGameId = 177)
            : base(subGameId, gameService, startParams, game)
        {
        }

        public override void Start()
        {
            base.Start();
            // Start hides the top panel and Stop shows it again.
            EventAggregator.SendMessageAsync(new TopPanelVisible(false));
        }

        public override void Stop()
        {
            base.Stop();

            _idleTimer?.Stop();
            // Without a closing response this stays null, so FreeSpinWin is sent only after the
            // round has ended in this session.
            if (_prizeWon != null)
            {
                EventAggregator.SendMessage(new FreeSpinWin(_prizeWon.freeSpinsNumber));
            }

            EventAggregator.SendMessageAsync(new TopPanelVisible(true));
        }

        protected override void LoadRound(bool isRestore)
        {
            base.LoadRound(isRestore);
            InitFlyParticles();
            InitIdleAnimations();
            InitTimer();
        }

        private void InitIdleAnimations()
        {
            var animations = Scene.FindAllByPattern<AbstractNode>("item_{0}");
            if (animations != null)
            {
                // Takes the idle_anim child of every node matching item_{0}; null results are
                // tolerated later by the null check in ShowIdleAnimation.
                _idleAnimations.AddRange(animations.Select(item => item.FindById<ControlNode>("idle_anim")));
            }
        }

        private void InitTimer()
        {
            // The guard creates the timer and subscribes the handler once, even if LoadRound runs
            // again.
            if (_idleTimer == null)
            {
                // The timer is driven by the scene game's frame pulse rather than by wall-clock
                // threads.
                _idleTimer = new GameTimer(IdleAnimationInterval, MiniGameEngine.CurrentRound.Scene.Game.FramePulse);
                _idleTimer.Elapsed += ShowIdleAnimation;
            }
        }

        private void InitFlyParticles()
        {
            var flyNodes = Scene.FindAllByPattern<AbstractNode>("part_boost_{0}");
            if (flyNodes != null)
            {
                // Collects every particle renderer under each boost node into one flat list.
                _boostFlyParticles.AddRange(flyNodes.SelectMany(obj => obj.FindByType<ParticleRendererNode>()));
            }

            var fsFlyNode = Scene.FindById<AbstractNode>("part_free_spins");
            if (fsFlyNode != null)
            {
                _fsFlyParticles.AddRange(fsFlyNode.FindByType<ParticleRendererNode>());
            }
        }

        private void ResetBoostFlyParticles()
        {
            _boostFlyParticles.ForEach(ResetParticle);
        }

        private void ResetFsFlyParticles()
        {
            _fsFlyParticles.ForEach(ResetParticle);
        }

        /// <summary>
        /// Used when a win animation begins, because an earlier win may have set this emitter's
        /// particle limit to 0.
        /// </summary>
        private void ResetParticle(ParticleRendererNode particle)
        {
            particle.ReInitialize();
            particle.Reset();
        }

        private void BrakeBoostFlyParticlesGeneration()
        {
            _boostFlyParticles.ForEach(TurnOffParticleEmitter);
        }

        private void BrakeFsFlyParticlesGeneration()
        {
            _fsFlyParticles.ForEach(TurnOffParticleEmitter);
        }

        private void TurnOffParticleEmitter(ParticleRendererNode particle)
        {
            // Zeroing the limit stops generation without removing the node, so ResetParticle can
            // reuse it later.
            particle.RootLayer.EmitterEnvironment.ParticleLimit = 0;
        }

        private void ProcessBonusPrizes(Slot177BonusResponse response)
        {
            // The list is rebuilt on every call; _prizeIndexes becomes 0..Count-1, so four prizes
            // give [0,1,2,3].
            _bonusPrizes = new List<BonusPrize>();

            foreach (var prize in response.bonusFreeSpinsPrizeMessages)
            {
                _bonusPrizes.Add(new BonusPrize(prize));
            }

            _prizeIndexes = Enumerable.Range(0, _bonusPrizes.Count).ToList();
        }

        private void UpdateBonusPrizes(Slot177BonusResponse response)
        {
            foreach (var prize in response.bonusFreeSpinsPrizeMessages)
            {
                // Copies the server's updated free-spins counts onto the existing prizes by id,
                // keeping their Progress intact.
                GetPrize(prize.id).freeSpinsNumber = prize.freeSpinsNumber;
            }
        }

        private BonusPrize GetPrize(int id)
        {
            // Single throws when no prize or more than one prize has the id, so ids must be unique
            // and known.
            return _bonusPrizes.Single(x => x.id == id);
        }

        protected override void InitializeStartMessage(IRoundMessage initMessage, Slot177BonusResponse response)
        {
            base.InitializeStartMessage(initMessage, response);
            // Must come before any GetPrize call, including the ones made during restore.
            ProcessBonusPrizes(response);

            var valuesList = _bonusPrizes.Select(x => x.freeSpinsNumber).ToList();
            var multipliersList = _bonusPrizes.Select(x => x.freeSpinsMultiplier).ToList();
            initMessage.SetValue(PrizeIndexesMsgKey, _prizeIndexes);
            initMessage.SetValue(PrizeValuesMsgKey, valuesList);
            initMessage.SetValue(PrizeMultipliersMsgKey, multipliersList);
            initMessage.Picks = PicksCount;
        }

        protected override INextRoundMessage CreateRestoreMessages(Slot177BonusResponse bonusMessage)
        {
            var initMsg = new RoundMessage(MessageResult.Start);
            InitializeStartMessage(initMsg, bonusMessage);

            // The two lists are read in parallel by position: entry i of the first is the picked
            // item and entry i of the second is the prize id it revealed.
            var cachedChoices = bonusMessage.GetAdditionalValueList<int>("USER_CHOISE_IN_NEW_LEWEL");
            var cachedPrizeIds = bonusMessage.GetAdditionalValueList<int>("RESTORE_ICONS");
            if (cachedChoices != null)
            {
                for (var i = 0; i < cachedChoices.Count; i++)
                {
                    var finishChoiceMsg = new RoundMessage(MessageResult.FinishChoice)
                    {
                        SelectionArgs = GetSelectionArgs(cachedChoices[i]),
                        SelectedValue = cachedChoices[i]
                    };

                    // A prize id of 0 means the pick revealed nothing.
                    if (cachedPrizeIds[i] == 0)
                    {
                        finishChoiceMsg.Result = MessageResult.FinishChoice;
                    }
                    else
                    {
                        var prize = GetPrize(cachedPrizeIds[i]);
                        finishChoiceMsg.SetValue(ItemValueMsgKey, prize.freeSpinsNumber);
                        finishChoiceMsg.SetValue(ItemMultiplierMsgKey, prize.freeSpinsMultiplier);
                        finishChoiceMsg.SetValue(PrizeIdMsgKey, prize.Index);
                        // The pre-increment replays the live path, so the second restored hit on
                        // the same prize sends Progress 2.
                        finishChoiceMsg.SetValue(PrizeValueMsgKey, ++prize.Progress);
                        finishChoiceMsg.Result = MessageResult.RestoreWinChoise;
                    }

                    RestoreMessages.Add(finishChoiceMsg);
                }
            }

            // The start message becomes round 1; the rebuilt picks wait in RestoreMessages.
            return new NextRoundMessage(1, initMsg);
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(Slot177BonusResponse response, int localSelection)
        {
            // Every response yields its win message; the reveal and finish steps follow only when
            // the bonus state is Closed.
            yield return GetWinMessage(response);

            if (BonusGameState == StateStatus.Closed)
            {
                yield return GetActiveAnimationsStopMessage();

                // Reveals each icon the player did not choose; with 20 icons and choices {3,7},
                // eighteen finish messages are produced.
                for (var icon = 0; icon < response.icons.Count; icon++)
                {
                    if (!response.userChoices.Contains(icon))
                    {
                        yield return GetFinishMessage(response, icon);
                    }
                }

                yield return new RoundMessage(MessageResult.FinishChoice) { Result = MessageResult.Finish };
                // Must be set before GetLastRoundMessage runs, because that method reads
                // _prizeWon.
                _prizeWon = GetPrize((int)response.levelAmount);
                yield return GetLastRoundMessage(response);
            }
        }

        private IMessageCore GetActiveAnimationsStopMessage()
        {
            // Lists the indexes of the prizes whose Progress has reached 2, so their running
            // animations can be stopped.
            var activeAnimations = _bonusPrizes.Where(x => x.Progress == 2).Select(x => x.Index).ToList();
            var msg = new RoundMessage(MessageResult.AmountChanged);
            msg.SetValue(PrizeIndexesMsgKey, activeAnimations);
            return msg;
        }

        private IMessageCore GetWinMessage(Slot177BonusResponse response)
        {
            var msg = new RoundMessage(MessageResult.FinishChoice)
            {
                SelectedValue = response.userSelection
            };

            // levelAmount doubles as a prize id; 0 means no prize was completed by this pick.
            var prizeAmount = (int)response.levelAmount;

            if (prizeAmount == 0)
            {
                // No prize completed, so the message carries the refreshed free-spins counts for
                // all prizes.
                UpdateBonusPrizes(response);
                var valuesList = _bonusPrizes.Select(x => x.freeSpinsNumber).ToList();
                msg.SetValue(PrizeIndexesMsgKey, _prizeIndexes);
                msg.SetValue(PrizeValuesMsgKey, valuesList);
                msg.Result = MessageResult.WinChoise;
            }
            else
            {
                var prize = GetPrize(prizeAmount);
                msg.SetValue(ItemValueMsgKey, prize.freeSpinsNumber);
                msg.SetValue(ItemMultiplierMsgKey, prize.freeSpinsMultiplier);
                msg.SetValue(PrizeIdMsgKey, prize.Index);
                // The increment persists on the prize, so later messages see the accumulated
                // Progress.
                msg.SetValue(PrizeValueMsgKey, ++prize.Progress);
                msg.Result = MessageResult.FinishWinChoise;
            }

            // Both actions capture msg.Result: FinishWinChoise drives the free-spins particles and
            // every other result drives the boost particles.
            msg.DynamicActions.Add(WinAnimationBeganMsgKey, OnWinAnimationBegan(msg.Result));
            msg.DynamicActions.Add(WinAnimationCompletedMsgKey, OnWinAnimationCompleted(msg.Result));

            return msg;
        }

        private AbstractAction OnWinAnimationBegan(MessageResult result)
        {
            return new FuncIntervalAction(() =>
            {
                if (result == MessageResult.FinishWinChoise)
                {
                    ResetFsFlyParticles();
                }
                else
                {
                    ResetBoostFlyParticles();
                }
            }, true);
        }

        private AbstractAction OnWinAnimationCompleted(MessageResult result)
        {
            return new FuncIntervalAction(() =>
            {
                if (result == MessageResult.FinishWinChoise)
                {
                    BrakeFsFlyParticlesGeneration();
                }
                else
                {
                    BrakeBoostFlyParticlesGeneration();
                }
            }, true);
        }

        private void ShowIdleAnimation()
        {
            // The timer can fire after disposal, so the handler exits without touching the scene.
            if (IsDisposed)
            {
                return;
            }

            var animation = _idleAnimations.RandomElement();
            // The null check skips items where no idle_anim child was found.
            animation?.PostStateMachineEvent("idle");
        }

        private IRoundMessage GetFinishMessage(BonusLevelResponse response, int itemId)
        {
            var msg = new RoundMessage(MessageResult.AutoFinishChoise)
            {
                SelectedValue = itemId,
            };

            // icons maps an item position to a prize id, where 0 means the item hid nothing and
            // keeps the plain AutoFinishChoise result.
            var prizeId = response.icons[itemId];

            if (prizeId != 0)
            {
                var prize = GetPrize((int)prizeId);
                msg.Result = MessageResult.AutoFinishWinChoise;
                msg.SetValue(ItemValueMsgKey, prize.freeSpinsNumber);
                msg.SetValue(ItemMultiplierMsgKey, prize.freeSpinsMultiplier);
            }

            return msg;
        }

        private IMessageCore GetLastRoundMessage(Slot177BonusResponse response)
        {
            var msg = GetFinishMessage(response, null);
            // _prizeWon was assigned just before this message was yielded.
            msg.SetValue(FreeSpinsNumMsgKey, _prizeWon.freeSpinsNumber);
            msg.SetValue(FreeSpinsMultiplierMsgKey, _prizeWon.freeSpinsMultiplier);
            // Wrapping the message with LastRoundIndex marks it as the final round for the engine.
            return new NextRoundMessage(MiniGameEngine.LastRoundIndex, msg);
        }

        public override void Dispose()
        {
            // Unsubscribing before stopping keeps a pending tick from reaching ShowIdleAnimation
            // during teardown.
            if (_idleTimer != null)
            {
                _idleTimer.Elapsed -= ShowIdleAnimation;
                _idleTimer.Stop();
            }

            base.Dispose();
        }
    }

    /// <summary>
    /// Adds the prize table for the free-spins prizes to the common bonus response.
    /// </summary>
    public class Slot177BonusResponse : BonusLevelResponse
    {
        public BonusFreeSpinsPrizeMessage[] bonusFreeSpinsPrizeMessages { get; set; }
    }

    /// <summary>
    /// One prize entry: its id matches the prize ids in icons and levelAmount, with a free-spins
    /// count and multiplier.
    /// </summary>
    public class BonusFreeSpinsPrizeMessage : IBonusPrizeMessage
    {
        public int id { get; set; }
        public BonusPrizeType type { get; set; }
        public int freeSpinsNumber { get; set; }
        public double freeSpinsMultiplier { get; set; }
    }
}
