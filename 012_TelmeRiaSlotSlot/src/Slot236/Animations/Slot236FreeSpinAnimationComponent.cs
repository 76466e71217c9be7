using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Platform;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot236.RandomWild;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot236.Animations
{
    /// <summary>
    /// Keeps the random-wild placement controller, the spin-stop footer and the stage holder for
    /// free-spin animations.
    /// </summary>
    internal class Slot236FreeSpinAnimationComponent : FreeSpinAnimationComponent
    {
        private readonly ISlot236RandomWildPlacementController _placementController;
        private readonly ISpinStopFooter _footer;
        private readonly IStageHolder _stageHolder;

        public Slot236FreeSpinAnimationComponent(ISlot236RandomWildPlacementController placementController, ISpinStopFooter footer, IStageHolder stageHolder)
        {
            _placementController = placementController;
            _footer = footer;
            _stageHolder = stageHolder;
        }
    }
}
