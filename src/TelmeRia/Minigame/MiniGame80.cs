/*
 * Turns each server pick response for minigame 80 into round messages and builds the closing
 * reveal animation. A swappable Converter delegate routes responses: the first goes through Intro,
 * which reads the pick allowance and queues the start of the picking round, and later ones go
 * through BananaKing, which classifies each pick and, once the bonus state is Finished, appends
 * the final and finish messages. Restoring an interrupted game rebuilds synthetic responses from
 * additional values and replays them through the same path. The counters and the selected-position
 * list are shared between these calls, so responses must be processed in pick order.
 */
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using System;
using System.Collections.Generic;
using System.Linq;

using TelmeRia.Minigame.MiniGamePluginV3;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using MinigameEngine.Infrastructure.Messaging;
using MinigameEngine.Core.Messaging;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;
using Slots.Common;

namespace TelmeRia.Minigame
{
    public class MiniGame80 : MiniGamePluginV3.MiniGamePluginV3
    {
        /// <summary>
        /// Values looked for in a response's additionalIcons: 4 marks a gold pick and 3 a pick that
        /// only resets the fly particles; a response with neither counts as a failed pick.
        /// </summary>
        private const int PICKS_WIN = 4;
        private const int PICKS_AND_COINS_WIN = 3;
        /// <summary>
        /// Number of monkey slots on the board, ids monk_0 to monk_11; also the upper bound used
        /// when sizing the dimmed lists.
        /// </summary>
        private const int PICKS_MAX_COUNT = 12;
        /// <summary>
        /// Gold picks needed for the win path in GetFinalMessage and for the "win" value of
        /// WIN_TYPE_KEY.
        /// </summary>
        private const int GOLD_MONKEYS_COUNT = 3;

        private const string PICKS_TEXT = "PicksText";
        private const string LEVEL_AMOUNT = "LevelAmount";
        private const string TOTAL_WIN = "TotalWin";

        private const string ALL_IDs_KEY = "AllIds";
        private const string MONKS_PATTERN = "monk_{0}";
        private const string MONK_TXT_PATTERN = "monkey_txt_{0}";

        private const string GOLD_KEY = "Gold";
        private const string DIMMED_INDEXES = "DimmedIndexes";
        private const string DIMMED_STATES = "DimmedStates";
        private const string DIMMED_VALUES = "Dimmed_Values";
        private const string SHOW_BIG_WIN_ITEMS_KEY = "ShowBigWinItemsKey";
        private const string WIN_TYPE_KEY = "WinType";
        private const string WIN_BOOM_KEY = "win_boom";
        private const string WIN_TEXT_KEY = "win_txt";
        private const string FLY_PARTICLES_PATTERN = "fly_particles_{0}";
        private const string PARTY_SOUND_PATTERN = "party_sound_{0}";

        private const string ANIM_STATE = "anim";
        private const string ON_STATE = "on";
        private const string DEFAULT_STATE = "default";
        private const string SHOW_STATE = "show";
        private const string RESULT_KEY = "result";
        private const string RESULT_STATIC_MONKEY_STATE = "result_static_monkey";
        private const string BOOM_PATTERN = "boom_{0}";

        private const string RESET_PARTICLE_KEY = "ResetParticle";

        /// <summary>
        /// Starts as Intro; Intro swaps it to BananaKing after its last yield, and restore sets
        /// BananaKing directly.
        /// </summary>
        private Func<BonusLevelResponse, IEnumerable<IMessageCore>> Converter;

        /// <summary>
        /// Pick allowance shown in PicksText; _fails counts failed picks and is subtracted from it
        /// for display.
        /// </summary>
        private int _picks;
        private int _fails;
        private int _goldMonkeys;
        /// <summary>
        /// Board positions already picked, in order; used at the end to tell which zIcons are still
        /// hidden.
        /// </summary>
        private readonly List<int> _selectedItems = new List<int>();

