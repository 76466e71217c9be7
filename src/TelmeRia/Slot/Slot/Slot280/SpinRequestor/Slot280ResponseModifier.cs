/*
 * Rebuilds the reel grid of a smaller spin response by writing it into a copy of the previous
 * response's larger grid, but only while the "Is5IconsRespinFeatureActive" condition holds. The
 * game zone win index picks which quadrant of the previous grid is overwritten, so the rest of the
 * previous symbols stay visible around it. For example, with ReelCount 5 and LineCount 3, index 3
 * gives offset (5, 3). Current reel 0, row 0 then lands at previous reel 5, row 3. The merged grid
 * replaces the current response's ViewReels.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.ReponseModifiers;
using System;
using System.Collections.Generic;
using System.Linq;
using Monosyne;
using TelmeRia.Slot.Slot.Slot280.Config.Regular;

namespace TelmeRia.Slot.Slot.Slot280.SpinRequestor
{
    public class Slot280ResponseModifier : IResponseModifier<SpinResponse>
    {
        private readonly int _reelCount;
        private readonly int _lineCount;
        private readonly ICondition _condition;

        public Slot280ResponseModifier(IConditionProvider conditionProvider, ISlot280RegularConfig config)
        {
            _reelCount = config.ReelCount;
            _lineCount = config.LineCount;
            _condition = conditionProvider.GetCondition<ICondition>("Is5IconsRespinFeatureActive");
        }
        
        public void Modify(SpinResponse current, SpinResponse previous)
        {
            if (!_condition.IsSatisfied())
            {
                return;
            }

            // Only a response with fewer reels than the previous one is merged; an equal or larger
            // grid is left as the server sent it.
            if (current.ViewReels.Count >= previous.ViewReels.Count)
            {
                return;
            }
            
            int index = current.GetGameZoneWinIndexFeature().Index;
            
            List<List<int>> currentReels = current.ViewReels;
            // Each inner list is copied so that writing into the grid never changes the previous
            // response's own ViewReels.
            List<List<int>> previousReels = previous.ViewReels.Select(x => x.ToList()).ToList();

            Point position = GetSlotPosition(index);
            CopyListToList(currentReels, previousReels, position);
            
            current.ViewReels = previousReels;
        }

        /// <summary>
        /// Maps indexes 0 to 3 to the four quadrant origins as (reel offset, row offset); any other
        /// index falls back to the top-left origin.
        /// </summary>
        private Point GetSlotPosition(int slotIndex)
        {
            switch (slotIndex)
            {
                case 0: return new(0, 0);
                case 1: return new(_reelCount, 0);
                case 2: return new(0, _lineCount);
                case 3: return new(_reelCount, _lineCount);
                default: return new(0, 0);
            }
        }
        
        private void CopyListToList(List<List<int>> src, List<List<int>> dst, Point position)
        {
            // X offsets the outer reel index and Y offsets the row inside each reel.
            for (int i = 0, x = position.X; i < src.Count; i++, x++)
            {
                for (int j = 0, y = position.Y; j < src[i].Count; j++, y++)
                {
                    // dst must have at least X + src.Count reels, each with at least Y +
                    // src[i].Count rows, or List indexing throws ArgumentOutOfRangeException.
                    dst[x][y] = src[i][j];
                }
            }
        }
    }
}
