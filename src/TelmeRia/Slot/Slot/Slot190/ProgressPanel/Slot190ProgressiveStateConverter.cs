/*
 * Turns a server progressive state into view data. SetProgressContext builds a dense list of
 * points up to the finish checkpoint. Convert finds the latest win point reached by the current
 * progress and packs it with the level, point count and icons. The context is kept between calls,
 * so SetProgressContext must run for a state before Convert is used on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot190.ProgressPanel
{
    public class Slot190ProgressiveStateConverter
    {
        private readonly string _winType;
        private readonly string _finishType;
        private readonly IDictionary<int, int> _progressIdToLevel;

        private readonly List<Slot190ProgressPoint> _checkpointsContext = new List<Slot190ProgressPoint>();
        private readonly Slot190ProgressPoint _startPoint = new Slot190ProgressPoint(-1, -1, false, 0);

        public Slot190ProgressiveStateConverter(IDictionary<int, int> progressIdToLevel, string winType, string finishType)
        {
            _progressIdToLevel = progressIdToLevel;
            _winType = winType;
            _finishType = finishType;
        }

        public void SetProgressContext(ProgressiveState state)
        {
            FixProgressiveState(state);

            _checkpointsContext.Clear();
            var finishCheckpoint = state.checkpoints.First(i => i.winType == _finishType);
            // Checkpoints are taken in list order, so ids are expected to rise; each context
            // position then equals its point's Index, which Convert relies on.
            var checkpoints = state.checkpoints.Where(i => i.id <= finishCheckpoint.id).ToList();

            var currentPointIndex = -1;
            var currentPointCoordinate = 0;
            foreach (var point in checkpoints)
            {
                var currentCoordinate = currentPointCoordinate + 1;

                // Gaps before a checkpoint become non-win points, with coordinates counted up from
                // the previous one. For example, checkpoints with id 2 at 5 and id 4 at 9 yield
                // points 0 at 1, 1 at 2, 2 at 5, 3 at 6 and 4 at 9.
                for (var i = currentPointIndex + 1; i < point.id; i++)
                {
                    _checkpointsContext.Add(new Slot190ProgressPoint(i, currentCoordinate++, false, 0));
                }

                currentPointIndex = point.id;
                currentPointCoordinate = point.coordinate;
                _checkpointsContext.Add(new Slot190ProgressPoint(point.id, point.coordinate, true, point.averageBet));
            }
        }

        private void FixProgressiveState(ProgressiveState state)
        {
            var finishCheckpoint = state.checkpoints.FirstOrDefault(i => i.winType == _finishType);
            // Without a finish checkpoint, one is added to the state itself, one id before
            // FLUSH_PROGRESS and at its coordinate; First throws if neither exists.
            if (finishCheckpoint == null)
            {
                var flushCheckpoint = state.checkpoints.First(i => i.winType == "FLUSH_PROGRESS");
                finishCheckpoint = new ProgressiveCheckpoint();
                finishCheckpoint.id = flushCheckpoint.id - 1;
                finishCheckpoint.winType = _finishType;
                finishCheckpoint.coordinate = flushCheckpoint.coordinate;
                state.checkpoints.Add(finishCheckpoint);
            }
        }

        public Slot190ProgressViewData Convert(ProgressiveState state, IList<IconIndex> animIndexes = null)
        {
            // With checkpoints at coordinates 5 and 9 and progress 7, the point at coordinate 5 is
            // chosen; progress below 5 falls back to the start point at -1.
            var index = _checkpointsContext
                .Where(p => p.IsWin && p.Coordinate <= state.currentProgress)
                .OrderByDescending(p => p.Coordinate)
                .FirstOrDefault()?.Index ?? -1;

            var currentPoint = index >= 0 ? _checkpointsContext[index] : _startPoint;

            if (state.checkpoints != null && currentPoint.IsWin)
            {
                var checkpoint = state.checkpoints.ToList().Where(FilterByType).FirstOrDefault(i => i.coordinate == currentPoint.Coordinate);

                if (checkpoint != null)
                {
                    // Writes into the shared context point, so the amount stays on it for later
                    // calls.
                    currentPoint.WinAmount = checkpoint.averageBet * checkpoint.ValueAsDouble();
                }
            }

            // The level lookup throws for a state id missing from the map, and progress of zero or
            // less marks a clean start.
            return new Slot190ProgressViewData(_progressIdToLevel[state.id], _checkpointsContext.Count, currentPoint, state.currentProgress <= 0, animIndexes);
        }

        private bool FilterByType(ProgressiveCheckpoint checkpoint) => checkpoint.winType == _winType;
    }
}
