/*
 * Pairs an array of wheel items with the boost type, value and index copied from one boost item.
 * SetBoost returns the same instance so calls can be chained, and the boost fields keep their
 * defaults until it is called.
 */
namespace TelmeRia.Minigame.MiniGame166
{
    internal class MiniGame166WheelsData
    {
        public WheelItem[] Wheels { get; }
        public string BoostType { get; private set; }
        public double BoostValue { get; private set; }
        public int Index { get; private set; }

        public MiniGame166WheelsData(WheelItem[] wheels)
        {
            this.Wheels = wheels;
        }

        public MiniGame166WheelsData SetBoost(MiniGame166BonusBoostItem boostItem)
        {
            this.BoostType = boostItem.BoostType;
            this.BoostValue = boostItem.BoostValue;
            this.Index = boostItem.Index;
            return this;
        }
    }
}
