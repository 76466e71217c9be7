namespace TelmeRia.Core.AnimationActivators
{
    /// <summary>
    /// Names in a wild object: the art of icon n is its child "wild_n", animation n starts with state
    /// "start_n" and "default" stops it, as the feature objects' (FeatureNameConvention).
    /// </summary>
    public class WildNameConvention : IReelAnimationNameConvention
    {
        public string GetIconName(int iconIndex)
        {
            return $"wild_{iconIndex}";
        }

        public string GetStartStateName(int animationNum)
        {
            return $"start_{animationNum}";
        }

        public string GetStopStateName()
        {
            return "default";
        }
    }
}
