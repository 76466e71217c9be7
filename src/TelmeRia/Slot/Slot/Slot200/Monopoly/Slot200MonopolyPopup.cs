/*
 * Drives a board game popup with a cursor on fields 0 to 15, a dice and per-field prize labels.
 * Init must run first: it resolves the game state machine, finds the scene nodes, places the
 * cursor and wires either the dice button or the close button. A dice click raises Drop. Outside
 * code then calls NextMove with the rolled value, which animates the dice and the steps, plays the
 * win on the landing field and raises Win.
 */
using Autofac;
using ContentSystem;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using Monosyne;
using Monosyne.Animations;
using Monosyne.Components;
using Newtonsoft.Json;
using Slots.Common.API.Model.Machine;
using Slots.Common.Bridge.Game.Information.Common.Presenter.ComponentPresenters.Layouts;
using Slots.Common.Scene.Resources;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Scene.Widgets.Popups;
using Slots.Common.Utils;
using System;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using System.Collections.Generic;
using System.Linq;
using Monosyne.Scene.V3.Text;

namespace TelmeRia.Slot.Slot.Slot200.Monopoly
{
    [SlotResource("slot/popups/monopoly/scene.object")]
    public class Slot200MonopolyPopup : PopupV3Layout<Unit>
    {
        /// <summary>
        /// Milliseconds NextMove waits for the win animations before raising Win.
        /// </summary>
        private const int WinAnimationDelay = 3000;
        /// <summary>
        /// Highest field index: the board has 16 fields, 0 through 15, and steps past it wrap to 0.
        /// </summary>
        private const int MaxPos = 15;

        private ButtonNode _closeBtn;
        private ButtonNode _dropBtn;
        private Dice _dice;
        private AbstractNode _player;
        private AbstractNode _playerMovement;
        private AbstractNode _field;
        private AbstractNode _wins;
        private ControlNode _darkening;
        private MachineEnvironment _machineEnvironment;
        private IGameStateMachine<SpinResponse> _gameStateMachine;

        public event Action Drop;

        public event Action Win;

        public Slot200MonopolyPopup(ContainerNode node) : base(node)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            FindByType<BoundsLayoutElementNode>().ForEach(x => x.LayoutElement.MinimumFromPreffered = false);
        }

        public void Init(MachineEnvironment machineEnvironment, int startPos, bool playMonopoly)
        {
            _machineEnvironment = machineEnvironment;
            _gameStateMachine = machineEnvironment.GetGameStateMachine<IGameStateMachine<SpinResponse>>();
            Initialize();

            _darkening = FindById<ControlNode>("darkening");
            _closeBtn = FindById<ButtonNode>("close_btn");
            _dropBtn = FindById<ButtonNode>("dice_btn");
            _dice = new Dice(FindById<AbstractNode>("dice_roll"));
            _playerMovement = FindById<AbstractNode>("cursor_movement");
            _player = FindById<AbstractNode>("cursor");
            _wins = FindById<AbstractNode>("win_anims");
            _field = FindById<AbstractNode>("game_field");

            // startPos must match an existing field_ node, whose position the cursor copies below.
            AbstractNode player = _field.FindById<AbstractNode>("field_" + startPos);
            // Play mode enables the dice and disables closing; view mode only allows closing, with
            // the dice button emptied and the darkening off.
            if (playMonopoly)
            {
                _dropBtn.Clicked += DropClick;
                _closeBtn.PostStateMachineEvent("dis");
            }
            else
            {
                _closeBtn.Clicked += ClosePopup;
                _dropBtn.PostStateMachineEvent("empty");
                _darkening.PostStateMachineEvent("off");
            }
            _player.TransformModel.Position = player.TransformModel.Position;

            InitCoinsPrizes();
        }

        private void InitCoinsPrizes()
        {
            // Prize labels come from the first page of the book feature, and message i fills
            // field_i; prize types other than the two below leave the label unchanged.
            var bookItem = _machineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse.GetBookFeature();
            List<BoardGameMessage> messages = bookItem.pages[0].boardGameMessage;
            var quests = _gameStateMachine.MakeRequest.CurrentResponse.GetQuestFeature();

            for (var i = 0; i < messages.Count; i++)
            {
                string prizeType = messages[i].PrizeType;
                double coins;

                switch (prizeType)
                {
                    case "COINS_MULTIPLIER":
                        // For example, prize value 5 with a total feature value of 2000 shows
                        // 10000 in shortened form.
                        coins = messages[i].PrizeValue * _machineEnvironment.BetManager.TotalFeatureValue;
                        SetPrizeValue(i, coins.ToShortenedString(precision: 3, decimals: 1));
                        break;
                    case "QUEST":
                        // Single throws unless exactly one quest has this id.
                        var quest = quests.Single(x => x.Id == messages[i].PrizeValue);
                        // For example, balance 3, feature value 1000 and pool 500 give 3500.
                        coins = quest.Balance * _machineEnvironment.BetManager.TotalFeatureValue + quest.PrizePool;
                        SetPrizeValue(i, coins.ToCommaSeparatedString());
                        break;
                }
            }
        }

        private void SetPrizeValue(int index, string coins)
        {
            _field.FindById<AbstractNode>("field_" + index).FindById<BitmapTextNode>("prize_pool").TextRenderer.Text = coins;
        }

        private void DropClick()
        {
            _darkening.PostStateMachineEvent("off");
            // Detached before Drop is raised, so the dice cannot be rolled twice for one move.
            _dropBtn.Clicked -= DropClick;
            _dropBtn.PostStateMachineEventAsync("dis");
            Drop?.Invoke();
        }

        /// <summary>
        /// Because this is async void, callers cannot await it or catch its exceptions, so
        /// completion is signaled only through Win.
        /// </summary>
        public async void NextMove(int diceValue, int currentFieldId)
        {
            await _dice.Drop(diceValue);

            int targetStep = diceValue;
            int step = 0;
            _player.PostStateMachineEvent("move");
            // Posts move_k for each field k the cursor leaves; from field 3 with dice 2 it posts
            // move_3 and move_4 and lands on 5. Past field 15 the loop restarts at 0 with the
            // remaining steps: from 14 with dice 4 it posts move_14, move_15, move_0 and move_1
            // and lands on 2.
            for (int i = 0; i < targetStep; i++)
            {
                step = i + currentFieldId;
                if (step > MaxPos)
                {
                    targetStep = currentFieldId + diceValue - MaxPos - 1;
                    i = 0;
                    step = 0;
                    currentFieldId = 0;
                }

                await _playerMovement.PostStateMachineEventAsync("move_" + step);
            }

            _player.PostStateMachineEvent("win");
            // The landing field is one past the last step, with 15 wrapping to 0.
            step = step != MaxPos ? step + 1 : 0;
            _field.FindById<AbstractNode>("field_" + step).PostStateMachineEvent("win");
            _wins.FindById<AbstractNode>("win_" + step).PostStateMachineEvent("anim");
            await Task.Delay(WinAnimationDelay);
            Win?.Invoke();
        }

        public void ClosePopup()
        {
            _closeBtn.Clicked -= ClosePopup;
            // Removing a handler that was never attached does nothing, so this works in both
            // modes.
            _dropBtn.Clicked -= DropClick;
            Close();
        }
    }
}
