/*
 * Binds the Slot272 leaderboard panel scene to the panel interfaces used by the three category
 * processors and the panel's own logic. InitializeComponents finds every node by id inside the
 * scene object, and nearly every other member forwards to one of those nodes. These members either
 * set renderer text, forward a button Clicked subscription or send a named event to a node's state
 * machine. Each category maps to one board button: board0 for most free spins, board1 for top
 * free-spins win, board2 for most battles won. The board's visibility and touchability are
 * switched together through SetXInfoVisible.
 */
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using TelmeRia.Slot.Slot;
using TelmeRia.Slot.Slot.Slot272.LeaderBoard.Sound;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Slots.Common.Utils.Machines;
using ReelsEngine.V2ToV3Migration;
using System;

namespace TelmeRia.Slot.Slot.Slot272.LeaderBoard.Ui
{
    /// <summary>
    /// The attribute names the scene resource this control is built from. Every node field below is
    /// looked up inside that scene by InitializeComponents.
    /// </summary>
    [SceneResource("game272/leaderboard/panel/scene.object", SceneAspect.Auto)]
    public class Slot272LeaderBoardPanelUiControl : UiControl, ISlot272LeaderBoardPanel, ISlot272LeaderBoardMostFreeSpinsPanel, ISlot272LeaderBoardTopFreeSpinsWinPanel, ISlot272LeaderBoardMostBattlesWonPanel
    {
        #region Signals

        /// <summary>
        /// Button events forward subscriptions straight to the button node's Clicked event. When
        /// the node was not found, add and remove do nothing, so a handler added at that point is
        /// silently dropped.
        /// </summary>
        public event Action ActivateButtonClicked
        {
            add { if (_activateButton != null) _activateButton.Clicked += value; }
            remove { if (_activateButton != null) _activateButton.Clicked -= value; }
        }

