/*
 * Runs a progressive pick bonus on six rows of buttons. The player picks one button per row and
 * moves down a row until the server reports the rule finished. The UI works with global button
 * ids, while the server receives and returns positions within the current row, so every message
 * converts between the two through Buttons. Several fields carry state between calls.
 * _currentLineId is the active row. _disabledOnStartButtons is set by InitializeStartMessage or
 * CreateRestoreMessages, and BlockButtons sends it once the first real round is ready. Each reveal
 * groups values by their sign as wins or losses and formats them through FormatWin.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Shared.Slot;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;
using Slots.Common.Utils;

namespace TelmeRia.Minigame.MiniGame158 {
    public class MiniGame158 : MiniGamePluginV3.MiniGamePluginV3 {
        /// <summary>
        /// One pick per round, set on the start message.
        /// </summary>
        private const int PickCount = 1;
        private const string WelcomeSoundStatePattern = "sound_{0}";
        private readonly int _bonusId;
        private readonly IList<int> _notStartButtons;
        private readonly IList<int> _notSelectedIndexes;
        private readonly MiniGame158Helper _helper;

        private int _currentLineId;
        private IList<int> _disabledOnStartButtons;
        private IButtonLineSet _buttons;
        private bool _isButtonsDisabled;

        /// <summary>
        /// Built lazily on first use. The constructor calls it, so an overriding CreateButtons runs
        /// before a subclass's own constructor body and must not rely on that subclass's fields.
        /// </summary>
        private IButtonLineSet Buttons =>
            _buttons ?? (_buttons = new ButtonLineSet(CreateButtons()));

        public MiniGame158(IGameService gameService, MinigameStartParams startParams, SlotsGame game, int gameId = 158)
            : base(gameId, gameService, startParams, game) {
            _helper = new MiniGame158Helper(startParams.ProgressiveBonus.BonusId);
            _bonusId = startParams.ProgressiveBonus.BonusId;
            // Starts with every global id. _notStartButtons is every id outside row 0, which means
            // all rows but the first are inactive at the start.
            _notSelectedIndexes = Enumerable.Range(0, Buttons.Count).ToList();
            _notStartButtons = _notSelectedIndexes.Except(Buttons.GetButtonsOnLine(0)).ToList();
        }

        protected virtual List<IButtonSet> CreateButtons() {
            // Six button sets whose numbers run from 0 to 23. Buttons.Count and every id lookup
            // depend on this layout.
            return new List<IButtonSet> {
                new ButtonSet(0, 0, 4),
                new ButtonSet(1, 5, 9),
                new ButtonSet(2, 10, 13),
                new ButtonSet(3, 14, 17),
                new ButtonSet(4, 18, 20),
                new ButtonSet(5, 21, 23)
            };
        }

        protected override void OnRoundReady(object sender, RoundReadyEventArgs e) {
            base.OnRoundReady(sender, e);
            // Intro results are skipped, which includes the Intro message that BlockButtons itself
            // sends. The flag makes the block happen only once.
            if (_isButtonsDisabled || e.RoundContext.Result == MessageResult.Intro) {
                return;
            }

            // After a restore, the current round is started before the buttons are blocked.
            if (e.RoundContext.Result == MessageResult.RestoreBonus) {
                MiniGameEngine.CurrentRound.Start();
            }

            _isButtonsDisabled = true;
            BlockButtons();
        }

        private void BlockButtons() {
            var message = new RoundMessage(MessageResult.Bonus) {
                Result = MessageResult.Intro,
                Force = true
            };
            // This is null if neither InitializeStartMessage nor CreateRestoreMessages ran first.
            message.SetValue("inactiveIndexes", _disabledOnStartButtons);
            MiniGameEngine.ProceedMessage(message, false);
        }

        protected override string GetConfigFileName() {
            return "progressive/config.xml";
        }

        protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse bonusMessage) {
            base.InitializeStartMessage(initMessage, bonusMessage);
            // For example, bonus id 3 gives "sound_3".
            initMessage.SetValue("welcomeSoundState", string.Format(WelcomeSoundStatePattern, _bonusId));
            initMessage.Picks = PickCount;

            SetActiveValues(initMessage, Buttons.GetButtonsOnLine(0), _notStartButtons);
            // A fresh start always resumes at row 0.
            _currentLineId = 0;
            _disabledOnStartButtons = _notStartButtons;
        }

        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage) {
            var message = new RoundMessage(MessageResult.Bonus) { Result = MessageResult.RestoreBonus };

            // Missing choices or icons are treated as empty lists, so a restore without history
            // resumes on row 0.
            var currentSelection = bonusMessage.userChoices ?? new List<int>();
            var icons = GetIconsValues(bonusMessage) ?? new List<long>();

            List<int> passedIndexes;
            List<int> selectedIndexes;

            if (currentSelection.Count > 0) {
                // Each stored choice used up one row, so the number of choices is the row to
                // resume on. For example, two choices resume on row 2.
                _currentLineId = currentSelection.Count;
                foreach (var selectedItem in currentSelection) {
                    _notSelectedIndexes.Remove(selectedItem);
                }
            }

            // Icons are indexed by their position in the list: three icons give passedIndexes [0,
            // 1, 2].
            passedIndexes = icons.Count > 0 ? Enumerable.Range(0, icons.Count).ToList() : new List<int>();

            var passedValues = new List<string>();
            passedValues.AddRange(icons.Select((v, i) => FormatWin(i, v, bonusMessage.values)));

            // The i-th choice is a position on row i. For example, choices [3, 1] become
            // GetButtonId(0, 3) and GetButtonId(1, 1).
            selectedIndexes = currentSelection.Count > 0
                ? currentSelection.Select((v, i) => Buttons.GetButtonId(i, v)).ToList()
                : new List<int>();
            
            message.SetValue("selectedIndexes", selectedIndexes);
            message.SetValue("passedIndexes", passedIndexes);
            message.SetValue("passedValues", passedValues);
            SetIndexes(message, passedIndexes, icons);

            message.SetValue("zoneId", _currentLineId);
            var buttonsOnLine = Buttons.GetButtonsOnLine(_currentLineId).ToList();
            message.SelectionArgs = new SelectionEventArgs(passedIndexes);
            RestoreMessages.Add(message);

            // Every button outside the resume row is disabled. BlockButtons later resends this
            // list.
            var disabledButtons = Enumerable.Range(0, Buttons.Count).Except(buttonsOnLine).ToList();
            var startMessage = new RoundMessage(MessageResult.Bonus) {
                Result = MessageResult.RestoreEmptyBonus,
                Picks = 0
            };
            startMessage.SetValue("welcomeSoundState", string.Format(WelcomeSoundStatePattern, 0));
            SetActiveValues(startMessage, buttonsOnLine, disabledButtons);
            _disabledOnStartButtons = disabledButtons;

            // Picks is 0 and the start animation is off because the player is resuming rather than
            // starting.
            return new NextRoundMessage(0, startMessage) {PlayStartAnimation = false};
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response, int localSelection) {
            var userSelection = response.userSelection;
            var selectedIndex = Buttons.GetButtonId(_currentLineId, userSelection);
            var icons = GetIconsValues(response);

            // A single icon is the picked value itself. Otherwise the picked value is the icon at
            // the player's row position.
            var iconValue = icons.Count > 1 ? icons[userSelection] : icons[0];

            _notSelectedIndexes.Remove(selectedIndex);
            // These are the other buttons on the current row, revealed alongside the pick.
            var notSelectedIndexes = Buttons.GetButtonsOnLine(_currentLineId).Except(new[] { selectedIndex }).ToList();

            var notSelectedValues = new List<long>();
            var winValues = new List<string>();
            foreach (var groupIndex in notSelectedIndexes) {
                // The global id is turned back into a row position so it can index icons. This
                // assumes icons holds one value per position on the row.
                var localGroupIndex = Buttons.GetButtonIndex(groupIndex);
                var icon = icons[localGroupIndex];
                notSelectedValues.Add(icon);
                winValues.Add(FormatWin(localGroupIndex, icon, response.values));
            }

            // Captured before the row advances. SelectionArgs therefore point at the row just
            // played, while zoneId and activeIndexes point at the next row.
            var winIndexes = Buttons.GetButtonsOnLine(_currentLineId);
            // On finish the row stays put, so the final message still refers to the last row
            // played.
            if (BonusGameState != BonusState.RuleFinished) {
                _currentLineId += 1;
            }

            var message = new RoundMessage(MessageResult.Bonus) {
                Result = BonusGameState == BonusState.RuleFinished ? MessageResult.BonusFinished : MessageResult.BonusSelection
            };

            message.SetValue("selectedIndex", selectedIndex);
            message.SetValue("selectedValue", FormatWin(userSelection, iconValue, response.values));
            message.SetValue("notSelectedIndexes", notSelectedIndexes);
            message.SetValue("notSelectedValues", winValues);
            SetIndexes(message, notSelectedIndexes, notSelectedValues);

            message.SetValue("zoneId", _currentLineId);

            SetActiveValues(message, Buttons.GetButtonsOnLine(_currentLineId));
            message.SelectionArgs = new SelectionEventArgs(winIndexes);

            yield return message;

            // Because this is an iterator, these extra messages and SendProgressiveCompletedEvent
            // happen only when the caller enumerates past the first message.
            if (BonusGameState == BonusState.RuleFinished) {
                var finishMessage = GetFinishMessage(response);
                yield return new RoundMessage(MessageResult.Bonus) {Result = MessageResult.BonusRuleFinished};
                yield return GetLastRoundMessage(response, finishMessage);

                SendProgressiveCompletedEvent();
            }
        }

        protected virtual List<long> GetIconsValues(BonusLevelResponse bonusMessage) {
            return bonusMessage.icons;
        }

        protected virtual INextRoundMessage GetLastRoundMessage(BonusLevelResponse response, IRoundMessage finishMessage) {
            return new NextRoundMessage(MiniGameEngine.LastRoundIndex, finishMessage);
        }

        private void SetActiveValues(IRoundMessage message, IList<int> activeIndexes, IList<int> inactiveIndexes = null) {
            message.SetValue("activeIndexes", activeIndexes);
            if (inactiveIndexes != null) {
                message.SetValue("inactiveIndexes", inactiveIndexes);
            }
        }

        private void SetIndexes(IRoundMessage message, IList<int> indexes, IList<long> values) {
            // Values pass through IsWin and IsLose, so a zero lands in neither list.
            message.SetValue("notSelectedWinIndexes", _helper.GetIndexesByCondition(indexes, values, x => IsWin(x)));
            message.SetValue("notSelectedLooseIndexes", _helper.GetIndexesByCondition(indexes, values, x => IsLose(x)));
        }

        protected virtual bool IsWin(long value) {
            return value > 0;
        }

        protected virtual bool IsLose(long value) {
            return value < 0;
        }

        protected override Task SendSelectionRequestAsync(int selection) {
            // The UI hands in a global id. The server receives that button's position within its
            // row.
            return base.SendSelectionRequestAsync(Buttons.GetButtonIndex(selection));
        }

        protected virtual bool IsMultiplier(int index, long value, List<int> multiplierIndexes) {
            // Negative values count as multipliers except when the bonus id is 1. The
            // multiplierIndexes argument is not read here.
            return value < 0 && _bonusId != 1;
        }

        protected virtual string FormatWin(int index, long value, List<int> multiplierIndexes) {
            var abs = System.Math.Abs(value);
            // For example, -5 becomes "x5" when the bonus id is not 1. Otherwise the absolute
            // value is passed to ToShortenedString.
            return IsMultiplier(index, value, multiplierIndexes) ? $"x{abs}" : abs.ToShortenedString();
        }
    }
}
