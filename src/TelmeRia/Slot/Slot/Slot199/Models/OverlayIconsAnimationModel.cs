using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot199.Models
{
    /// <summary>
    /// The overlay icons of one slot 199 spin: those made by merging positions (to transform into)
    /// and those that land; a list is null when there is nothing of its kind.
    /// </summary>
    internal class OverlayIconsAnimationModel
    {
        public IList<OverlayIconModel> TransformationModels { get; set; }
        public IList<OverlayIconModel> LandingModels { get; set; }
    }
}
