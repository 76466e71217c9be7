/*
 * Sets up the icon enumerators of all engines at game start. Each enumerator gets its regular spin
 * strips, its active flag for the start response, and random placeholder initial reels sized to
 * its mapping's bounds.
 */
using System;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Slot.Slot143
{
    internal class Slot143IconEnumeratorComponent : MultiEngineIconEnumeratorComponent
    {
        private const int MaxFakeInitialIconId = 13;
        private const int MinFakeInitialIconId = 4;
        
        protected override Func<int, int> GetIconsRandomFunc(int index)
        {
            // Ignores both the engine index and the argument, so every placeholder icon is drawn
            // at random between the two constants.
            return i => Random.Next(MinFakeInitialIconId, MaxFakeInitialIconId);
        }

        protected override void PrepareEnumerator()
        {
            var multiEnvironment = (MultiEngineMachineEnvironment) MachineEnvironment;
            var initialReels = ReelsProbe.ToLineReel(GetInitialReels);
            var response = MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse;
            for (var enginesIndex = 0; enginesIndex < multiEnvironment.EnginesCount; enginesIndex++)
            {
                var mapping = _reelMappings[enginesIndex];
                _iconEnumerators[enginesIndex].SetSpinedReels(_multiRegularSpinReels[enginesIndex]);
                // Whether an engine is active is decided from the initial reels and the start-game
                // spin response, before its placeholder reels are set.
                _responseHolder.IsActiveEngines[enginesIndex] = mapping.IsActive(initialReels, response, null);
                _iconEnumerators[enginesIndex].SetInitialReels(CreateFakeInitialReels(enginesIndex, mapping.Bounds.Width, mapping.Bounds.Height));
            }
        }
    }
}
