namespace TelmeRia.Slot.Slot.Slot141.Scatter
{
    using TelmeRia.Slot.Slot.Slot134.Scatter;

    /// <summary>
    /// Runs Slot141's wheel bonus (its free-spins multiplier pick) on scatter entry, the way
    /// Slot134's wheel component runs it.
    /// </summary>
    internal class Slot141WheelOfFortuneComponent : Slot134WheelOfFortuneComponent
    {
        public Slot141WheelOfFortuneComponent(Slot141WheelOfFortuneBonus bonusGame) : base(bonusGame)
        {
        }
    }
}
