using System;
using Monosyne;
using Monosyne.MVC;
using Monosyne.Scene.V3.Widgets;
using ZALVETIA.Common.UserInterface.Factory;
using Slots.Common.Models;

namespace ZALVETIA.Common.UserInterface.UserCenter.ChallengeShowroom.Medals
{
    /// <summary>
    /// Medal view used as a scroll item.
    /// </summary>
    public interface IMedalContainer: IDataView<object>, IScrollItem, IDisposable, IImageContainer 
    {
        /// <summary>
        /// World position of image ItemContainer
        /// </summary>
        Vector2D ItemContainerPosition { get; }

        /// <summary>
        /// Id of image ItemContainer
        /// </summary>
        string ItemContainerId { get; }

        /// <summary>
        /// User profile change date of corresponding medal
        /// </summary>
        DateTime Date { get; }

        /// <summary>
        /// Reward coins for corresponding medal
        /// </summary>
        double Coins { get; }
    }
}
