/*
 * Drives a 30-pick collection minigame on MiniGamePluginV3. A MiniGame101WinProgress counts hits
 * on four symbols and scales four prize values by the current multiplier. Each response is read
 * into that progress object and turned into a Start message followed by a result message carrying
 * symbol, step and value data. Once the bonus state is saved data, a finish sequence follows.
 * Restore first initializes progress, then replays the saved icons and choices through the same
 * conversion. Start and Stop also hide and show the top panel.
 */
using System.Collections.Generic;
using System.Linq;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;
using TelmeRia.Slot.Events.TopPanelEvents;
using TelmeRia.Minigame.MiniGamePluginV3;
using Slots.Common.SlotMachine.MiniGame;

namespace TelmeRia.Minigame.Minigame.MiniGame101
{
    public class MiniGame101 : MiniGamePluginV3.MiniGamePluginV3
    {
        /// <summary>
        /// Shared by start, restore and every round; Readin only adds to its counters, so each
        /// response should be read exactly once.
        /// </summary>
        private readonly MiniGame101WinProgress _progress = new MiniGame101WinProgress(4);
        public MiniGame101(IGameService gameService, MinigameStartParams startParams, int miniGameId, SlotsGame game)
            : base(miniGameId, gameService, startParams, game)
        {
        }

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

        protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse response)
        {
            _progress.Initialize(response);
            initMessage.Picks = 30;
            initMessage.AllValues = _progress.GetValues().Cast<object>();
        }

        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse restore)
        {
            var m = new RoundMessage(MessageResult.Start);
            InitializeStartMessage(m, restore);
            var multipliers = restore.GetAdditionalValueList<int>("MULTIPLIERS");
            var choices = restore.GetAdditionalValueList<int>("RESTORE_CHOISES");
            var values = restore.GetAdditionalValueList<int>("RESTORE_ICONS");

            // Without saved icons or choices there is nothing to replay, so only the start message
            // is returned, in the default state.
            if (values == null || choices == null)
            {
                return new NextRoundMessage((int) BaseRestoreState.Default, m);
            }

            int currentMultiplayer = 1;
            // Index of the next saved multiplier to apply; -1 means none were saved.
            int next = multipliers != null && multipliers.Count > 0 ? 0 : -1;

            for (int i = 0; i < values.Count; i++)
            {
                // Each negative icon moves on to the next saved multiplier while any remain. For
                // example, multipliers [2,3] with icons [1,-1,2,-1,-1] give multipliers 1, 2, 2,
                // 3, 3.
                if (values[i] < 0 && next >= 0 && next < multipliers.Count)
                {
                    currentMultiplayer = multipliers[next++];
                }

                // choices must be at least as long as values, or the indexing fails.
                var response = new BonusLevelResponse
                {
                    levelAmount = values[i],
                    userSelection = choices[i],
                    multiplayer = currentMultiplayer
                };

                RestoreMessages.AddRange(ConvertResponseToMessage(response, response.userSelection));
            }

            return new NextRoundMessage((int) BaseRestoreState.Restore, m);
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response, int localSelection)
        {
            // Readin updates the step counts and the multiplier before the values and steps are
            // read, so this message already shows the pick's effect.
            var win = (MiniGame101WinResult)_progress.Readin(response);
            List<int> values = _progress.GetValues();
            List<int> steps = _progress.GetSteps();
            var message = new RoundMessage(win.Type)
            {
                SelectionArgs = GetSelectionArgs(response.userSelection),
                AllValues = values.Cast<object>()
            };
            message.SetValue("WinId", win.Id)
            .SetValue("WinResult", win.Name)
            .SetValue("WinStep", _progress.GetStep(win))
            .SetValue("WinProgress", steps)
            .SetValue("WheelValue", values[0])
            .SetValue("AnchorValue", values[1])
            .SetValue("WhalerValue", values[2])
            .SetValue("WhaleValue", values[3])
            .SetValue("WinState",  steps.Any(x => x > 2) 
                ? "play" 
                : "default");
            
            yield return new RoundMessage(MessageResult.Start);

            yield return message;

            if (BonusGameState == BonusState.SavedData)
            {
                yield return new RoundMessage(MessageResult.Finish)
                {
                    AllValues = response.icons.Select(MiniGame101WinResult.Parse).Select(x => (object)x.Id),
                    OtherValues = steps.Select(x => x < 4 ? "default" : "show")
                };
                yield return new NextRoundMessage((int)BaseRestoreState.Finish, GetFinishMessage(response));
            }
        }

        protected override IRoundMessage GetFinishMessage(BonusLevelResponse response, string formula = null)
        {
            var message = base.GetFinishMessage(response, formula);
            var stepsValue = _progress.GetSteps();
            // The result is a win only if every symbol has at least four hits; steps [4,5,4,3]
            // give lose.
            message.SetValue("WinType", stepsValue.Any(x => x < 4) ? "lose" : "win");
            return message;
        }
    }
}
