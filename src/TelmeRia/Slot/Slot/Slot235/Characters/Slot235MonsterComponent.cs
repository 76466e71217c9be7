/*
 * Runs the monster hunt during free spins. It builds seven monsters for each of three stages and
 * prices them through the multipliers provider at Initialize. It refreshes their Defeated flags
 * from progressive states on every Run. A hunt starts on FreeSpins.Start, on recovery, or when a
 * request follows a response with free spins left, and it ends on FreeSpins.End. While a hunt is
 * active, Run holds the awaiter during the MonsterController animations and the board popup. It
 * sends LevelCompleted and WinDoubled when the free spins reach zero. Outside a hunt, the info
 * button opens the board for _currentLevel.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.PopupsComponents;
using Monosyne.Components;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot235.Characters
{
    class Slot235MonsterComponent : ListenerSlotComponent, IRunnerComponent, IListener<Slot235Events.NewLevelAchieved>,
        IListener<TelmeRia.Core.EventArgs.FreeSpins.Recovery>, IListener<TelmeRia.Core.EventArgs.FreeSpins.Start>,
        IListener<TelmeRia.Core.EventArgs.FreeSpins.End>

    {
        /// <summary>
        /// Stage ids match CurrentResponse.GameStage values and the popup's level_N indices.
        /// </summary>
        const int ForestId = 0;
        const int DesertId = 1;
        const int MountainsId = 2;

        const int TopMonsterId = 6;

        readonly TelmeRia.Slot.Components.PopupsComponents.SlotPopupController _popupController;
        readonly Slot235Config _config;
        readonly SlotUiControlFactory _uiControlFactory;
        readonly IList<Monster> _monsters;
        readonly IMultipliersProvider _multipliersProvider;

        MonsterController _controller;

        bool _isHuntActive = false;

        int _currentLevel;

        public Slot235MonsterComponent(SlotUiControlFactory uiControlFactory, TelmeRia.Slot.Components.PopupsComponents.SlotPopupController popupController,
            IMultipliersProvider multipliersProvider, Slot235Config config)
        {
            _config = config;
            _popupController = popupController;
            _uiControlFactory = uiControlFactory;
            _multipliersProvider = multipliersProvider;

            _monsters = CreateMonsters();
        }

        /// <summary>
        /// Ids repeat across stages, so every lookup filters by both Id and StageId. Only the
        /// TopMonsterId entries pass true as the last argument.
        /// </summary>
        IList<Monster> CreateMonsters()
        {
            return new List<Monster>
            {
                new Monster(0, ForestId, 18, "Giant Spider", false),
                new Monster(1, ForestId, 19, "Goblin", false),
                new Monster(2, ForestId, 20, "Dire Wolf", false),
                new Monster(3, ForestId, 21, "Skeleton", false),
                new Monster(4, ForestId, 22, "Forest Troll", false),
                new Monster(5, ForestId, 23, "Dark Elf", false),
                new Monster(TopMonsterId, ForestId, 24, "Viperion", true),

                new Monster(0, DesertId, 18, "Giant Scorpion", false),
                new Monster(1, DesertId, 19, "Cactus Creature", false),
                new Monster(2, DesertId, 20, "Giant Vulture", false),
                new Monster(3, DesertId, 21, "Lizard Man", false),
                new Monster(4, DesertId, 22, "Ogre", false),
                new Monster(5, DesertId, 23, "Mummy", false),
                new Monster(TopMonsterId, DesertId, 25, "Glaurung", true),

                new Monster(0, MountainsId, 18, "Dire Ram", false),
                new Monster(1, MountainsId, 19, "Harpy", false),
                new Monster(2, MountainsId, 20, "Orc", false),
                new Monster(3, MountainsId, 21, "Griffin", false),
                new Monster(4, MountainsId, 22, "Minotaur", false),
                new Monster(5, MountainsId, 23, "Rock Giant", false),
                new Monster(TopMonsterId, MountainsId, 26, "Volcanus", true),
            };
        }

        public override void Subscribe()
        {
            base.Subscribe();

            MachineEnvironment.Footer.OnBigButtonsEnableChanged += UpdateMonsterButtonState;
            GameStateMachine.MakeRequest.ParamedEntered += OnMakeRequest;
        }

        public override void Unsubscribe()
        {
            MachineEnvironment.Footer.OnBigButtonsEnableChanged -= UpdateMonsterButtonState;

            // GameStateMachine may be null here, so the handler is removed only when it exists.
            if (GameStateMachine != null)
            {
                GameStateMachine.MakeRequest.ParamedEntered -= OnMakeRequest;
            }

            base.Unsubscribe();
        }

        public override void Initialize()
        {
            base.Initialize();

            // Taken from the start response and then replaced by each NewLevelAchieved message.
            _currentLevel = StartGameResponse.GameStage;

            _controller = new MonsterController(MachineEnvironment.SlotScene, MachineEnvironment.ResourceFactory);
            _controller.InfoButtonClicked += OnInfoButtonClicked;

            // Multipliers are fixed once from the start response, not from later spins.
            foreach (var monster in _monsters)
            {
                _multipliersProvider.ApplyMultiplier(monster);
            }
        }

        void OnMakeRequest(SpinResponse current, SpinResponse previous)
        {
            // Only a request made while the previous response still had free spins counts as a
            // hunt spin. The target is then shown with isRestore false.
            if (previous.FreeSpins.Count == 0)
            {
                return;
            }

            StartHunt();
            ShowHuntTarget(current, false);
        }

        /// <summary>
        /// The method is async void, so the spin flow waits only through awaiter.AddRef and
        /// Release. AddRef comes after the inactive-hunt return, so that path never holds the
        /// awaiter.
        /// </summary>
        public async void Run(Awaiter<bool> awaiter)
        {
            // Defeated flags are refreshed even when no hunt is active.
            UpdateMonsterActivity(_monsters, CurrentResponse);

            if (!_isHuntActive)
            {
                return;
            }
            awaiter.AddRef();

            var level = CurrentResponse.GameStage;
            DynamicIcon icon = CurrentResponse.GetDynamicIcon();
            var isDragon = icon != null && FindMonster(icon.id, level).Dragon;
            // This is computed after UpdateMonsterActivity, so it counts any kill made on this
            // spin.
            var isCleared = _monsters.Where(x => x.StageId == CurrentResponse.GameStage).All(x => x.Defeated);

            // Only the first monster icon found on the reels is handled.
            var iconIndex = CurrentResponse.FindIcons(Slot235Constants.MonsterIconIds).FirstOrDefault();

            if (iconIndex != null)
            {
                CurrentResponse.IsScatter = false;
                var monster = FindMonsterByIcon(iconIndex.DrawableIndex, level);
                // Order matters: the monster animation, then the board showing the defeated
                // monster, then the defeat state.
                await _controller.ShowMonsterAnimAsync(!isDragon);
                await ShowMonsterBoard(level, _monsters, monster);
                await _controller.ShowTargetDefeatedAsync(isDragon);
            }
            else
            {
                if (icon != null)
                {
                    await _controller.ShowTargetEscapedAsync(isDragon);
                }

                // Level rewards are checked only on the spin that leaves no free spins.
                // LevelCompleted requires the top monster to be dead, and WinDoubled requires all
                // seven dead.
                if (CurrentResponse.FreeSpins.Count == 0)
                {
                    if (FindMonster(TopMonsterId, level).Defeated)
                    {
                        MachineEnvironment.EventAggregator.SendMessage(new Slot235Events.LevelCompleted(level));
                    }

                    if (isCleared)
                    {
                        MachineEnvironment.EventAggregator.SendMessage(new Slot235Events.WinDoubled());
                    }
                }
            }

            // A cleared stage leaves nothing to hunt, whichever branch ran.
            if (isCleared)
            {
                _controller.SetNoTarget(true);
            }

            awaiter.Release();
        }

        void UpdateMonsterActivity(IList<Monster> monsters, SpinResponse response)
        {
            var stageMonsters = monsters.Where(x => x.StageId == response.GameStage).ToList();
            foreach (var monster in stageMonsters)
            {
                var progressiveState = _multipliersProvider.GetProgressiveState(monster, response);
                // Only a progress of exactly 1 marks a kill. Any other value sets Defeated back to
                // false.
                monster.Defeated = progressiveState.currentProgress == 1;
            }
        }

        void ShowHuntTarget(SpinResponse response, bool isRestore)
        {
            var icon = response.GetDynamicIcon();

            if (icon != null)
            {
                // The stage comes from CurrentResponse, not from the response passed in.
                var monster = FindMonster(icon.id, CurrentResponse.GameStage);
                _controller.SetTarget(monster);
            }
            else if (_isHuntActive)
            {
                // With no dynamic icon during a hunt, the controller gets the inverse of
                // isRestore: true on a live spin and false on recovery.
                _controller.SetNoTarget(!isRestore);
            }
        }

        void OnInfoButtonClicked()
        {
            // The board task is not awaited here.
            if (!_isHuntActive)
            {
                ShowMonsterBoard(_currentLevel, _monsters);
            }
        }

        /// <summary>
        /// Throws InvalidOperationException when no monster matches the id and stage.
        /// </summary>
        Monster FindMonster(int id, int stage)
        {
            return _monsters.First(x => x.Id == id && x.StageId == stage);
        }

        Monster FindMonsterByIcon(int iconId, int stageId)
        {
            return _monsters.First(x => x.IconId == iconId && x.StageId == stageId);
        }

        /// <summary>
        /// The guard keeps the controller from starting the hunt twice when both FreeSpins.Start
        /// and OnMakeRequest call this.
        /// </summary>
        void StartHunt()
        {
            if (!_isHuntActive)
            {
                _controller.StartHunt(CurrentResponse.GameStage, false);
            }

            _isHuntActive = true;
        }

        void UpdateMonsterButtonState(bool enable)
        {
            // _controller is null until Initialize, so footer changes before that are ignored.
            _controller?.SetButtonEnable(enable);
        }

        async Task ShowMonsterBoard(int stage, IList<Monster> monsters, Monster defeatedMonster = null)
        {
            var monsterBoard = await _uiControlFactory.CreateAndInitializeAsync<Slot235MonsterBoardPopup>();
            // Values on the board use BetManager.TotalFeatureValue as the bet.
            monsterBoard.InitPopup(stage, monsters, MachineEnvironment.BetManager.TotalFeatureValue, defeatedMonster, _config.BoardAutoCloseDelay);
            await _popupController.ShowAsyncV3(monsterBoard);
        }

        public void Handle(TelmeRia.Core.EventArgs.FreeSpins.Start message)
        {
            StartHunt();
        }

        public void Handle(TelmeRia.Core.EventArgs.FreeSpins.Recovery message)
        {
            // Recovery always restarts the controller with the restore flag, even if a hunt
            // already looked active.
            _isHuntActive = true;
            _controller.StartHunt(CurrentResponse.GameStage, true);
            ShowHuntTarget(CurrentResponse, true);
        }

        public void Handle(TelmeRia.Core.EventArgs.FreeSpins.End message)
        {
            _controller.EndHunt();
            _isHuntActive = false;
        }

        public void Handle(Slot235Events.NewLevelAchieved message)
        {
            _currentLevel = message.Level;
        }
    }
}
