/*
 * Places sticky wild entities for the re-spin sticky wild feature. CreateStickyWildAction is the
 * callback a Slot74WildActivator calls when a wild animation stops. It runs a timed action on a
 * per-reel ActionActivator driven by the game's frame pulse; that action creates the entity and
 * then stops its own activator. InitStickyWildAction adds entities for restored positions to an
 * action supplied by the base class.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.ReelEngineInfra;
using TelmeRia.Core.Stat;
using TelmeRia.Minigame.GUI;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Slot;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot74
{
    internal class Slot74StickyWildComponent : ReSpinStickyWildComponent
    {
        private const int StickyPrincessIconId = 12;
        private const int WildCorrectIconId = 2;

        private Dictionary<int, ActionActivator> _stikyActionActivators;
        private Game _game;

        public Slot74StickyWildComponent(List<int> stickyWildIndexes) : base(stickyWildIndexes)
        {
        }

        public override void Load(LoadContext context)
        {
            base.Load(context);
            _game = context.Game;
            _stikyActionActivators = new Dictionary<int, ActionActivator>();
        }

        public override void Unload(LoadContext context)
        {
            foreach (var kvp in _stikyActionActivators)
            {
                kvp.Value?.Stop();
            }

            base.Unload(context);
        }

        public void CreateStickyWildAction(int reelNum)
        {
            if (_reelEngine?.IconModel == null)
            {
                return;
            }

            int reel = reelNum;
            var action = new EmptyIntervalAction();
            action.Beginning += () =>
            {
                _reelEngine.CreateStickyWildEntity(
                    reelNum, 0, StickyPrincessIconId, _reelEngine.IconModel);
            };
            // Done stops this reel's activator only after the sticky icon's collected animation
            // has had time to play.
            action.DurationInMilliseconds = _reelEngine.IconModel
                .Icon(StickyPrincessIconId, true)
                .CollectParallelAction()
                .DurationInMilliseconds;
            action.Done += () =>
            {
                _stikyActionActivators[reel].Stop();
            };

            // Each reel gets one activator on first use, and it is reused after that; each call
            // replaces its action. When cancellation has been requested, the action is assigned
            // but not started.
            if (!_stikyActionActivators.ContainsKey(reel))
            {
                _stikyActionActivators.Add(
                    reel, new ActionActivator(_game.FramePulse, null));
            }

            _stikyActionActivators[reel].Action = action;
            if (!MachineEnvironment.CancellationTokenSource.
                IsCancellationRequested)
            {
                _stikyActionActivators[reel].Start();
            }
        }

        protected override EmptyIntervalAction InitStickyWildAction(
            List<int> restoredIconsIndexes, List<List<int>> viewReels,
            EmptyIntervalAction action)
        {
            List<int> reelIndexes = new List<int>();

            foreach (var index in restoredIconsIndexes)
            {
                // Indexes are flat, row-major positions: with ReelCount 5, index 12 is reel 2, row
                // 2. Only the first index seen for each reel is used.
                int reelIndex = index % _slotParams.ReelCount;
                if (!reelIndexes.Contains(reelIndex))
                {
                    reelIndexes.Add(reelIndex);
                    int positionIndex = index / _slotParams.ReelCount;
                    int id = viewReels[positionIndex][reelIndex];
                    if (_stickyWildIndexes.Contains(id))
                    {
                        if (id == WildCorrectIconId)
                        {
                            // A plain wild is restored as the sticky icon; other ids in
                            // _stickyWildIndexes keep their own id.
                            id = StickyPrincessIconId;
                        }

                        // reelIndex and id are loop-body locals, so each handler captures its own
                        // values. The entity goes to position 0; the row is used only to read the
                        // id.
                        action.Beginning += () =>
                        {
                            _reelsGame.ReelEngine.CreateStickyWildEntity(
                                reelIndex, 0, id, _reelsGame.ReelEngine.IconModel);
                        };
                        // Each matching reel overwrites the duration, so the action lasts as long
                        // as the last matching icon's animation.
                        action.DurationInMilliseconds = _reelsGame.ReelEngine
                            .IconModel.Icon(id, true).CollectParallelAction()
                            .DurationInMilliseconds;
                    }
                }
            }

            return action;
        }
    }
}
