/*
 * Four cash icon animation kinds; Regular is 0 and so the default.
 */
namespace TelmeRia.Slot.Slot.Slot221.ScatterPay {
    public enum Slot221CashIconAnimationType {
        Regular,
        FreeSpin,
        Jackpot,
        Bonus
    }
}