        public event Action DeactivateButtonClicked
        {
            add { if (_deactivateButton != null) _deactivateButton.Clicked += value; }
            remove { if (_deactivateButton != null) _deactivateButton.Clicked -= value; }
        }
        public event Action WinHistoryButtonClicked
        {
            add { if (_winHistoryButton != null) _winHistoryButton.Clicked += value; }
            remove { if (_winHistoryButton != null) _winHistoryButton.Clicked -= value; }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Text properties read and write the renderer text of nodes bound in InitializeComponents.
        /// Using them before that call dereferences a null field.
        /// </summary>
        public string TimeRemainingText
        {
            get { return _timerTxt.TextRenderer.Text; }
            set { _timerTxt.TextRenderer.Text = value; }
        }

        public string PlayerNameText
        {
            get { return _playerNameTxt.TextRenderer.Text; }
            set { _playerNameTxt.TextRenderer.Text = value; }
        }

        public string PrizePoolText
        {
            get { return _prizePoolTxt.TextRenderer.Text; }
            set { _prizePoolTxt.TextRenderer.Text = value; }
        }

        #endregion

        #region Members

        /// <summary>
        /// Node fields stay null until InitializeComponents runs. _playerName and _prizePool are
        /// used only as scopes for finding their text nodes.
        /// </summary>
        protected ControlNode _leaderBoardPanel;
        protected ControlNode _leaderBoardPanelStatus;
        protected ContainerNode _playerName;
        protected ButtonNode _activateButton;
        protected BitmapTextNode _timerTxt;
        protected ControlNode _offLEarerboards;
        protected ControlNode _onLEarerboards;
        protected ButtonNode _winHistoryButton;
        protected ContainerNode _prizePool;
        protected ButtonNode _board2;
        protected ButtonNode _board1;
        protected ButtonNode _board0;
        protected ButtonNode _deactivateButton;
        protected BitmapTextNode _playerNameTxt;
        protected BitmapTextNode _prizePoolTxt;
        protected BitmapTextNode _fsWinScore;
        protected BitmapTextNode _board2positionInfoTxt;
        protected BitmapTextNode _board1positionInfoTxt;
        protected BitmapTextNode _board0positionInfoTxt;

        #endregion

        #region States

        /// <summary>
        /// String event names passed to SendEvent on the node state machines below. Show and Hide
        /// go to the panel, Active and Inactive to the status node, Up and UpdateInfo to buttons
        /// and boards, and Mute and Play to the on and off nodes.
        /// </summary>
        public static class States
        {
             public const string Show = "show";
			 public const string Hide = "hide";
			 public const string Inactive = "inactive";
			 public const string Active = "active";
			 public const string Up = "up";

			 public const string Mute = "mute";
			 public const string Play = "play";

            public const string UpdateInfo = "updateInfo";

        }

        #endregion

        #region Methods

        public Slot272LeaderBoardPanelUiControl(AbstractNode rootNode)
            : base(rootNode)
        { }

        /// <summary>
        /// Show and Hide drive the outer panel's state machine, while Activate and Deactivate drive
        /// the nested status node, so visibility and active status are switched through separate
        /// machines.
        /// </summary>
        public void Show()
        {
            LeaderBoardPanel_Show();
        }

        public void Hide()
        {
            LeaderBoardPanel_Hide();
        }

        public void Activate()
        {
            LeaderBoardPanelStatus_Active();
        }

        public void Deactivate()
        {
            LeaderBoardPanelStatus_Inactive();
        }

        /// <summary>
        /// Only the activate and deactivate buttons are affected, and a null button is skipped. The
        /// boards keep the touchability set by their SetXInfoVisible calls.
        /// </summary>
        public void SetTouchable(bool isTouchable)
        {
            _activateButton?.SetIsTouchable(isTouchable);
            _deactivateButton?.SetIsTouchable(isTouchable);
        }

        public void LeaderBoardPanel_Show()
        {
            _leaderBoardPanel.StateMachine.SendEvent(States.Show);
        }

        public void LeaderBoardPanel_Hide()
        {
            _leaderBoardPanel.StateMachine.SendEvent(States.Hide);
        }

        public void LeaderBoardPanelStatus_Inactive()
        {
            _leaderBoardPanelStatus.StateMachine.SendEvent(States.Inactive);
        }

        public void LeaderBoardPanelStatus_Active()
        {
            _leaderBoardPanelStatus.StateMachine.SendEvent(States.Active);
        }

        public void ActivateButton_Up()
        {
            _activateButton.StateMachine.SendEvent(States.Up);
        }

        public void OffLEarerboards_Mute()
        {
            _offLEarerboards.StateMachine.SendEvent(States.Mute);
        }

        public void OffLEarerboards_Play()
        {
            _offLEarerboards.StateMachine.SendEvent(States.Play);
        }

        public void OnLEarerboards_Mute()
        {
            _onLEarerboards.StateMachine.SendEvent(States.Mute);
        }

        public void OnLEarerboards_Play()
        {
            _onLEarerboards.StateMachine.SendEvent(States.Play);
        }

        public void WinHistoryButton_Up()
        {
            _winHistoryButton.StateMachine.SendEvent(States.Up);
        }

        #endregion

        #region On Board Button

        /// <summary>
        /// board0 backs the most-free-spins members of this region, board1 the top-free-spins-win
        /// members and board2 the most-battles-won members.
        /// </summary>
        public event Action MostFreeSpinsButtonClicked
        {
            add { if (_board0 != null) _board0.Clicked += value; }
            remove { if (_board0 != null) _board0.Clicked -= value; }
        }

        /// <summary>
        /// Visibility and touchability are inverse here: a visible board becomes untouchable and
        /// gets UpdateInfo, while a hidden one becomes touchable again and gets Up. Unlike the
        /// event accessors, this method needs _board0 to be bound.
        /// </summary>
        public void SetMostFreeSpinsInfoVisible(bool isVisible)
        {
            _board0.SetIsTouchable(!isVisible);

            if (isVisible)
            {
                Board0_UpdateInfo();
            }
            else
            {
                Board0_Up();
            }
        }

        public string MostFreeSpinsPositionText
        {
            get { return _board0positionInfoTxt.TextRenderer.Text; }
            set { _board0positionInfoTxt.TextRenderer.Text = value; }
        }

        public event Action TopFreeSpinsWinButtonClicked
        {
            add { if (_board1 != null) _board1.Clicked += value; }
            remove { if (_board1 != null) _board1.Clicked -= value; }
        }

        /// <summary>
        /// Same inverse pattern as SetMostFreeSpinsInfoVisible, applied to board1.
        /// </summary>
        public void SetTopFreeSpinsWinInfoVisible(bool isVisible)
        {
            _board1.SetIsTouchable(!isVisible);

            if (isVisible)
            {
                Board1_UpdateInfo();
            }
            else
            {
                Board1_Up();
            }
        }

        public string TopFreeSpinsWinPositionText
        {
            get { return _board1positionInfoTxt.TextRenderer.Text; }
            set { _board1positionInfoTxt.TextRenderer.Text = value; }
        }

        /// <summary>
        /// The free-spins win amount text is found inside board1, next to that board's position
        /// text.
        /// </summary>
        public string TopFreeSpinsWinFsWinAmountText
        {
            get { return _fsWinScore.TextRenderer.Text; }
            set { _fsWinScore.TextRenderer.Text = value; }
        }

        public event Action MostBattlesWonButtonClicked
        {
            add { if (_board2 != null) _board2.Clicked += value; }
            remove { if (_board2 != null) _board2.Clicked -= value; }
        }

        /// <summary>
        /// Same inverse pattern as the other boards, applied to board2.
        /// </summary>
        public void SetMostBattlesWonInfoVisible(bool isVisible)
        {
            _board2.SetIsTouchable(!isVisible);

            if (isVisible)
            {
                Board2_UpdateInfo();
            }
            else
            {
                Board2_Up();
            }
        }

        public string MostBattlesWonPositionText
        {
            get { return _board2positionInfoTxt.TextRenderer.Text; }
            set { _board2positionInfoTxt.TextRenderer.Text = value; }
        }

        /// <summary>
        /// These sends are public, so callers can change a board's state without touching its
        /// touchability, which SetXInfoVisible would also change.
        /// </summary>
        public void Board2_Up()
        {
            _board2.StateMachine.SendEvent(States.Up);
        }

        public void Board2_UpdateInfo()
        {
            _board2.StateMachine.SendEvent(States.UpdateInfo);
        }

        public void Board1_Up()
        {
            _board1.StateMachine.SendEvent(States.Up);
        }

        public void Board1_UpdateInfo()
        {
            _board1.StateMachine.SendEvent(States.UpdateInfo);
        }

        public void Board0_Up()
        {
            _board0.StateMachine.SendEvent(States.Up);
        }

        public void Board0_UpdateInfo()
        {
            _board0.StateMachine.SendEvent(States.UpdateInfo);
        }

        public void DeactivateButton_Up()
        {
            _deactivateButton.StateMachine.SendEvent(States.Up);
        }

        #endregion

        #region OnInitialization

        /// <summary>
        /// Lookups go from parent to child, and each node is searched inside a node found earlier.
        /// If a parent lookup is moved below one of its children, the child's FindById runs on a
        /// null node.
        /// </summary>
        protected override void InitializeComponents()
        {
            _leaderBoardPanel = _sceneObject.FindById<ControlNode>("leaderBoardPanel");
            _leaderBoardPanelStatus = _leaderBoardPanel.FindById<ControlNode>("leaderBoardPanelStatus");
            _playerName = _leaderBoardPanelStatus.FindById<ContainerNode>("playerName");
            _activateButton = _leaderBoardPanelStatus.FindById<ButtonNode>("activateButton");
            _timerTxt = _leaderBoardPanelStatus.FindById<BitmapTextNode>("timerTxt");
            _offLEarerboards = _leaderBoardPanelStatus.FindById<ControlNode>("offLEarerboards");
            _onLEarerboards = _leaderBoardPanelStatus.FindById<ControlNode>("onLEarerboards");
            _winHistoryButton = _leaderBoardPanelStatus.FindById<ButtonNode>("winHistoryButton");
            _prizePool = _leaderBoardPanelStatus.FindById<ContainerNode>("prizePool");
            _board2 = _leaderBoardPanelStatus.FindById<ButtonNode>("board2");
            _board1 = _leaderBoardPanelStatus.FindById<ButtonNode>("board1");
            _board0 = _leaderBoardPanelStatus.FindById<ButtonNode>("board0");
            _deactivateButton = _leaderBoardPanelStatus.FindById<ButtonNode>("deactivateButton");
            _playerNameTxt = _playerName.FindById<BitmapTextNode>("playerNameTxt");
            _prizePoolTxt = _prizePool.FindById<BitmapTextNode>("prizePoolTxt");
            _fsWinScore = _board1.FindById<BitmapTextNode>("fsWinScore");
            // All three boards hold a text with the same id, positionInfoTxt. Searching inside
            // each board node keeps the three apart.
            _board2positionInfoTxt = _board2.FindById<BitmapTextNode>("positionInfoTxt");
            _board1positionInfoTxt = _board1.FindById<BitmapTextNode>("positionInfoTxt");
            _board0positionInfoTxt = _board0.FindById<BitmapTextNode>("positionInfoTxt");

            // The base initialization runs only after every field is bound.
            base.InitializeComponents();
        }

        #endregion
    }
}
