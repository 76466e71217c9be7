/*
 * Wheel outcome data: prize id, value and type, feature and multiplier flags, outer and inner
 * sector ids with rotate flags, plus restore and update.
 */
namespace TelmeRia.Slot.Slot.Slot263.Wheel
{
    public interface ISlot263WheelDataProvider
    {
        int PrizeId { get; }
        int PrizeValue { get; }
        bool IsFeatureActive { get; }

        PrizeType PrizeType { get; }
        
        int OuterWheelSectorId { get; }
        int InnerWheelSectorId { get; }
        
        bool NeedToRotateOuterWheel { get; }
        bool NeedToRotateInnerWheel { get; }
        
        bool IsOnMultiplierMode { get; }

        void Restore();
        void Update();
    }

    /// <summary>
    /// Undefined is last, so the enum default (zero) is Wild, not Undefined.
    /// </summary>
    public enum PrizeType
    {
        Wild,
        Jackpot,
        FreeSpins,
        Multiplier,
        Undefined
    }
}
