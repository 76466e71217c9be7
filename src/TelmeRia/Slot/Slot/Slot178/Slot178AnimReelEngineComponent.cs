using System.Collections.Generic;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.Slot.Slot137;

namespace TelmeRia.Slot.Slot.Slot178
{
    /// <summary>
    /// Slot178's animation engine: Slot137's, which mirrors the winning view on the animation engine, left alone
    /// while the machine's respin detector holds the respins, whose sticky pots play in that engine's holder. The
    /// feature-choice scatter games its module hands in are used by no file.
    /// </summary>
    internal class Slot178AnimReelEngineComponent : Slot137AnimReelEngineComponent
    {
        private readonly IActivityReSpinDetector _reSpinDetector;

        public Slot178AnimReelEngineComponent(IActivityReSpinDetector reSpinDetector, int animEngineIndex, int regularEngineIndex,
            IList<int> selectScatterMiniGameIds)
            : base(animEngineIndex, regularEngineIndex)
        {
            _reSpinDetector = reSpinDetector;
        }

        protected override bool IsAvailable => base.IsAvailable
            && !_reSpinDetector.IsActive(null, GameStateMachine.Stop.CurrentResponse, GameStateMachine.Stop.PreviousResponse);
    }
}