        public MiniGame80(IGameService gameService, MinigameStartParams startParams, SlotsGame game) : base(80, gameService, startParams, game)
        {
            Converter = Intro;
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response, int localSelection)
        {
            // The delegate is read on each call, so Intro's swap only affects later responses once
            // Intro's sequence has been fully enumerated.
            return Converter(response);
        }

        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
        {
            Converter = BananaKing;

            // On restore the allowance comes from bonusMaxLevel instead of from an intro icon.
            _picks = bonusMessage.bonusMaxLevel;
            IRoundMessage nextRound = GetStartBananaKingRoundMessage(bonusMessage);

            // The three lists are read in parallel by index i, so restoreIcons and stateItems need
            // at least as many entries as userSelections.
            List<int> userSelections = bonusMessage.GetAdditionalValueList<int>("USER_CHOISE_IN_NEW_LEWEL");
            List<int> restoreIcons = bonusMessage.GetAdditionalValueList<int>("RESTORE_ICONS");
            List<System.Collections.IEnumerable> stateItems = bonusMessage.GetAdditionalValueList<System.Collections.IEnumerable>("STATE_ITEMS");
            List<BonusLevelResponse> responses = new List<BonusLevelResponse>(userSelections.Count);

            // Running total fed into amount: restoreIcons 5 then 10 give amounts 5 and 15.
            double levelAmount = 0;
            for (int i = 0; i < userSelections.Count; i++)
            {
                levelAmount += restoreIcons[i];
                responses.Add(new BonusLevelResponse()
                {
                    userSelection = userSelections[i],
                    levelAmount = restoreIcons[i],
                    amount = levelAmount,
                    additionalIcons = new List<int>(stateItems[i].Cast<int>().ToList())
                });
            }

            foreach (BonusLevelResponse response in responses)
            {
                // AddRange enumerates each BananaKing sequence, which replays its side effects on
                // the counters and _selectedItems, so the response order matters.
                RestoreMessages.AddRange(Converter(response));
            }

            return new NextRoundMessage(1, nextRound);
        }

        private IEnumerable<IMessageCore> Intro(BonusLevelResponse response)
        {
            // The value of the picked intro icon becomes the pick allowance, truncated to int.
            _picks = (int)response.icons[response.userSelection];

            RoundMessage setupRoundMessage = new RoundMessage(MessageResult.WIN_PROGRESSIVE) { Result = MessageResult.PICKING_ONCE };
            setupRoundMessage.AllValues = response.icons.Cast<object>();
            setupRoundMessage.SelectionArgs = GetSelectionArgs(response.userSelection);

            yield return setupRoundMessage;

            yield return new NextRoundMessage(1, GetStartBananaKingRoundMessage(response));

            // Runs only when the caller enumerates past the last yield; stopping early leaves
            // Intro as the converter.
            Converter = BananaKing;
        }

        private IEnumerable<IMessageCore> BananaKing(BonusLevelResponse response)
        {
            RoundMessage roundMessage = new RoundMessage(MessageResult.WIN_PROGRESSIVE);

            _selectedItems.Add(response.userSelection);
            // Gold is tested before 3, so a response containing both counts as gold.
            if (response.additionalIcons.Contains(PICKS_WIN))
            {
                roundMessage.Result = MessageResult.GOLD_SELECT;
                // Postfix increment: the first gold pick sends 0, the second 1, and the counter
                // ends at the number of gold picks.
                roundMessage.SetValue(GOLD_KEY, _goldMonkeys++);
            }
            else if (response.additionalIcons.Contains(PICKS_AND_COINS_WIN))
            {
                roundMessage.Result = MessageResult.PICKING_ONCE;
                roundMessage.DynamicActions.Add(RESET_PARTICLE_KEY, ResetParticle(string.Format(FLY_PARTICLES_PATTERN, 0)));
            }
            else
            {
                roundMessage.Result = MessageResult.USUAL;
                // Prefix increment: with _picks 5 the first failure shows 4 and the second 3.
                roundMessage.SetValue(PICKS_TEXT, _picks - ++_fails);
                roundMessage.DynamicActions.Add(RESET_PARTICLE_KEY, ResetParticle(string.Format(FLY_PARTICLES_PATTERN, 0)));
            }
            roundMessage.SetValue(LEVEL_AMOUNT, response.levelAmount);
            roundMessage.SetValue(TOTAL_WIN, response.amount);
            roundMessage.SelectionArgs = GetSelectionArgs(response.userSelection);
            yield return roundMessage;
            // Checked only after the round message has been taken, so it sees the state current
            // when the caller resumes the sequence.
            if (BonusGameState == BonusState.Finished)
            {
                StopMessagesQueue(true);
                ClearMessagesQuery();
                foreach (IMessageCore message in GetFinalMessage(response))
                {
                    yield return message;
                }
                IRoundMessage finishMessage = GetFinishMessage(response, GetFormula(response));
                // Fewer than three gold picks gives "lose"; GetFinalMessage branches on the same
                // threshold.
                finishMessage.SetValue(WIN_TYPE_KEY, _goldMonkeys < GOLD_MONKEYS_COUNT ? "lose" : "win");
                yield return new NextRoundMessage(2, finishMessage);
            }
        }
        #region EndGameAnimation
        private string GetFormula(BonusLevelResponse response)
        {
            // Shows win divided by bet as the multiplier: totalWin 500 and totalbet 100 fill the
            // three slots with 5, 100 and 500.
            return string.Format("{0} X {1} = {2}", 
                ((double)response.totalWin / response.totalbet).StringSeparatedByCommaFromNumber(),
                ((double)response.totalbet).StringSeparatedByCommaFromNumber(), 
                response.totalWin.StringSeparatedByCommaFromNumber());
        }

