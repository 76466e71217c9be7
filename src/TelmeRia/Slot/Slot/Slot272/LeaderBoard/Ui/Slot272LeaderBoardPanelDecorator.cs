/*
 * Exposes one leaderboard panel control through the main panel interface and three category
 * interfaces: most free spins, top free spins win and most battles won. The constructor only
 * stores the factory and a deferred lookup of the holder node in the slot scene.
 * InitializeLeaderBoardPanelAsync loads the control and attaches it to that holder, and from then
 * on every member forwards to that same control. Callers need to initialize first, because the
 * methods, text properties and event subscriptions all depend on the loaded control.
 */
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot272.LeaderBoard.Factory;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot272.LeaderBoard.Ui
{
    /// <summary>
    /// Forwards the leaderboard panel API to a panel that exists only after
    /// InitializeLeaderBoardPanelAsync has run.
    /// </summary>
    internal class Slot272LeaderBoardPanelDecorator : ISlot272LeaderBoardPanelDecorator, ISlot272LeaderBoardPanel, ISlot272LeaderBoardMostFreeSpinsPanel,
        ISlot272LeaderBoardTopFreeSpinsWinPanel, ISlot272LeaderBoardMostBattlesWonPanel
    {
        /// <summary>
        /// Each initialization call asks this factory for a loaded control and stores the result in
        /// _leaderBoardPanel.
        /// </summary>
        private readonly Slot272LeaderBoardFactory _leaderBoardFactory;
        private readonly Lazy<AbstractNode> _leaderBoardPanelHolder;

        /// <summary>
        /// This is the single control that all four panel interfaces forward to. It is null until a
        /// load completes, and the null-guarded members test for that.
        /// </summary>
        private Slot272LeaderBoardPanelUiControl _leaderBoardPanel;

        public Slot272LeaderBoardPanelDecorator(ISlotSceneProvider slotSceneProvider, Slot272LeaderBoardFactory leaderBoardFactory)
        {
            _leaderBoardFactory = leaderBoardFactory;
            // Lazy so the holder node is looked up only when the panel is attached.
            _leaderBoardPanelHolder = new Lazy<AbstractNode>(() => slotSceneProvider.SlotScene.FindById<AbstractNode>("leaderBoardPanelHolder"));
        }

        /// <summary>
        /// Lazy caches the scene lookup, so a second call adds its control to the same holder node
        /// found the first time.
        /// </summary>
        public async Task InitializeLeaderBoardPanelAsync(CancellationToken token)
        {
            _leaderBoardPanel = await _leaderBoardFactory.LoadLeaderBoardPanelAsync(token);
            // The panel is added to the holder only after loading completes. If loading is
            // cancelled, _leaderBoardPanel stays null.
            _leaderBoardPanelHolder.Value.AddChild(_leaderBoardPanel);
        }

        /// <summary>
        /// Show, Hide and SetTouchable do nothing before initialization.
        /// </summary>
        public void Show()
        {
            _leaderBoardPanel?.Show();
        }

        public void Hide()
        {
            _leaderBoardPanel?.Hide();
        }

        /// <summary>
        /// Activate, Deactivate, the Set...Visible methods and every text property have no null
        /// check and need the panel to be loaded first.
        /// </summary>
        public void Activate()
        {
            _leaderBoardPanel.Activate();
        }

        public void Deactivate()
        {
            _leaderBoardPanel.Deactivate();
        }

        public void SetTouchable(bool isTouchable)
        {
            _leaderBoardPanel?.SetTouchable(isTouchable);
        }

        /// <summary>
        /// Removal is guarded the same way. Handlers are attached to the current control only and
        /// are not stored in this decorator.
        /// </summary>
        public event Action ActivateButtonClicked
        {
            // Handlers added before initialization are dropped without an error and never
            // reattached, so subscribe only after the panel loads.
            add { if (_leaderBoardPanel != null) { _leaderBoardPanel.ActivateButtonClicked += value; } }
            remove { if (_leaderBoardPanel != null) { _leaderBoardPanel.ActivateButtonClicked -= value; } }
        }

        public event Action DeactivateButtonClicked
        {
            add { if (_leaderBoardPanel != null) { _leaderBoardPanel.DeactivateButtonClicked += value; } }
            remove { if (_leaderBoardPanel != null) { _leaderBoardPanel.DeactivateButtonClicked -= value; } }
        }

        public event Action WinHistoryButtonClicked
        {
            add { if (_leaderBoardPanel != null) { _leaderBoardPanel.WinHistoryButtonClicked += value; } }
            remove { if (_leaderBoardPanel != null) { _leaderBoardPanel.WinHistoryButtonClicked -= value; } }
        }

        /// <summary>
        /// Both the getter and the setter dereference the control directly, so either one throws
        /// NullReferenceException before initialization.
        /// </summary>
        public string TimeRemainingText
        {
            get => _leaderBoardPanel.TimeRemainingText;
            set => _leaderBoardPanel.TimeRemainingText = value;
        }

        public string PlayerNameText
        {
            get => _leaderBoardPanel.PlayerNameText;
            set => _leaderBoardPanel.PlayerNameText = value;
        }

        public string PrizePoolText
        {
            get => _leaderBoardPanel.PrizePoolText;
            set => _leaderBoardPanel.PrizePoolText = value;
        }

        /// <summary>
        /// The three category events use the same null guard as ActivateButtonClicked, so the same
        /// subscribe-after-load order applies to them.
        /// </summary>
        public event Action MostFreeSpinsButtonClicked
        {
            add { if (_leaderBoardPanel != null) { _leaderBoardPanel.MostFreeSpinsButtonClicked += value; } }
            remove { if (_leaderBoardPanel != null) { _leaderBoardPanel.MostFreeSpinsButtonClicked -= value; } }
        }

        /// <summary>
        /// Each category's Set...InfoVisible call toggles its info area on the shared control and,
        /// like Activate, needs the panel to be loaded.
        /// </summary>
        public void SetMostFreeSpinsInfoVisible(bool isVisible)
        {
            _leaderBoardPanel.SetMostFreeSpinsInfoVisible(isVisible);
        }

        public string MostFreeSpinsPositionText
        {
            get => _leaderBoardPanel.MostFreeSpinsPositionText;
            set => _leaderBoardPanel.MostFreeSpinsPositionText = value;
        }

        public event Action TopFreeSpinsWinButtonClicked
        {
            add { if (_leaderBoardPanel != null) { _leaderBoardPanel.TopFreeSpinsWinButtonClicked += value; } }
            remove { if (_leaderBoardPanel != null) { _leaderBoardPanel.TopFreeSpinsWinButtonClicked -= value; } }
        }

        public void SetTopFreeSpinsWinInfoVisible(bool isVisible)
        {
            _leaderBoardPanel.SetTopFreeSpinsWinInfoVisible(isVisible);
        }

        public string TopFreeSpinsWinPositionText
        {
            get => _leaderBoardPanel.TopFreeSpinsWinPositionText;
            set => _leaderBoardPanel.TopFreeSpinsWinPositionText = value;
        }

        /// <summary>
        /// The decorator does no formatting here, and the caller's string is passed to the control
        /// as given.
        /// </summary>
        public string TopFreeSpinsWinFsWinAmountText
        {
            get => _leaderBoardPanel.TopFreeSpinsWinFsWinAmountText;
            set => _leaderBoardPanel.TopFreeSpinsWinFsWinAmountText = value;
        }

        public event Action MostBattlesWonButtonClicked
        {
            add { if (_leaderBoardPanel != null) { _leaderBoardPanel.MostBattlesWonButtonClicked += value; } }
            remove { if (_leaderBoardPanel != null) { _leaderBoardPanel.MostBattlesWonButtonClicked -= value; } }
        }

        public void SetMostBattlesWonInfoVisible(bool isVisible)
        {
            _leaderBoardPanel.SetMostBattlesWonInfoVisible(isVisible);
        }

        /// <summary>
        /// The last category text forwards the same way as the others and has the same
        /// initialization requirement.
        /// </summary>
        public string MostBattlesWonPositionText
        {
            get => _leaderBoardPanel.MostBattlesWonPositionText;
            set => _leaderBoardPanel.MostBattlesWonPositionText = value;
        }
    }
}
