namespace TelmeRia.Slot.SlotCommon.Slot223
{
    /// <summary>
    /// The response's GameStage values the scatter selector tells apart: the regular stage, and the
    /// super stage (Slot223Constants.Tier0GameStage, the one whose popup posts "tier0").
    /// </summary>
    public static class ScatterStageData
    {
        public static class Stage
        {
            public const int Regular = 0;
            public const int Super = 1;
        }
    }
}
