/*
 * Adds a position index to a bonus boost item, with a State string that Slot166BoostsHelper builds
 * from the item's boost type and value.
 */
namespace TelmeRia.Minigame.MiniGame166
{
    using TelmeRia.Slot.SlotCommon.Slot166;
    using Slots.Common.API.Model.Machine;

    internal class MiniGame166BonusBoostItem : BonusBoostItem
    {
        public int Index { get; }

        public string State => Slot166BoostsHelper.GetBoostId(this.BoostType, this.BoostValue);

        public MiniGame166BonusBoostItem(int index, string boostType, double boostValue) : base(boostType, boostValue)
        {
            this.Index = index;
        }
    }
}
