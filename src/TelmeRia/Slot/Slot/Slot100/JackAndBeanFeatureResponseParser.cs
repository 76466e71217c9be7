/*
 * Turns the growing-icon feature of a spin result into reel and line positions, then splits them
 * into newly landed respin wilds and older icons. Each group's drawable index is adjusted from the
 * other icons on the same reel. Every public method rebuilds the list from the result, so changes
 * to DrawableIndex never carry over between calls.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame;
using ReelsEngine;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot100
{
    internal class JackAndBeanFeatureResponseParser
    {
        private readonly JackAndBeanSlotParams _parameters;
        private readonly IReelsConfig _config;

        public JackAndBeanFeatureResponseParser(JackAndBeanSlotParams parameters, IReelsConfig config)
        {
            _parameters = parameters;
            _config = config;
        }

        public List<IconIndex> GetAllIcons(SpinResult result)
        {
            return result.features.First(x => x.triggerType == "GROWING_ICON_FEATURE").values.Cast<GrowingIconInfo>()
                .Select(x => new IconIndex(x.iconPosition % _config.ReelCount,
                    x.iconPosition / _config.ReelCount, x.iconId, true)).ToList();
        }

        public List<IconIndex> GetNewIcons(SpinResult result)
        {
            var allIcons = GetAllIcons(result);
            var newIcons = allIcons.Where(x => x.DrawableIndex == _parameters.RespinWildId).ToList();
            foreach (var icon in newIcons)
                icon.DrawableIndex += allIcons.Count(x => x.Reel == icon.Reel);

            return newIcons;
        }

        public List<IconIndex> GetOldIcons(SpinResult result)
        {
            var buffer = GetAllIcons(result).Where(x => x.DrawableIndex != _parameters.RespinWildId).ToList();
            foreach (var reelIcons in buffer.GroupBy(x => x.Reel))
            {
                var currentMaxLine = reelIcons.Max(x => x.Line);
                foreach (var icon in reelIcons)
                    icon.DrawableIndex += currentMaxLine - icon.Line;
            }
            
            return buffer;
        }
    }
}