        private IEnumerable<IMessageCore> GetFinalMessage(BonusLevelResponse response)
        {
            if (_goldMonkeys >= GOLD_MONKEYS_COUNT)
            {
                RoundMessage mainMessage = new RoundMessage(MessageResult.NOT_WIN);
                // FinalAnimation is called here, so its scene lookups use the current round's
                // scene at the moment this message is built.
                mainMessage.DynamicActions.Add(SHOW_BIG_WIN_ITEMS_KEY, FinalAnimation(response));
                yield return mainMessage;
                yield return new RoundMessage(MessageResult.PICKED);
            }
            else
            {
                RoundMessage message = new RoundMessage(MessageResult.INTERMEDIATE_BIG_WIN);
                // Capacity is only a size hint of 12 minus the picks made; zIcons decides the
                // actual contents.
                List<int> dimmedIndexes = new List<int>(PICKS_MAX_COUNT - _selectedItems.Count);
                List<string> dimmedStates = new List<string>(dimmedIndexes.Capacity);
                List<int> dimmedValues = new List<int>(dimmedIndexes.Capacity);
                // Every zIcon whose position was never picked is listed, with its state and value
                // at the same index in the other two lists.
                foreach (Icon item in response.zIcons)
                {
                    if (!_selectedItems.Contains(item.position))
                    {
                        dimmedIndexes.Add(item.position);
                        dimmedStates.Add(GetDimmedState(item));
                        dimmedValues.Add((int)item.value);
                    }
                }
                message.SetValue(DIMMED_INDEXES, dimmedIndexes);
                message.SetValue(DIMMED_STATES, dimmedStates);
                message.SetValue(DIMMED_VALUES, dimmedValues);
                yield return message;
            }
        }

        private IRoundMessage GetStartBananaKingRoundMessage(BonusLevelResponse response)
        {
            // Picks is always the full board size, while PicksText carries the player's allowance.
            RoundMessage startRoundMessage = new RoundMessage(MessageResult.WIN_PROGRESSIVE) { Result = MessageResult.INTRO, Picks = PICKS_MAX_COUNT };
            startRoundMessage.SetValue(PICKS_TEXT, _picks);
            startRoundMessage.SetValue(ALL_IDs_KEY, Enumerable.Range(0, PICKS_MAX_COUNT).Select(i => string.Format(MONKS_PATTERN, i)));
            return startRoundMessage;
        }

        private string GetDimmedState(Icon item)
        {
            // Types 3 and 4 get their own dim styles; every other type shares txt_dim_0.
            switch (item.type)
            {
                case 3:
                    return "txt_dim_1";
                case 4:
                    return "txt_dim_2";
                default:
                    return "txt_dim_0";
            }
        }

