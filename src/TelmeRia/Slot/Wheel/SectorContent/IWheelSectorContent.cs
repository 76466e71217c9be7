using System;

namespace TelmeRia.Slot.Wheel.SectorContent
{
    /// <summary>
    /// What a wheel sector holds: its content type (a prize kind, a jackpot...) and the amount it pays.
    /// </summary>
    public interface IWheelSectorContent : IDisposable
    {
        event Action<long> WinAmountChanged;

        event Action<int> ContentTypeChanged;

        int ContentType { get; set; }

        long WinAmount { get; set; }
    }
}
