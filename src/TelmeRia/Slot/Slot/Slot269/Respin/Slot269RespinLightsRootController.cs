/*
 * Adapts the generic respin lights interface to the Slot269 light controller, using the list of
 * non-sticky positions.
 */
using TelmeRia.Slot.Slot.Slot253.Respin;

namespace TelmeRia.Slot.Slot.Slot269.Respin
{
    public class Slot269RespinLightsRootController : IRespinLightsController
    {
        private readonly ISlot269RespinLightsController _control;
        private readonly Slot269RespinLightsDataProvider _provider;

        public Slot269RespinLightsRootController(
            ISlot269RespinLightsController control,
            Slot269RespinLightsDataProvider provider)
        {
            _control = control;
            _provider = provider;
        }

        public void ShowLights()
        {
            var lights = _provider.GetEmptyPositions();

            // A light appears only when exactly one position is left empty. With zero or several
            // empty positions, nothing is shown.
            if (lights.Count == 1)
            {
                _control.ShowLights(lights[0]);
            }
        }

        public void HideLights()
        {
            _control.HideLights();
        }
    }
}