        private AbstractAction ResetParticle(string particleId)
        {
            // The node is looked up when the action runs, not when it is created, so it uses
            // whatever scene is current at that time.
            return new FuncIntervalAction(() =>
            {
                IEnumerable<ParticleNode> particles = MiniGameEngine.CurrentRound.Scene.FindById<AbstractNode>(particleId).FindByType<ParticleNode>();
                foreach (ParticleNode particle in particles)
                {
                    particle.Reset();
                }
            });
        }

        private AbstractAction FinalAnimation(BonusLevelResponse response)
        {
            List<AbstractIntervalAction> monkeyTxtAnim = new List<AbstractIntervalAction>();
            var scene = MiniGameEngine.CurrentRound.Scene;
            // Unpicked icons in zIcons order; each gets one reveal step and one fly step.
            List<Icon> dimValues = response.zIcons.Where(i => !_selectedItems.Contains(i.position)).ToList();
            ControlNode[] booms = new[]{scene.BfSearch<ControlNode>(string.Format(BOOM_PATTERN, 0)),
                scene.BfSearch<ControlNode>(string.Format(BOOM_PATTERN, 1)) };
            // Timing comes from boom_0's show enter duration: each reveal ends with a wait of 40%
            // of it and each fly step gets 60%.
            float minAnimationTime = booms[0].StateMachine.FindStateById(SHOW_STATE).EnterAction.DurationInMilliseconds;
            for (int i = 0; i < dimValues.Count; i++)
            {
                // Copied so each closure keeps its own iteration value; the shared loop variable
                // would equal dimValues.Count by the time the actions run.
                int index = i;
                ControlNode item = scene.FindById<ControlNode>(string.Format(MONKS_PATTERN, dimValues[index].position));
                ControlNode txtItem = scene.FindById<ControlNode>(string.Format(MONK_TXT_PATTERN, dimValues[index].position));
                // Reveal alternates boom_0 and boom_1: it resets the boom, writes the value, moves
                // the boom onto the text, switches monkey and text to their result states, then
                // replays the boom.
                monkeyTxtAnim.Add(new SequenceInterval(
#region LeftBoomAnimation
                    new FuncIntervalAction(() => { booms[index % 2].PostStateMachineEvent(DEFAULT_STATE); }),
                    new FuncIntervalAction(() => { SetItemText(txtItem, dimValues[index].value.ToCommaSeparatedString()); }),
                    new MoveToObjectV3(booms[index % 2], txtItem),
                    new FuncIntervalAction(() => { item.PostStateMachineEvent(RESULT_STATIC_MONKEY_STATE); }),
                    new FuncIntervalAction(() => {txtItem.PostStateMachineEvent(GetWinState(dimValues[index])); }),
                    new FuncIntervalAction(() => { booms[index % 2].PostStateMachineEvent(SHOW_STATE); }),
                    new EmptyIntervalAction((int)(minAnimationTime * 0.4f)))
#endregion//LeftBoomAnimation
                );
            }
            SequenceInterval monkeyTxtAnimSequence = new SequenceInterval(monkeyTxtAnim);
            ControlNode winBoom = scene.FindById<ControlNode>(WIN_BOOM_KEY);
            BitmapTextNode winText = scene.FindById<BitmapTextNode>(WIN_TEXT_KEY);
            var particles = new[] {scene.FindById<ControlNode>(string.Format(FLY_PARTICLES_PATTERN, 0)),
                scene.FindById<ControlNode>(string.Format(FLY_PARTICLES_PATTERN, 1))};
            var flySound = new[] {scene.FindById<ControlNode>(string.Format(PARTY_SOUND_PATTERN, 0)),
                scene.FindById<ControlNode>(string.Format(PARTY_SOUND_PATTERN, 1))};
            float moveAnimTime = minAnimationTime * 0.6f;
            // Starts below response.amount by the unpicked sum so the counter climbs back to it:
            // amount 100 with values 10, 20, 30 starts at 40 and shows 50, 70, 100.
            double currSum = response.amount - dimValues.Sum(i => i.value);
            List<AbstractIntervalAction> flyAnimList = new List<AbstractIntervalAction>();
            // Each iteration handles up to two icons: the inner ++i advances to the second, which
            // uses the other particle and sound and starts half a move later; with an odd count
            // the last entry pairs with a zero-length empty action. Arguments are evaluated left
            // to right, so the first call sees i before the increment and the currSum values are
            // fixed in order at build time.
            for (int i = 0; i < dimValues.Count; i++)
            {
                flyAnimList.Add(new ParallelInterval(GetParticleAnimation(particles[i % 2], flySound[i % 2], 
                        scene.FindById<ControlNode>(string.Format(MONK_TXT_PATTERN, dimValues[i].position)), 
                        winBoom, winText, moveAnimTime, currSum += dimValues[i].value),
                    (++i >= dimValues.Count) ? (AbstractIntervalAction)new EmptyIntervalAction(0) : 
                        new SequenceInterval(new EmptyIntervalAction((int)(moveAnimTime / 2)),
                        GetParticleAnimation(particles[i % 2], flySound[i % 2],
                        scene.FindById<ControlNode>(string.Format(MONK_TXT_PATTERN, dimValues[i].position)),
                        winBoom, winText, moveAnimTime, currSum += dimValues[i].value))));
            }
            SequenceInterval flyAnim = new SequenceInterval(flyAnimList);

            // Flights start halfway through the reveal sequence and run alongside its second half.
            return new ParallelInterval(monkeyTxtAnimSequence, new SequenceInterval(new EmptyIntervalAction(monkeyTxtAnimSequence.DurationInMilliseconds / 2), flyAnim));
        }

