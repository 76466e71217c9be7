/*
 * Runs a pick bonus game: each pick turns a server response into round messages, spends one pick
 * and, on a non-positive value, wins back extra picks and advances a dove counter that sets the
 * animation values. Restore rebuilds the same messages from stored icons and user choices. In live
 * play, the pick that spends the last pick sends either a win-all or a finish reveal, then a
 * bonus-finished message and a move to round 1. A frame handler, hooked in Start and unhooked in
 * Dispose, sends a UserSelection message eight seconds after round 0 becomes ready following a
 * pick.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Slot.Events.TopPanelEvents;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;

namespace TelmeRia.Minigame
{
    public class MiniGame83 : MiniGamePluginV3.MiniGamePluginV3
    {
        #region Constants
        
        /// <summary>
        /// Selection indexes 0 to 4 count as left, 5 to 12 as center and 13 or more as right.
        /// </summary>
        private const int LeftMaxItemIndex = 4;
        private const int CenterMaxItemIndex = 12;
        /// <summary>
        /// A win-all needs the dove counter to pass this value, so four extra-pick wins are needed.
        /// </summary>
        private const int MaxDoveIndex = 3;
        /// <summary>
        /// Seconds added to the game's total time before the delayed UserSelection message is sent.
        /// </summary>
        private const int MessageDelayDuration = 8;
        private const int StartAvailablePicks = 3;
        
        #endregion
        
        #region Enums
        
        private enum DoveStartPosition
        {
            Left,
            Center,
            Right
        }
        
        private enum MessageState
        {
            None,
            Delay,
            ToShow,
            Showing
        }
        
        #endregion
        
        #region Variables
        
        /// <summary>
        /// Picks remaining: one is taken off for each pick and the picks won are added back.
        /// </summary>
        private int _countedPicks;
        /// <summary>
        /// Counts the extra-pick wins so far; each such pick reads it before it is incremented.
        /// </summary>
        private int _doveWinIndex;
        private const string DirectionPattern = "direction";
        /// <summary>
        /// Moves None to ToShow in OnRoundReady, ToShow to Delay on the next frame, and Delay to
        /// Showing once the delay has passed; OnUserSelection sets it back to None.
        /// </summary>
        private MessageState _messageState = MessageState.None;
        private bool _isDisposed;
        private bool _isUserSelected;
        /// <summary>
        /// Holds back BonusReveal while restored picks are replayed, until the first OnRoundReady
        /// clears it.
        /// </summary>
        private bool _isRestored;
        /// <summary>
        /// Absolute game time, in seconds, after which the delayed message is sent.
        /// </summary>
        private double _timeToShow;
        
        #endregion

        #region Constructor
        
        public MiniGame83(IGameService gameService, MinigameStartParams startParams, SlotsGame game) : base(83, gameService, startParams, game)
        {
        }
        
        #endregion
        
        #region Initialization methods
        
        protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse bonusMessage)
        {
            // Picks are reset before the base class uses the message.
            InitStartMessage(initMessage, bonusMessage);
            
            base.InitializeStartMessage(initMessage, bonusMessage);
        }
        
        private void InitStartMessage(IRoundMessage initMessage, BonusLevelResponse bonusMessage)
        {
            // Restore replays picks through ConvertResponseToMessage, which counts down from this
            // value, so it must be reset first.
            _countedPicks = StartAvailablePicks;
            
            initMessage.Picks = _countedPicks;
            initMessage.TotalWin = (int)bonusMessage.totalWin;
        }
        
        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
        {
            var initMessage = new RoundMessage(MessageResult.Success);
            InitStartMessage(initMessage, bonusMessage);
            
            var totalAmount = 0.0;
            
            // With no stored icons, restore returns only the start message.
            if (bonusMessage.icons != null && bonusMessage.icons.Count > 0)
            {
                _isUserSelected = true;
                _isRestored = true;
                
                // Reads userChoices at the same index as icons, so it needs at least as many
                // entries.
                for (var i = 0; i < bonusMessage.icons.Count; i++)
                {
                    // create new response model
                    var response = new BonusLevelResponse
                    {
                        levelAmount = (double)bonusMessage.icons[i],
                        userSelection = bonusMessage.userChoices[i]
                    };
                           
                    // Only positive values add to the running total, so extra-pick results keep it
                    // unchanged: icons 50, -2, 30 give amounts 50, 50, 80.
                    if (response.levelAmount > 0)
                    {
                        totalAmount += response.levelAmount;
                    }
                    
                    response.amount = totalAmount;
                    
                    foreach (var message in ConvertResponseToMessage(response, 0))
                    {
                        RestoreMessages.Add(message);
                    }
                }
                
                // A closing UserSelection message lets the restored game accept the next pick.
                RestoreMessages.Add(new RoundMessage(MessageResult.UserSelection));
            }

            return new NextRoundMessage(0, initMessage);
        }
        
        #endregion
        
        #region Public methods
        
        public override void Start()
        {
            base.Start();
            
            // Stop shows the top panel again.
            EventAggregator.SendMessageAsync(new TopPanelVisible(false));
            
            // Dispose removes this handler.
            MiniGameEngine.CurrentRound.Scene.Game.FramePulse.FramePulsate += GameOnFramePulsate;
        }
        
        public override void Stop()
        {
            base.Stop();
            
            EventAggregator.SendMessageAsync(new TopPanelVisible(true));
        }
        
        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response, int localSelection)
        {
            // Decremented first, so the message shows the picks left after this pick.
            _countedPicks--;
            var roundMessage = GetRoundMessage((int) response.amount, _countedPicks, (int) response.levelAmount, response.userSelection);
            SetDirection(roundMessage);
            
            // A positive value is a plain prize; zero or less is an extra-picks win.
            if (roundMessage.SelectedValue > 0)
            {
                roundMessage.Result = MessageResult.Result;
                yield return roundMessage;
            }
            else
            {
                // A value of -2 wins 2 picks: with 1 pick left after the decrement, the count
                // becomes 3.
                var picksWin = (int) Math.Abs(roundMessage.SelectedValue);
                
                roundMessage.SetValue("PicksLeft", _countedPicks);
                roundMessage.SetValue("PicksWin", picksWin);
                // The flip and doveIndex use the counter before the increment and bgStep uses it
                // after, so the first extra-pick win sends doveIndex 0 and bgStep 1.
                SetDoveFlip(roundMessage, response.userSelection, _doveWinIndex);
                roundMessage.SetValue("doveIndex", _doveWinIndex++);
                roundMessage.SetValue("bgStep", _doveWinIndex);
                
                string picksType;
                
                // do not collapse when restoring
                if (BonusGameState == BonusState.Restore)
                {
                    // Both branches add the won picks; only live play asks for the collapse
                    // animation and sets picks manually.
                    picksType = "default";
                    _countedPicks += picksWin;
                }
                else
                {
                    picksType = "show";
                    roundMessage.SetPicksManually = true;
                    _countedPicks += picksWin;
                }
                
                roundMessage.Picks = _countedPicks;
                roundMessage.SetValue("picksCollapse", picksType);
                
                roundMessage.Result = MessageResult.ResultWin;
                yield return roundMessage;
            }

            // The reveal is skipped during restore and for restored picks until the round is
            // ready.
            if (BonusGameState != BonusState.Restore && !_isRestored)
            {
                yield return new RoundMessage(MessageResult.BonusReveal);
            }
            
            // In live play, the pick that spends the last pick closes the level with the finish
            // messages and the move to round 1.
            if (BonusGameState != BonusState.Restore && _countedPicks <= 0)
            {
                // After four extra-pick wins the counter is 4 and 3 < 4, so every dove was found.
                var isWinAll = MaxDoveIndex < _doveWinIndex;

                if (isWinAll)
                {
                    var message = new RoundMessage(MessageResult.UnveilMultipliers)
                    {
                        TotalWin = (int) response.amount,
                        AllValues = response.icons.Cast<object>()
                    };
                    
                    yield return message;
                }
                else
                {
                    // Positive icons are marked dim_win and the others dim_bigwin.
                    var message = new RoundMessage(MessageResult.FinishLevel)
                    {
                        AllValues = response.icons.Cast<object>(),
                        States = response.icons.Select(x => x > 0 ? "dim_win" : "dim_bigwin")
                    };
                    
                    yield return message;
                }
                
                yield return new RoundMessage(MessageResult.BonusFinished);
                
                var nextMessage = GetFinishMessage(response);
                // The round 1 page is told whether the level ended in a win-all.
                nextMessage.SetValue("pageState", isWinAll ? "win" : "lose");
                
                yield return new NextRoundMessage(1, nextMessage);
            }
        }
        
        #endregion
        
        #region Dove Methods
        
        private void SetDirection(IRoundMessage roundMessage)
        {
            // Direction uses SelectionArgs.Index, while the flip uses the response's
            // userSelection.
            var itemPosition = GetItemPosition(roundMessage.SelectionArgs.Index);
            
            switch (itemPosition)
            {
                case DoveStartPosition.Left:
                    roundMessage.SetValue(DirectionPattern, "left");
                    break;
                
                case DoveStartPosition.Center:
                    roundMessage.SetValue(DirectionPattern, "center");
                    break;
                
                default:
                    roundMessage.SetValue(DirectionPattern, "right");
                    break;
            }
        }
        
        private DoveStartPosition GetItemPosition(int selectedItemIndex)
        {
            if (selectedItemIndex <= LeftMaxItemIndex)
            {
                return DoveStartPosition.Left;
            }
            
            if (selectedItemIndex <= CenterMaxItemIndex)
            {
                return DoveStartPosition.Center;
            }
            
            return DoveStartPosition.Right;
        }
        
        /// <summary>
        /// How late the flip changes depends on the start column: from the left it flips right at
        /// the second dove, from the center at the third, and from the right at the fourth; a
        /// center pick with dove index 1 gives left, with 2 gives right.
        /// </summary>
        private void SetDoveFlip(IRoundMessage roundMessage, int selectedItemIndex, int doveIndex)
        {
            var itemPosition = GetItemPosition(selectedItemIndex);
            
            switch (itemPosition)
            {
                case DoveStartPosition.Left:
                    roundMessage.SetValue("flip", doveIndex == 0 ? "left" : "right");
                    break;
                
                case DoveStartPosition.Center:
                    roundMessage.SetValue("flip", doveIndex < 2 ? "left" : "right");
                    break;
                
                default:
                    roundMessage.SetValue("flip", doveIndex < MaxDoveIndex ? "left" : "right");
                    break;
            }
        }
        
        #endregion
        
        public override void Dispose()
        {
            // Set first, so a frame callback that arrives during teardown returns early.
            _isDisposed = true;
            
            // The round or its scene may be absent, so the handler is removed only when it can be
            // reached.
            if (MiniGameEngine?.CurrentRound?.Scene != null)
            {
                MiniGameEngine.CurrentRound.Scene.Game.FramePulse.FramePulsate -= GameOnFramePulsate;
            }
            
            base.Dispose();
        }

        #region Event handlers
        
        protected override void OnUserSelection(object sender, SelectionEventArgs e)
        {
            _isUserSelected = true;
            // A new pick cancels any delayed message that is still pending.
            _messageState = MessageState.None;
            
            base.OnUserSelection(sender, e);
        }
        
        protected override void OnRoundReady(object sender, RoundReadyEventArgs e)
        {
            // Armed only in round 0, after a pick or a restore with history, and not while the
            // state is still Restore.
            if (MiniGameEngine.CurrentRoundIndex == 0 && _isUserSelected && BonusGameState != BonusState.Restore)
            {
                _messageState = MessageState.ToShow;
            }
            
            // Later picks then send BonusReveal again.
            _isRestored = false;
        }

        private void GameOnFramePulsate(float gameTime)
        {
            // Idle, already shown or disposed: nothing to do on this frame.
            if (_messageState == MessageState.None || _messageState == MessageState.Showing || _isDisposed)
            {
                return;
            }
            
            var totalSeconds = Scene.Game.TotalTime.TotalSeconds;
            
            switch (_messageState)
            {
                case MessageState.Delay:
                    
                    // If round 0 becomes ready at 100 s, the next frame sets the target to 108 s,
                    // and the first frame after that sends the message once.
                    if (_timeToShow < totalSeconds)
                    {
                        _messageState = MessageState.Showing;
                        MiniGameEngine.ProceedMessage(new RoundMessage(MessageResult.UserSelection), false);
                    }
                    
                    break;
                
                case MessageState.ToShow:
                    // Arming takes one frame, so the delay counts from the first frame after the
                    // round is ready.
                    _timeToShow = totalSeconds + MessageDelayDuration;
                    _messageState = MessageState.Delay;
                    break;
            }
        }
        
        #endregion
    }
}
