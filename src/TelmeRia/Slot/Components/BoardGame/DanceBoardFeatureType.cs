namespace TelmeRia.Slot.Components.BoardGame
{
    /// <summary>
    /// Feature that a board point triggers. The values are the server's feature ids (the FeatureId of
    /// DanceBoardEvents.FeatureTriggered), given per point by the board config's PointFeatures; no code
    /// names one.
    /// </summary>
    public enum DanceBoardFeatureType
    {
    }
}
