/*
 * Drives dancer animation nodes for reel animation calls, keyed by icon index. Start plays the
 * shared sound and moves the matching dancer to static and then to a per-reel state; for reel 2
 * that state is dancing_reel2. Stop halts the sound and returns the dancer to static. Durations
 * are read from the first registered dancer.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot94
{
    internal class CabaretRougeWildActivator : IReelAnimationActivator
    {
        private const string AnimPattern = "dancing_reel";
        private readonly Dictionary<int, ControlNode> _dancers = new Dictionary<int, ControlNode>();
        
        private readonly SoundPlayerNode _dancerSound;
        
        public ReelEngine Engine { get; set; }

        public CabaretRougeWildActivator(ReelEngine reelEngine, SoundPlayerNode dancerSound)
        {
            _dancerSound = dancerSound;
            Engine = reelEngine;
        }

        public void AddDancer(int iconIndex, ControlNode dancer)
        {
            // Dictionary.Add throws if a dancer is already registered for this icon index.
            _dancers.Add(iconIndex, dancer);
        }

        public void Start(int reelNumber, int iconPosition, int iconIndex, int animationNumber)
        {
            // The sound plays even when no dancer is registered for the icon.
            _dancerSound.Play();
            if (!_dancers.TryGetValue(iconIndex, out var dancer))
                return;

            dancer.PostStateMachineEvent("static");
            dancer.PostStateMachineEvent($"{AnimPattern}{reelNumber}");
        }

        public void Stop(int reelNumber, int iconPosition, int iconIndex, int animationNumber)
        {
            _dancerSound.Stop();
            
            if (!_dancers.TryGetValue(iconIndex, out var dancer))
                return;
            
            dancer.PostStateMachineEvent("static");
        }

        public float AnimationDuration(int reelNumber, int iconPosition, int iconIndex, int animationNumber)
        {
            // With no dancers registered the duration is 0.
            if (_dancers.Count <= 0)
                return 0;

            // iconIndex is ignored: the state named after the reel is timed on whichever dancer
            // the dictionary enumerates first.
            return _dancers.First().Value.FindStateDuration($"{AnimPattern}{reelNumber}");
        }

        public void Deinitialize()
        {
        }
    }
}
