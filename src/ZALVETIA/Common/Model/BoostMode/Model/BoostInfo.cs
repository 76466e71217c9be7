/*
 * Read-only boost description built from raw values: an image URL, a duration, one booster per
 * feature, and a numeric type id that is converted to BoostType.
 */
using System;
using System.Collections.Generic;

namespace ZALVETIA.Common.Model.BoostMode.Model
{
    public class BoostInfo
    {
        public string ImageUrl { get; }

        public TimeSpan Duration { get; }
        
        public IReadOnlyDictionary<Slots.Common.API.Model.BoostMode.BoostableFeature, Booster> AvailableBoosters { get; }

        public BoostType BoostType { get; }

        public BoostInfo(
            string imageUrl,
            TimeSpan duration,
            IReadOnlyDictionary<Slots.Common.API.Model.BoostMode.BoostableFeature, Booster> availableBoosters,
            long boostModeTypeId
        )
        {
            ImageUrl = imageUrl;
            Duration = duration;
            AvailableBoosters = availableBoosters;

            BoostType boostType;
            // Parses the id's decimal text, so 1 gives Boost and 2 gives UltraBoost; 7 also
            // parses, into an unnamed value, while a number outside int range fails and leaves
            // None, the default.
            Enum.TryParse(boostModeTypeId.ToString(), out boostType);
            BoostType = boostType;
        }
    }
}
