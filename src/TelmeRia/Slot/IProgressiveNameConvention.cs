/*
 * Names of scene elements for a progressive feature: holder, bar, size and progress values, coin
 * and key prizes, spin feedback, promotion, flying object and win states, each as a string.
 */
namespace TelmeRia.Slot
{
    public interface IProgressiveNameConvention
    {
        string ProgressHolder { get; }
        string ProgressBar { get; }
        string ProgressSize { get; }
        string EndProgress { get; }
        string CurrentProgress { get; }
        string PrizeCoins { get; }
        string PrizeKeys { get; }
        string SpinFeedBack { get; }
        string SpinFeedBackState { get; }
        string PromotionObject { get; }
        string PromotionState { get; }
        string PromotionStateReset { get; }
        string FlyingObjState { get; }
        string WinState { get; }

    }
}
