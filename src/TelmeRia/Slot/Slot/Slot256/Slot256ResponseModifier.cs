/*
 * Rewrites a spin response before it is used. Every view-reel cell whose icon id is a key of the
 * dynamic icon map is replaced by the mapped id. A "DYNAMIC_ICON" feature is then appended that
 * lists each original id with its flat position. A response with no matching icons is left
 * untouched and gets no feature.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.ReponseModifiers;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot256
{
    public class Slot256ResponseModifier : IResponseModifier<SpinResponse>
    {
        private readonly IDictionary<int, int> _dynamicIconsMap;

        public Slot256ResponseModifier(IDictionary<int, int> dynamicIconsMap)
        {
            _dynamicIconsMap = dynamicIconsMap;
        }

        public void Modify(SpinResponse current, SpinResponse previous)
        {
            var iconsToSubstitute = current.ViewReels.Find(_dynamicIconsMap.Keys.ToList());
            var reelCount = current.ViewReels.Count;

            if (!iconsToSubstitute.Any())
            {
                return;
            }
            
            var featureMessage = new FeatureMessage
            {
                Values = new List<object>(),
                TriggerType = "DYNAMIC_ICON"
            };

            foreach (var iconIndex in iconsToSubstitute)
            {
                var position = iconIndex.Line * reelCount + iconIndex.Reel;
                // The DynamicIcon keeps the original id while the cell receives the mapped id. For
                // example, with a map entry 26→2 an icon 26 becomes 2 but is recorded as 26.
                var substitutedIconId = _dynamicIconsMap[iconIndex.DrawableIndex];
                var dynamicIcon = new DynamicIcon
                {
                    id = iconIndex.DrawableIndex,
                    position = position
                };
                
                // Substitute icon
                current.ViewReels[iconIndex.Reel][iconIndex.Line] = substitutedIconId;
                featureMessage.Values.Add(dynamicIcon);
            }

            // Reached only when at least one icon was substituted, so the feature is never added
            // empty.
            current.Features.Add(featureMessage);
        }
    }
}
