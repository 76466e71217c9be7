/*
 * Tracks where a dancer node is drawn by pairing reel indexes in _reelPlayIndexes with points from
 * the supplied array in the inherited Positions list. AddDancer appends an entry and makes the
 * node visible. UpdatePositions moves every entry down one index, drops entries that would fall
 * below zero, and hides the node once no position remains.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Common.ReferenceObjects;
using Monosyne;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot94
{
    public class CabaretRougeReferenceObject : ReferenceNode
    {
        private readonly AbstractNode[] _availablePoints;
        private readonly List<int> _reelPlayIndexes = new List<int>();

        public List<int> ReelIndexes => _reelPlayIndexes;

        public bool IsHaveDancers => _reelPlayIndexes.Count > 0;

        /// <summary>
        /// True when positions remain but no index is tracked. For example, UpdatePositions on the
        /// single index 1 keeps the point at index 0 without recording it.
        /// </summary>
        public bool IsNeedTransform => _reelPlayIndexes.Count == 0 && Positions.Count > 0;

        public CabaretRougeReferenceObject(Game game, AbstractNode drawObject, AbstractNode[] availablePoints) : base(game, drawObject)
        {
            _availablePoints = availablePoints;
        }

        public void AddDancer(int index = -1)
        {
            // A negative index picks the last available point. An index past the end of the array
            // throws at the Positions.Add below.
            var indexReel = index < 0 ? _availablePoints.Length - 1 : index;
            Utils.SetVisibility(this, true);
            _reelPlayIndexes.Add(indexReel);
            Positions.Add(_availablePoints[indexReel]);
        }

        public void UpdatePositions()
        {
            // Copied first because both lists are cleared and rebuilt from this snapshot.
            var reelPlayIndexes = new List<int>(_reelPlayIndexes);
            Positions.Clear();
            _reelPlayIndexes.Clear();

            // Counts the entries that survive the shift. With [1], the count is 1, so index 0 is
            // drawn but not tracked. With [1, 2], both 0 and 1 are tracked.
            int countNotEdit = reelPlayIndexes.Count(index => index - 1 >= 0);
            foreach (var reelIndex in reelPlayIndexes)
            {
                var index = reelIndex - 1;
                if(index < 0)
                    continue;

                if (index == 0 && countNotEdit == 1)
                {
                    Positions.Add(_availablePoints[index]);
                }
                else
                {
                    _reelPlayIndexes.Add(index);
                    Positions.Add(_availablePoints[index]);    
                }
            }

            if (Positions.Count == 0)
            {
                Utils.SetVisibility(this, false);
            }
        }
    }
}
