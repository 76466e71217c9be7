/*
 * Finds the spin button by its fixed scene id inside a container and builds a regular
 * SpinButtonView around it. A null container or a missing object raises an exception instead of
 * returning null.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ReelsEngine.V2ToV3Migration;
using System;

namespace TelmeRia.Slot.Footer.SpinButtons
{
    public static class SpinButtonViewHelper
    {
        private const string SpinButtonId = "spin_button";
        private const string MissingButtonMessageFormat = @"The scene doesn't contain the object with id '{0}'";

        public static Regular.SpinButtonView CreateSpinButtonView(
            this Monosyne.Components.GameComponent component)
        {
            return new Regular.SpinButtonView(SpinButtonViewHelper.FindSpinButton(component));
        }

        /// <summary>
        /// Delegates to the GameComponent overload and casts the result, so a spin_button object
        /// that isn't a ButtonNode throws InvalidCastException.
        /// </summary>
        public static ButtonNode FindSpinButton(ContainerNode container) => (ButtonNode)FindSpinButton((Monosyne.Components.GameComponent)container);

        public static Monosyne.Components.GameComponent FindSpinButton(Monosyne.Components.GameComponent container)
        {
            if (container == null)
                throw new ArgumentNullException(nameof(container));
            // If nothing has this id, the method throws ArgumentException with the id in its
            // message.
            Monosyne.Components.GameComponent spinButton = container.FindById<Monosyne.Components.GameComponent>(SpinButtonId);
            if (spinButton == null)
                throw new ArgumentException(string.Format(SpinButtonViewHelper.MissingButtonMessageFormat, SpinButtonId), nameof(container));
            return spinButton;
        }
    }
}
