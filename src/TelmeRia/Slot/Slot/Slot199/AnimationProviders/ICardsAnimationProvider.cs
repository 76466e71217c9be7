using TelmeRia.Slot.Slot.Slot199.Models;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot199.AnimationProviders
{
    /// <summary>
    /// Provides convention for cards animation in scene
    /// </summary>
    internal interface ICardsAnimationProvider
    {
        /// <summary>
        /// Gets dictionary of animations for each card in <see cref="StaticCardIconModel"/>
        /// </summary>
        /// <param name="staticCardIconModels">Cards that will be used in animations</param>
        /// <param name="pointToFly">The object at which cards will fly</param>
        /// <param name="currencySoundComponent">Component for playing sound of appear cards</param>
        /// <returns>Dictionary that contains animation for each card</returns>
        IReadOnlyDictionary<StaticCardIconModel, AbstractIntervalAction> GetAppearActions(
            IList<StaticCardIconModel> staticCardIconModels,
            AbstractNode pointToFly,
            ControlNode currencySoundComponent,
            ControlNode featureSoundComponent);
    }
}
