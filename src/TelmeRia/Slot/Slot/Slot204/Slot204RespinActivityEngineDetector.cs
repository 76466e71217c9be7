/*
 * Layers the injected base respin detector over the generic respin checks. Respins it marks as
 * base respins are excluded, judged on the current response when there is no previous one and on
 * the previous response otherwise.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;

namespace TelmeRia.Slot.Slot.Slot204
{
    internal class Slot204RespinActivityEngineDetector : ReSpinsActivityEngineDetector
    {
        private readonly MultiEngine.ActivityDetectors.IActivityEngineDetector _baseRespinDetector;

        public Slot204RespinActivityEngineDetector(MultiEngine.ActivityDetectors.IActivityEngineDetector baseRespinDetector)
        {
            _baseRespinDetector = baseRespinDetector;
        }

        /// <summary>
        /// Passes the response's own view reels and a null previous response, so the detector must
        /// accept null there.
        /// </summary>
        private bool IsBaseRespin(SpinResponse response)
        {
            return _baseRespinDetector.IsActive(response.ViewReels, response, null);
        }

        public override bool IsActive(List<List<int>> viewReels, SpinResponse current, SpinResponse previous)
        {
            if (previous == null)
            {
                return IsActive(current) && !IsBaseRespin(current);
            }

            // The spin that opens a respin sequence is always reported inactive.
            if (IsFirstReSpin(current, previous))
            {
                return false;
            }

            // On the closing respin only the previous response is checked, so a base respin there
            // keeps this spin inactive.
            if (IsLastReSpin(current, previous))
            {
                return !IsBaseRespin(previous);
            }

            return IsActive(current) && !IsBaseRespin(previous);
        }
    }
}
