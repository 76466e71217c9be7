/*
 * IconData records an icon's id, corrected id, reel, line and entity. The manager computes
 * upgraded wild ids and tests whether a cell lies in a burning wild's area. It also returns a
 * cell's corrected id from a list of IconData. GetIconId gives the raw id unless the current spin
 * result carries wild ids and an entry matches the cell.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Components;
using Monosyne.Entities;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot108
{
    internal class IconData
    {
        public int Id;
        public int CorrectedId;
        public int Reel;
        public int Line;
        public Entity Entity;

        public IconData(int id, int reel, int line, Entity entity, int correctedId = -1)
        {
            Id = id;
            // A correctedId of -1, the default, means the corrected id equals the id.
            CorrectedId = correctedId != -1 ? correctedId : id;
            Reel = reel;
            Line = line;
            Entity = entity;
        }
    }
    
    internal class Slot108SubstituteIconIdManager : SlotComponent
    {
        /// <summary>
        /// Ids that step up by exactly one: 14 to 15, 16 to 17, 17 to 18, 19 to 20, 20 to 21.
        /// </summary>
        private static readonly int[] IconAllowedPlusOne = new[]
        {
            Slot108Constants.X2WildId, Slot108Constants.X1WildIdAnimatedWild,
            Slot108Constants.X2WildIdAnimatedWild, Slot108Constants.X1WildIdAnimatedScatter,
            Slot108Constants.X2WildIdAnimatedScatter
        };

        /// <summary>
        /// The scatter becomes the X1 animated wild, 11 to 16. Ids 1 to 12 become X1 (0), and X1
        /// becomes X2 (0 to 14). Listed ids rise one level and X3 forms stay the same.
        /// </summary>
        public int CorrectIconId(int currentIconId)
        {
            if (currentIconId == Slot108Constants.ScatterId)
            {
                return Slot108Constants.X1WildIdAnimatedWild;
            }

            // Covers ids 1 to 12 inclusive, including the small burning wild. The scatter, 11, is
            // already handled above.
            if (currentIconId > 0 && Slot108Constants.SmallBurningWildId >= currentIconId)
            {
                return Slot108Constants.X1WildId;
            }

            if (currentIconId == Slot108Constants.X1WildId)
            {
                return Slot108Constants.X2WildId;
            }

            if (IconAllowedPlusOne.Contains(currentIconId))
            {
                return currentIconId + 1;
            }

            // X3 forms keep their level.
            if (currentIconId == Slot108Constants.X3WildId ||
                currentIconId == Slot108Constants.X3WildIdAnimatedWild ||
                currentIconId == Slot108Constants.X3WildIdAnimatedScatter)
            {
                return currentIconId;
            }

            // Any other unlisted id (13 and above, or negative) falls back to plain X1.
            return Slot108Constants.X1WildId;
        }

        public bool IconShouldBeTransformed(int line, int reel, IconData explodingIcon)
        {
            int row = explodingIcon.Line;
            int column = explodingIcon.Reel;
            
            if (explodingIcon.Id == Slot108Constants.SmallBurningWildId)
            {
                var lineClose = (line == row || line == row + 1);
                var reelClose = (reel == column || reel == column + 1);
                return lineClose && reelClose;
            }

            if (explodingIcon.Id == Slot108Constants.BigBurningWildId)
            {
                var lineClose = (line >= row - 1 && line <= row + 1);
                var reelClose = (reel >= column - 1 && reel <= column + 1);
                return lineClose && reelClose;
            }

            return false;
        }
        
        public int GetIconId(int id, int reel, int line, List<IconData> transformedIconData)
        {
            // Reads the shared current spin result, not data passed by the caller.
            var spinResult = MachineEnvironment.ResponseWrapper.SpinResult;
            if (spinResult.wildIconInfo == null || spinResult.wildIconInfo.wildIds.Count == 0)
            {
                return id;
            }

            // If several entries share a cell, only the first one's corrected id is used.
            var closureData = transformedIconData.FirstOrDefault(x => x.Line == line && x.Reel == reel);
            if (closureData != null)
                return closureData.CorrectedId;

            return id;
        }
    }
}
