using System;
using ZALVETIA.Common.Model.BoostMode.Model;
using Slots.Common.API.Model.BoostMode;

namespace ZALVETIA.Common.Model.BoostMode
{
    public interface IBoostableFeatureIcon : IDisposable
    {
        /// <summary>
        /// Set feature icon depends on boost type.
        /// </summary>
        /// <param name="feature">Feature identifier.</param>
        /// <param name="boostType">Boost type, depends on it the required icon view is chosen.</param>
        void SetIconsView(BoostableFeature feature, BoostType boostType);
        
        /// <summary>
        /// Set the text specified in multiplier.
        /// </summary>
        /// <param name="multiplier">Integer value from server of the multiplier.</param>
        /// <param name="boostType">Boost type, depends on it the required icon view is chosen to print text inside.</param>
        void SetMultiplierText(int multiplier, BoostType boostType);
    }
}
