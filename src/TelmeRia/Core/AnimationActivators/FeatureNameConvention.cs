namespace TelmeRia.Core.AnimationActivators
{
    /// <summary>
    /// State names of a feature object (FeatureActivator): animation n starts with state "start_n" (the row or
    /// reel the feature plays on), and "default" stops it, as the wild objects' (WildActivator).
    /// </summary>
    public class FeatureNameConvention : IReelAnimationNameConvention
    {
        public string GetIconName(int iconIndex)
        {
            return "feature";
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
