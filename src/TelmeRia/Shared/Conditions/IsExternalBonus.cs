using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Shared.Conditions
{
    /// <summary>
    /// Condition: the spin opens an external bonus game, its response carrying the external bonus
    /// game feature. No file gives that trigger type's string: "EXTERNAL_BONUS_GAME" is this build's.
    /// </summary>
    public class IsExternalBonus<TResponse> : IResponseCondition<TResponse> where TResponse : SpinResponse
    {
        public const string TriggerType = "EXTERNAL_BONUS_GAME";

        public bool IsSatisfied(TResponse current, TResponse previous) => current.IsFeatureExists(TriggerType);
    }
}
