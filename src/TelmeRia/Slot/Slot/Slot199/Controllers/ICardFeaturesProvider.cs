using Monosyne;
using TelmeRia.Slot.Slot.Slot199.Models;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot199.Controllers
{
    /// <summary>
    /// Convention for building <see cref="StaticCardIconModel"/> and <see cref="FlyCardIconModel"/>
    /// for specified needs.
    /// </summary>
    internal interface ICardFeaturesProvider
    {
        /// <summary>
        /// Builds <see cref="StaticCardIconModel"/> list for specified position states.
        /// </summary>
        /// <param name="positionStates">Necessary positions and states</param>
        /// <returns>Card icon models</returns>
        IList<StaticCardIconModel> GetCardLandingIconModels(IDictionary<int, PositionState> positionStates);
        /// <summary>
        /// Builds <see cref="FlyCardIconModel"/> list for new <see cref="StaticCardIconModel"/> list that should be added to cards.
        /// </summary>
        /// <param name="cardModels">Card models that should be added to cards</param>
        /// <returns>Fly card models</returns>
        IList<FlyCardIconModel> GetFlyCardModels(IList<StaticCardIconModel> cardModels);
    }
}
