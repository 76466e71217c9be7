using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot270.Configs
{
    /// <summary>
    /// Settings for watermark icons and their limits.
    /// </summary>
    public interface IWatermarkIconsConfig
    {
        //Список Id иконок с Watermark
        IList<int> WatermarkIcons { get; }
        
        //Максимальное число водяных знаков на одну иконку
        int MaxWatermarkOnIconAmount { get; }
        
        //Предел total_watermark_feature_limit
        int TotalWatermarkFeatureLimit { get; }
        
        //поведение показа Water Mark в начале слота.
        //True - всегда показывать,
        //False - показывать только после спина, в котором стала доступна коллекция
        bool IsShowWatermarksOnSlotStart { get; }
    }
}
