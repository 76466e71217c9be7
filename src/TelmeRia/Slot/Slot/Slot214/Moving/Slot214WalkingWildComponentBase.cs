/*
 * Tracks the sticky positions of two character icon sets across spins and animates their moves,
 * exits and collisions. On InitGame it restores the icons from the sticky indexes. On each request
 * it hides the last collisions, plays move and leave animations for the stored positions, and
 * clears those positions. It then collects this response's collide icons, arms a timer when there
 * are any, and refills the positions from the new stickies. Run plays the feature start sound and
 * redraws the icons unless a collision is pending; the timer later redraws them and plays the
 * collisions. Every step except End is gated by the detector.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.Slot.Slot182.Bugs;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common;
using TelmeRia.Core.EventArgs.FreeSpins;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot214.Moving
{
    abstract class Slot214WalkingWildComponentBase : ListenerSlotComponent, IRunnerComponent, IListener<End>
    {
        private readonly ReplaceableIconFactory _iconFactory = new ReplaceableIconFactory(10);
        private Slot214FeatureSoundsController _soundController;
        private readonly string _sceneId;
        private readonly int _collideIconId;
        /// <summary>
        /// Positions use reel = position % 10 and row = position / 10, as IsCharacterIcon reads
        /// them; for example, 23 is reel 3, row 2.
        /// </summary>
        private readonly IList<int> _sherlockIconsOnReels = new List<int>();
        private readonly IList<int> _ireneIconsOnReels = new List<int>();
        /// <summary>
        /// Replaced on every active request, so it only holds the collisions from the latest
        /// response.
        /// </summary>
        private IList<ReplaceableIcon> _collides = new List<ReplaceableIcon>();
        private IMovableIconsController _sherlockIconsController;
        private IMovableIconsController _ireneIconsController;
        private IMovableIconsController _bothIconsController;
        private readonly IActivityEngineDetector _detector;
        private readonly int _moveToCollideDelay;
        private GameTimer _timer;

        public Slot214WalkingWildComponentBase(string sceneId, IActivityEngineDetector detector, int collideIconId, int moveToCollideDelay)
        {
            _sceneId = sceneId;
            _detector = detector;
            _collideIconId = collideIconId;
            _moveToCollideDelay = moveToCollideDelay;
        }

        public override void Initialize()
        {
            var sceneNode = MachineEnvironment.SlotScene.FindById<AbstractNode>(_sceneId);
            _sherlockIconsController = new SherlockIconsController(sceneNode, new CharacterNameConvention("sherlock"));
            _sherlockIconsController.Initialize();
            _ireneIconsController = new IreneIconsController(sceneNode, new CharacterNameConvention("irene"));
            _ireneIconsController.Initialize();
            // The collision set reuses SherlockIconsController with its own "collision" naming
            // convention.
            _bothIconsController = new SherlockIconsController(sceneNode, new CharacterNameConvention("collision"));
            _bothIconsController.Initialize();
            _soundController = new Slot214FeatureSoundsController(sceneNode);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.InitGame.ParamedEntered += OnInitGame;
            GameStateMachine.MakeRequest.ParamedEntered += OnMakeRequest;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.InitGame.ParamedEntered -= OnInitGame;
                GameStateMachine.MakeRequest.ParamedEntered -= OnMakeRequest;
            }

            base.Unsubscribe();
        }

        public bool IsActive(List<int> stickies)
        {
            return stickies.Count != 0;
        }

        private void OnInitGame(SpinResponse current, SpinResponse previous)
        {
            // On init, icons are restored only when there are stickies and the detector is active.
            if (!IsActive(current.StickyIndexes) || !_detector.IsActive(current.ViewReels, current, previous))
            {
                return;
            }

            FillCharacterIcons(current);
            ShowCharacterIcons();
        }

        private void OnMakeRequest(SpinResponse current, SpinResponse previous)
        {
            if (!_detector.IsActive(current.ViewReels, current, previous))
            {
                return;
            }

            // The previous collisions must be hidden before _collides is replaced below, or their
            // positions would be lost.
            HideCollideIcons();
            if (!_sherlockIconsOnReels.IsNullOrEmpty() || !_ireneIconsOnReels.IsNullOrEmpty())
            {
                _soundController.PlayMoveSound();
            }
            // MoveCharacterIcons clears each list, so FillCharacterIcons below starts from empty
            // and must run after it.
            MoveCharacterIcons(_sherlockIconsController, _sherlockIconsOnReels);
            MoveCharacterIcons(_ireneIconsController, _ireneIconsOnReels);
            _collides = CurrentResponse.FindIcons(_collideIconId).Select(x => _iconFactory.Create(x, _collideIconId)).ToList();
            if (!_collides.IsNullOrEmpty())
            {
                // ShowCollideIcons runs once this timer elapses after _moveToCollideDelay.
                CreateTimer();
            }

            if (IsActive(current.StickyIndexes))
            {
                FillCharacterIcons(current);
            }
        }

        public void Run(Awaiter<bool> awaiter)
        {
            if (!_detector.IsActive(CurrentResponse.ViewReels, CurrentResponse, PreviousResponse))
            {
                return;
            }

            // The start sound plays only on the step from a respin count of 0 to a positive one.
            if (CurrentResponse.ReSpinCount > 0 && PreviousResponse.ReSpinCount == 0)
            {
                _soundController.PlayFeatureStartSound();
            }

            // When collisions are pending, the redraw is deferred to ShowCollideIcons on the
            // timer.
            if (_collides.IsNullOrEmpty())
            {
                RefreshCharacterIcons();
            }
        }

        private void RefreshCharacterIcons()
        {
            HideCharacterIcons();
            ShowCharacterIcons();
        }

        private void CreateTimer()
        {
            _timer = new GameTimer(_moveToCollideDelay, MachineEnvironment.Game.FramePulse);
            _timer.Elapsed += ShowCollideIcons;
        }

        private void ShowCollideIcons()
        {
            // Detaches itself, so each timer triggers this method at most once.
            _timer.Elapsed -= ShowCollideIcons;
            RefreshCharacterIcons();
            _soundController.PlayCollisionSound();
            foreach (var icon in _collides)
            {
                _bothIconsController.ShowChangeAnimation(icon);
            }
        }

        private void HideCollideIcons()
        {
            foreach (var icon in _collides)
            {
                _bothIconsController.HideIconOnPosition(icon.Position);
            }
        }

        private void FillCharacterIcons(SpinResponse response)
        {
            foreach (var sticky in response.StickyIndexes)
            {
                // Ids 2 and 21 go to the Sherlock list and ids 15 and 22 to the Irene list; any
                // other id at a sticky position goes to both.
                if (IsCharacterIcon(response.ViewReels, sticky, new HashSet<int> { 2, 21 }))
                {
                    _sherlockIconsOnReels.Add(sticky);
                }
                else if (IsCharacterIcon(response.ViewReels, sticky, new HashSet<int> { 15, 22 }))
                {
                    _ireneIconsOnReels.Add(sticky);
                }
                else
                {
                    _sherlockIconsOnReels.Add(sticky);
                    _ireneIconsOnReels.Add(sticky);
                }
            }
        }

        private bool IsCharacterIcon(List<List<int>> icons, int position, IEnumerable<int> characterIconIds)
        {
            // Example: position 14 reads icons[4][1].
            return characterIconIds.Contains(icons[position % 10][position / 10]);
        }

        private void MoveCharacterIcons(IMovableIconsController controller, IList<int> icons)
        {
            foreach (var position in icons)
            {
                controller.ShowMoveAnimation(position);
            }

            // The leave animation gets the whole list before it is cleared.
            controller.ShowLeaveAnimation(icons);
            icons.Clear();
        }

        private void ShowCharacterIcons()
        {
            // Except skips collision positions and also drops duplicate entries, since it returns
            // distinct items.
            var collidePositions = _collides.Select(x => x.Position).ToList();
            _sherlockIconsController.ShowIconsOnPosition(_sherlockIconsOnReels.Except(collidePositions).ToList());
            _ireneIconsController.ShowIconsOnPosition(_ireneIconsOnReels.Except(collidePositions).ToList());
        }

        private void HideCharacterIcons()
        {
            // Clears every position from 0 to 29 in both sets, whatever is stored.
            for (var i = 0; i < 30; i++)
            {
                _sherlockIconsController.HideIconOnPosition(i);
                _ireneIconsController.HideIconOnPosition(i);
            }
        }

        public void Handle(End message)
        {
            // Only the stored positions are cleared; the icons on screen and _collides are left as
            // they are.
            RemoveIcons();
        }

        private void RemoveIcons()
        {
            _sherlockIconsOnReels.Clear();
            _ireneIconsOnReels.Clear();
        }
        public override void Deinitialize()
        {
            // Stops a pending collision timer so it cannot fire after deinitialization.
            _timer?.Stop();
            base.Deinitialize();
        }
    }
}