        private static AbstractIntervalAction GetParticleAnimation(ControlNode particle, ControlNode flySound,
            ControlNode item, ControlNode totalWin, BitmapTextNode totalWinText, float itemAnimDuration, double totalWinSum)
        {
            // Plays particle and sound, moves the particle linearly from the item to the total
            // over 75% of itemAnimDuration, resets both and the particle effects, retriggers the
            // total's show state by passing through default, then writes totalWinSum, captured
            // when the action was built.
            return new SequenceInterval(
                new FuncIntervalAction(() => { particle.PostStateMachineEvent(ANIM_STATE); }),
                new FuncIntervalAction(() => { flySound.PostStateMachineEvent(ON_STATE); }),
                new MoveFromToObjectActionV3(particle, item, totalWin)
                {
                    DurationInMilliseconds = (int)(itemAnimDuration * 0.75f),
                }.WithInterpolateFunction((a, b, c) => a + (b - a) * c),
                new FuncIntervalAction(() => { particle.PostStateMachineEvent(DEFAULT_STATE); }),
                new FuncIntervalAction(() => { flySound.PostStateMachineEvent(DEFAULT_STATE); }),
                new FuncIntervalAction(() =>
                {
                    foreach (Monosyne.Scene.V2.ParticleSceneObject particleEffect in particle.FindByType<Monosyne.Scene.V2.ParticleSceneObject>())
                    {
                        particleEffect.Reset();
                    }
                }),
                new FuncIntervalAction(() => { totalWin.PostStateMachineEvent(DEFAULT_STATE); }),
                new FuncIntervalAction(() => { totalWin.PostStateMachineEvent(SHOW_STATE); }),
                new FuncIntervalAction(() => { totalWinText.TextRenderer.Text = totalWinSum.ToCommaSeparatedString(); }));
        }

        private string GetWinState(Icon item)
        {
            // Mirrors GetDimmedState: types 3 and 4 get their own result styles and all others
            // share txt_result_0.
            switch (item.type)
            {
                case 3:
                    return "txt_result_1";
                case 4:
                    return "txt_result_2";
                default:
                    return "txt_result_0";
            }
        }

        private void SetItemText(ControlNode item, string text)
        {
            // Writes to every text node with id result under the item, not only the first.
            foreach (BitmapTextNode component in item.FindAllById<BitmapTextNode>(RESULT_KEY))
            {
                component.TextRenderer.Text = text;
            }
        }
        #endregion//EndGameAnimation
    }
}
