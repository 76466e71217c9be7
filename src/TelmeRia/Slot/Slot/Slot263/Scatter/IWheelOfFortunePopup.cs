/*
 * Popup with a unit result that exposes its wheel node, awaitable show and finish steps, and a
 * click sound.
 */
using System.Threading.Tasks;
using Monosyne.Scene.V3;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot263.Scatter
{
    public interface IWheelOfFortunePopup : IPopupV3<Monosyne.Unit>
    {
        AbstractNode Wheel { get; }
        
        Task ShowAsync();
        Task FinishAsync(bool isJackpotWon);
        void PlayClickSound();
    }
}
