/*
 * Shows the bet-choice popup, with one button per denomination and price labels for the paytable
 * icons. PostInitialize reads the bet manager, builds a BetInfo for each bet id and an IconInfo
 * for each icon found in the scene, and writes the button captions. It then either cycles the idle
 * animation through every bet or highlights the bet currently set. When a button is pressed, the
 * price labels are refreshed and the reset and selection animations are awaited in order. Only
 * after that is the chosen bet stored in the bet manager, a BetChanged message sent and the popup
 * closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Shared;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot.Events.BetEvents;
using Slots.Common;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot125.Popups
{
    [SlotResource("slot/popups/choosebet/scene.object")]
    internal class Slot125BetSelectionPopup : PopupV3Layout<Monosyne.Unit>
    {
        #region Templates

        /// <summary>
        /// The {0} templates take 1-based scene indexes, obtained by adding IdCorrection to a
        /// 0-based position.
        /// </summary>
        private const string IconTemplate = "icon{0}";
        private const string IconTextTemplate = "txt{0}";

        private const string ButtonTemplate = "play{0}";
        private const string ButtonAnimationTemplate = "play{0}_video";

        private const string IconPriceTemplate = "{0}";
        private const string BetTemplate = "BET {0}";

        /// <summary>
        /// UpdateIconsTexts divides the paytable price times the bet by this value.
        /// </summary>
        private const double ICON_PRICE_DIVIDER = 1000;

        #endregion

        public GameComponent SceneObject => this;

        /// <summary>
        /// Scene node names start at 1, so denomination 0 maps to "play1" and "play1_video", and
        /// text slot 0 maps to "txt1".
        /// </summary>
        protected virtual int IdCorrection => 1;

        private readonly List<IconInfo> _icons = new List<IconInfo>();

        private GameFeatureManager _betManager;
        private IEventAggregator _eventAggregator;
        protected ActionActivator _actionActivator;
        private ActionLauncher _actionLauncher;
        protected readonly List<BetInfo> _bets = new List<BetInfo>();

        public Slot125BetSelectionPopup(ControlNode node)
            : base(node)
        {
        }

        /// <summary>
        /// The order matters here. The three bet steps all depend on _bets, and both start branches
        /// call UpdateIconsTexts, which reads _icons, so bets and icons must be prepared first.
        /// </summary>
        public virtual void PostInitialize(MachineEnvironment machineEnvironment, Dictionary<int, List<List<int>>> payTables, IList<int> betIds, bool showIdleAnimation)
        {
            _betManager = machineEnvironment.BetManager;
            _eventAggregator = machineEnvironment.EventAggregator;

            _actionActivator = new ActionActivator(machineEnvironment.Game.FramePulse);
            _actionLauncher = new ActionLauncher(machineEnvironment.Game.FramePulse);

            PrepareBets(betIds);
            UpdateBetsTexts();
            SubscribeBetsButtons();

            PrepareIcons(payTables);

            if (showIdleAnimation)
                StartIdleAnimation();
            else
                FindAndSetCurrentDenomination();
        }

        /// <summary>
        /// The index into betIds becomes the DenominationId, which later picks the matching row of
        /// each icon's Prices.
        /// </summary>
        private void PrepareBets(IList<int> betIds)
        {
            var holder = FindById<GameComponent>("buttons_plays");
            for (var denominationId = 0; denominationId < betIds.Count; denominationId++)
                _bets.Add(GetBetInfo(denominationId, betIds[denominationId], holder));
        }

        /// <summary>
        /// Each button's caption shows the total bet, which is the per-line bet times LinesCount.
        /// For example, a bet of 20 on 25 lines shows 500.
        /// </summary>
        private BetInfo GetBetInfo(int denominationId, int betId, GameComponent holder)
        {
            var bet = _betManager.GetBetValue(betId);
            var totalBet = bet * _betManager.LinesCount;

            var button = holder.FindById<GameComponent>(string.Format(ButtonTemplate, denominationId + IdCorrection));
            var text = button.FindById<GameComponent>("bet_txt");

            var animationsHolder = holder.FindById<GameComponent>(string.Format(ButtonAnimationTemplate, denominationId + IdCorrection));
            var idleAnimation = animationsHolder.GetAnimation("show");
            var selectionAnimation = animationsHolder.GetAnimation("show_win");
            var resetAnimation = animationsHolder.GetAnimation("default");

            return new BetInfo
            {
                DenominationId = denominationId,
                BetId = betId,
                Bet = bet,
                TotalBet = totalBet,

                Button = button,
                Text = text,

                IdleAnimation = idleAnimation,
                SelectionAnimation = selectionAnimation,
                ResetAnimation = resetAnimation
            };
        }

        private void UpdateBetsTexts()
        {
            foreach (var bet in _bets)
                bet.Text.GetFormattedTextLine().Text = string.Format(BetTemplate, bet.TotalBet.ToShortenedString());
        }

        /// <summary>
        /// Each lambda captures its own foreach variable, so every button reports its own bet.
        /// </summary>
        private void SubscribeBetsButtons()
        {
            foreach (var bet in _bets)
                bet.Button.SubscribeOnClicked(() => OnBetButtonPressed(bet));
        }

        /// <summary>
        /// The dictionary key is an icon id, used to find "icon{id}". Icons without a matching
        /// holder or with missing text slots are skipped, not added.
        /// </summary>
        private void PrepareIcons(Dictionary<int, List<List<int>>> payTables)
        {
            foreach (var payTable in payTables)
            {
                var icon = GetIconInfo(payTable.Key, payTable.Value);
                if (icon != null)
                    _icons.Add(icon);
            }
        }

        /// <summary>
        /// The number of text slots is taken from the first price row, so Prices needs at least one
        /// row, since First throws on an empty list. If any "txt{n}" node is missing, the whole
        /// icon is dropped.
        /// </summary>
        private IconInfo GetIconInfo(int id, List<List<int>> prices)
        {
            var holder = FindById<GameComponent>(string.Format(IconTemplate, id));
            if (holder == null)
                return null;

            var info = new IconInfo
            {
                Id = id,
                Prices = prices,
                Text = new GameComponent[prices.First().Count]
            };

            for (var i = 0; i < prices.First().Count; i++)
                info.Text[i] = holder.FindById<GameComponent>(string.Format(IconTextTemplate, i + IdCorrection));

            if (info.Text.Any(x => x == null))
                return null;

            return info;
        }

        /// <summary>
        /// Rows of Prices are indexed by denomination and columns by text slot. For example, a
        /// price of 500 at a bet of 20 shows 500 * 20 / 1000 = 10. A row longer than the first row
        /// would overrun Text.
        /// </summary>
        private void UpdateIconsTexts(int denominationId, double bet)
        {
            foreach (var icon in _icons)
            {
                var prices = icon.Prices[denominationId];
                for (var index = 0; index < prices.Count; index++)
                    icon.Text[index].GetFormattedTextLine().Text = string.Format(IconPriceTemplate, (prices[index] * bet / ICON_PRICE_DIVIDER).ToShortenedString());
            }
        }

        /// <summary>
        /// This path is used when no idle cycle is shown. It matches the bet manager's current
        /// feature id against the bet ids. If nothing matches, it falls back to the last bet, which
        /// needs _bets to be non-empty, and then loops only that bet's show animation.
        /// </summary>
        protected virtual void FindAndSetCurrentDenomination()
        {
            var feature = _betManager.Feature;

            var betId = feature.Id;
            var lastBet = _bets.FirstOrDefault(x => x.BetId == betId) ?? _bets.Last();

            UpdateIconsTexts(lastBet.DenominationId, lastBet.Bet);

            _actionActivator.Action = new RepeatInterval(lastBet.IdleAnimation);
            _actionActivator.Start();
        }

        private void StartIdleAnimation()
        {
            _actionActivator.Action = new RepeatInterval(CreateIdleAnimation());
            _actionActivator.Start();
        }

        /// <summary>
        /// Bets are visited from the last to the first. Each one refreshes the icon prices for its
        /// denomination, plays "show" and then "default", and the whole series repeats through
        /// StartIdleAnimation. The loop copies the bet into a local so that each FuncIntervalAction
        /// keeps its own bet rather than the shared index.
        /// </summary>
        private AbstractIntervalAction CreateIdleAnimation()
        {
            var actions = new List<AbstractIntervalAction>();
            for (var index = _bets.Count - 1; index >= 0; index--)
            {
                var bet = _bets[index];
                actions.Add(new FuncIntervalAction(() => UpdateIconsTexts(bet.DenominationId, bet.Bet)));
                actions.Add(bet.IdleAnimation);
                actions.Add(bet.ResetAnimation);
            }

            return new SeriesAction(actions);
        }

        /// <summary>
        /// Every bet's reset animation runs in parallel with a step that makes all buttons
        /// untouchable, so a second bet can't be picked while the selection plays.
        /// </summary>
        private AbstractIntervalAction CreateResetAnimation()
        {
            var actions = new List<AbstractIntervalAction>();
            _bets.ForEach(bet => actions.Add(bet.ResetAnimation));
            actions.Add(new FuncIntervalAction(() => _bets.ForEach(x => x.Button.SetButtonsTouchability(false))));

            return new ParallelInterval(actions);
        }

        /// <summary>
        /// The repeating idle or highlight action is stopped first, so it can't overwrite the price
        /// labels that were just set. The bet is applied only after both animations finish.
        /// </summary>
        private async void OnBetButtonPressed(BetInfo bet)
        {
            _actionActivator.Stop();

            UpdateIconsTexts(bet.DenominationId, bet.Bet);
            await _actionLauncher.StartActionAsync(CreateResetAnimation());

            await _actionLauncher.StartActionAsync(bet.SelectionAnimation);

            SetBet(bet.BetId);

            ClosePopup();
        }

        /// <summary>
        /// FeatureValue and TotalFeatureValue are read after SetFeatureId, so the message carries
        /// the values of the new bet.
        /// </summary>
        private void SetBet(int betId)
        {
            _betManager.SetFeatureId(betId);
            _eventAggregator.SendMessage(new BetChanged(_betManager.FeatureValue, _betManager.TotalFeatureValue));
        }

        private void ClosePopup()
        {
            Close();
        }

        /// <summary>
        /// The launcher exists only after PostInitialize has run, which is why the call is
        /// null-conditional.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
                _actionLauncher?.Dispose();
        }

        /// <summary>
        /// BetId is the bet manager's feature id, while DenominationId is the position in the bet
        /// list. Bet is the per-line value, and TotalBet is Bet times LinesCount.
        /// </summary>
        protected class BetInfo
        {
            public int DenominationId;
            public int BetId;
            public double Bet;
            public double TotalBet;

            public GameComponent Button;
            public GameComponent Text;

            public AbstractIntervalAction IdleAnimation;
            public AbstractIntervalAction SelectionAnimation;
            public AbstractIntervalAction ResetAnimation;
        }

        private class IconInfo
        {
            public int Id;
            public List<List<int>> Prices;
            public GameComponent[] Text;
        }
    }
}
