/*
 * Shows the provider's current values on the golden egg icons. Initialize creates a value
 * controller bound to each golden egg id and its "coin_txt" text nodes, then subscribes to the
 * provider's change event. Every change pushes the provider's whole IconValues map into the icons.
 */
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot218;
using TelmeRia.Slot.Slot.Slot218.IconsPriceProvider;

namespace TelmeRia.Slot.Slot.Slot218.IconsPriceProvider
{
    public class Slot218ReelIconsValueComponent : SlotComponent
    {
        private readonly IIconsValueProvider _iconsValueProvider;
        private readonly IIconsValueControllerFactory _factory;

        private IIconsValueController _controller;

        public Slot218ReelIconsValueComponent(
            IIconsValueProvider iconsValueProvider,
            IIconsValueControllerFactory factory)
        {
            _iconsValueProvider = iconsValueProvider;
            _factory = factory;
        }

        public override void Initialize()
        {
            base.Initialize();

            _controller = _factory.Create(
                MachineEnvironment.IconModel,
                Slot218Constants.GoldenEggIds,
                "coin_txt");
            // Subscribed only after _controller exists, so the handler never runs against a null
            // controller.
            _iconsValueProvider.OnValuesChanged += _iconsValueProvider_OnValuesChanged;
        }

        private void _iconsValueProvider_OnValuesChanged()
        {
            _controller.UpdateValues(_iconsValueProvider.IconValues);
        }
    }
}
