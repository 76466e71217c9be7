/*
 * Classifies reel engines by index: every engine other than the regular and animation ones counts
 * as a respin engine.
 */
using TelmeRia.Slot.Interfaces;

namespace TelmeRia.Slot.Slot.Slot178.ReSpin
{
    internal class Slot178RespinHelper : IRespinHelper
    {
        private readonly int _regularEngineIndex;
        private readonly int _animEngineIndex;

        public Slot178RespinHelper(int regularEngineIndex, int animEngineIndex)
        {
            _regularEngineIndex = regularEngineIndex;
            _animEngineIndex = animEngineIndex;
        }

        public bool IsRespinEngine(int index)
        {
            // If the two indexes are equal, only one engine is excluded.
            return index != _regularEngineIndex && index != _animEngineIndex;
        }
    }
}
