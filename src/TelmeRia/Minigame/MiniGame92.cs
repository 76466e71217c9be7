/*
 * Runs a 16-item pick bonus in which each pick advances one of four persons or, on a zero,
 * advances all of them. ConvertResponseToMessage turns each pick into a round message and keeps
 * per-person step counts in _winSteps. When the server reports the bonus over, persons whose count
 * reached four are announced as winners, and the finish sequence moves to round 2. InitStart fills
 * the opening message from the server's value list, which is also kept to judge a mega win. A
 * restore replays stored picks through the same conversion, then OnRoundReady starts the resumed
 * round once. Start and Stop hide and reshow the top panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Shared;

using Monosyne.Actions;
using Monosyne.Scene.V3;

using ReelsEngine.V2ToV3Migration;

using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Helpers;
using Slots.Common.Machines;
using Slots.Common.Slot;

using MinigameEngine.Core.Messaging;
using MinigameEngine.CoreInterfaces;
using MinigameEngine.Infrastructure.Messaging;

using TelmeRia.Slot.Events.TopPanelEvents;

namespace TelmeRia.Minigame
{
    public class MiniGame92 : MiniGamePluginV3.MiniGamePluginV3
    {
        //
        // Constants
        //

        private const string PersonsIndexesPattern = "personsIndexes";
        private const int PersonsCount = 4;
        private const int ItemsCount = 16;

        //
        // Fields
        //

        private int[] _values;
        /// <summary>
        /// Set by a restore that replays picks, and cleared by the next OnRoundReady.
        /// </summary>
        private bool _isRestored;
        /// <summary>
        /// Step count per person; each pick adds one to a single person or, on a zero, to all four.
        /// </summary>
        private readonly int[] _winSteps = new int[PersonsCount];

        //
        // Ctor
        //

        public MiniGame92(IGameService gameService, MinigameStartParams startParams, SlotsGame game)
            : base(92, gameService, startParams, game)
        {}

        //
        // Methods
        //

        public override void Start()
        {
            base.Start();
            EventAggregator.SendMessageAsync(new TopPanelVisible(false));
        }

        public override void Stop()
        {
            base.Stop();
            EventAggregator.SendMessageAsync(new TopPanelVisible(true));
        }

        // || Protected, virtual

        protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse bonusMessage)
        {
            // InitStart runs first so _values is filled before any pick is converted.
            InitStart(initMessage, bonusMessage);
            base.InitializeStartMessage(initMessage, bonusMessage);
        }
        
        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
        {
            RoundMessage startMessage = new RoundMessage(MessageResult.Internal);
            InitStart(startMessage, bonusMessage);
            // RESTORE_ICONS and RESTORE_CHOISES are parallel lists of past pick results and chosen
            // indexes. They are replayed only when both exist, are non-empty and match in length.
            List<int> winValues = bonusMessage.GetAdditionalValueList<int>("RESTORE_ICONS");
            List<int> correctValues = bonusMessage.GetAdditionalValueList<int>("RESTORE_CHOISES");
            if (winValues != null && correctValues != null && winValues.Count > 0 && correctValues.Count == winValues.Count)
            {
                _isRestored = true;
                for (int i = 0; i < winValues.Count; i++)
                {
                    // This response has no icons, so ConvertResponseToMessage takes the step from
                    // levelAmount and rebuilds _winSteps as live play did.
                    BonusLevelResponse response = new BonusLevelResponse {
                        levelAmount = winValues[i],
                        userSelection = correctValues[i]
                    };
                    foreach (IMessageCore message in ConvertResponseToMessage(response, 0))
                    {
                        RestoreMessages.Add(message);
                    }
                }
                // Round 1 resumes play; with nothing to replay, the game opens at round 0.
                return new NextRoundMessage(1, startMessage);
            }
            return new NextRoundMessage(0, startMessage);
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(
            BonusLevelResponse response, int localSelection)
        {
            // When icons are present, the result comes from the chosen index; otherwise
            // levelAmount carries it. A result of 0 advances all persons, and 1 to 4 names a
            // single person.
            int winStep = (int)(response.icons?[response.userSelection] ?? (int)response.levelAmount);
            var workMessage = GetRoundMessage(0, 0, winStep, response.userSelection);
            if (winStep == 0)
            {
                workMessage.Result = MessageResult.Fail;
                workMessage.SetValue(PersonsIndexesPattern, Enumerable.Range(0, PersonsCount));
                // A copy is sent so the shown counts stay those before this pick. For example, [1,
                // 0, 2, 0] is sent, then the counts become [2, 1, 3, 1].
                workMessage.SetValue("winSteps", new List<int>(_winSteps));
                for (int i = 0; i < _winSteps.Length; i++)
                {
                    ++_winSteps[i];
                }
            }
            else
            {
                workMessage.Result = MessageResult.Result;
                // A winStep of 3 selects person 2, and the message carries that person's count
                // before it is incremented.
                int fairPerson = winStep - 1;
                workMessage.SetValue("personIndex", fairPerson);
                workMessage.SetValue("winStep", _winSteps[fairPerson]);
                ++_winSteps[winStep - 1];
            }
            workMessage.DynamicActions.Add("ResetParticle", ResetParticle());
            yield return workMessage;
            if (BonusGameState == BonusState.OutOfGame)
            {
                List<int> winIndexes = new List<int>();
                for (int i = 0; i < _winSteps.Length; i++)
                {
                    // A person wins when its count equals PersonsCount, i.e. four steps.
                    if (_winSteps[i] == PersonsCount)
                    {
                        winIndexes.Add(i);
                    }
                }
                RoundMessage winResultMessage = new RoundMessage(MessageResult.BonusWin);
                winResultMessage.SetValue("winPersons", winIndexes);
                yield return winResultMessage;
                if (response.icons != null)
                {
                    yield return new RoundMessage(MessageResult.FinishManager)
                    {
                        AllValues = response.icons.Cast<object>()
                    };
                }
                yield return new RoundMessage(MessageResult.Finish);
                // An amount at or above the largest value in the start list is shown as a mega
                // win.
                int maxValue = _values.Max();
                bool isEpicWin = response.amount >= maxValue;
                IRoundMessage finalMessage = GetFinishMessage(response, GetFormula(response));
                finalMessage.SetValue("winState", !isEpicWin ? "win" : "mega_win");
                // Round 2 shows the finish screen.
                yield return new NextRoundMessage(2, finalMessage);
            }
        }

        // || Private

        private void InitStart(IRoundMessage initMessage, BonusLevelResponse bonusMessage)
        {
            // _values is kept for the mega-win check at the end of the game.
            _values = bonusMessage.values.ToArray();
            initMessage.Picks = ItemsCount;
            initMessage.AllValues = bonusMessage.values.Cast<object>();
            initMessage.SetValue("ResultsIndexes", Enumerable.Range(0, bonusMessage.values.Count));
        }

        private AbstractAction ResetParticle()
        {
            return new FuncIntervalAction(() => {
                // Runs as a scene action that resets every particle under the win_anim node, so
                // the effect replays for this pick.
                ControlNode coinsPlacaholder = MiniGameEngine.CurrentRound.Scene.FindById<ControlNode>("win_anim");
                foreach (ParticleNode particle in coinsPlacaholder.FindByType<ParticleNode>())
                {
                    particle.Reset();
                }
            }, true);
        }

        protected override void OnRoundReady(object sender, RoundReadyEventArgs e)
        {
            // The flag is cleared first, so only the round resumed by a restore is started here.
            if (_isRestored)
            {
                _isRestored = false;
                MiniGameEngine.CurrentRound.Start();
            }
        }

        private string GetFormula(BonusLevelResponse response)
        {
            // Reads "multiplier X bet = win"; for example, totalWin 500 and totalbet 50 give 10 X
            // 50 = 500 before StringFormater formats the numbers.
            return 
                $"{StringFormater.StringSeparatedByCommaFromNumber((double)response.totalWin / response.totalbet)} X {StringFormater.StringSeparatedByCommaFromNumber((double)response.totalbet)} = {StringFormater.StringSeparatedByCommaFromNumber(response.totalWin)}";
        }
    }
}
