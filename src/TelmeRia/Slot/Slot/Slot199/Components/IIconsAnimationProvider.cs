using TelmeRia.Slot.Slot.Slot199.Models;
using Monosyne.Actions.Interval;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot199.Components
{
    /// <summary>
    /// Provides the ability to create animations for all types of icon processing
    /// </summary>
    internal interface IIconsAnimationProvider
    {
        /// <summary>
        /// Get actions that appears static icons
        /// </summary>
        /// <param name="models"> Icon models. Icons must be static and appear.</param>
        /// <param name="iconsState"> State in which icons will be present </param>
        AbstractIntervalAction GetAppearIconsAction(IList<OverlayIconModel> models, int iconsState);

        /// <summary>
        /// Get actions that landings icons state
        /// </summary>
        /// <param name="models"> Icon models. Icons must be transformed after landing</param>
        /// <param name="iconsState"> State in which icons will be transformed</param>
        AbstractIntervalAction GetLandingIconsAction(IList<OverlayIconModel> models, int iconsState);

        /// <summary>
        /// Get actions that transform icons state
        /// </summary>
        /// <param name="models"> Icon models. Icons must be transformed in neighbour weilds</param>
        /// <param name="iconsState"> State in which ready to transform </param>
        AbstractIntervalAction GetTransformationIconsAction(IList<OverlayIconModel> models, int iconsState);

        /// <summary>
        /// Front action that transition icon states fade to up in both cases appear/recovery
        /// </summary>
        /// <param name="models"> Icon models. Icons must be recovered and appeared.</param>
        /// <param name="positionStates"> Positions and states matched, from which positions should clear previous states</param>
        AbstractIntervalAction GetRecoveryIconsAction(IList<OverlayIconModel> models, IDictionary<int, PositionState> positionStates);

        /// <summary>
        /// Landing icon animation action that hide icon and display landing icon one at a time
        /// </summary>
        /// <param name="model">Icon model. Icon must be transformed after landing</param>
        /// <param name="iconState">State in which icons will be landing</param>
        AbstractIntervalAction GetLandingIconAction(OverlayIconModel model, int iconState);

        /// <summary>
        /// Appear icon animation action that show icon one at a time
        /// </summary>
        /// <param name="model">Icon model. Icon must be appeared one at a time</param>
        /// <param name="iconState">State in which icons will be appeared</param>
        AbstractIntervalAction GetAppearIconAction(OverlayIconModel model, int iconState);

        /// <summary>
        /// Recovery icon animation action that from ready state to appeared and static states one at a time
        /// </summary>
        /// <param name="model">Icon model. Icon will be changed from ready state to appeared and static states</param>
        /// <param name="iconState">State in which icons will be recovered</param>
        AbstractIntervalAction GetRecoveryIconAction(OverlayIconModel model, int iconState);
    }
}
