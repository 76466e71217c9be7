using TelmeRia.Slot.Components;

namespace TelmeRia.Slot.Slot.Slot268.Jackpot.Denomination
{
    /// <summary>
    /// Sets the denomination state from the bet the game starts with.
    /// </summary>
    public class Slot268DenominationInitComponent : SlotComponent
    {
        private readonly Slot268DenominationController _denominationController;

        public Slot268DenominationInitComponent(Slot268DenominationController denominationController)
        {
            _denominationController = denominationController;
        }

        public override void Initialize()
        {
            base.Initialize();
            _denominationController.Initialize();
        }
    }
}
