/*
 * Plays border animations and a sound on a given set of reels. The constructor loads sounds named
 * sameReelsSound_N for N from 2 up to the column count and skips any that are missing. Start picks
 * a sound by the number of reels passed and starts the border on each of them; Stop clears the
 * border on every column and stops the last sound played.
 */
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Slot.Slot.Slot49;
using Monosyne.Scene.V3;
using Slots.Common.Utils.Machines;
using System;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot96
{
    class Slot96SpecificAnticipatorBorders
    {
        private const int IconBorderIndex = 2;
        private readonly IReelAnimationActivator _borderActivator;
        private readonly int _slotColumns;
        private readonly Dictionary<int, SoundPlayerNode> _sounds = new Dictionary<int, SoundPlayerNode>();

        private SoundPlayerNode _currentSound;

        public Slot96SpecificAnticipatorBorders(IReelAnimationActivator specificBorderActivator, int slotColumns, AbstractNode soundsScene)
        {
            _slotColumns = slotColumns;
            _borderActivator = specificBorderActivator;

            // With 5 columns this tries sameReelsSound_2 through sameReelsSound_5.
            for (Int32 i = IconBorderIndex; i < slotColumns + 1; i++)
            {
                var soundNode = soundsScene.BfSearch<ControlNode>($"sameReelsSound_{i}");
                if (soundNode != null)
                {
                    var sound = soundNode.GetSound();
                    _sounds.Add(i, sound);
                }
            }
        }
        
        public void Start(List<Int32> reels)
        {
            Int32 reelCount = reels.Count;
            // When there is no sound for this reel count, the previous _currentSound stays set and
            // Stop will stop it.
            if (_sounds.ContainsKey(reelCount))
            {
                _currentSound = _sounds[reelCount];
                _currentSound?.Play();
            }

            foreach(var reel in reels)
            {
                _borderActivator.Start(reel, -1, IconBorderIndex, IconBorderIndex);

            }
        }

        public void Stop()
        {
            for (Int32 reel = 0; reel < _slotColumns; reel++)
            {
                _borderActivator.Stop(reel, -1, IconBorderIndex, IconBorderIndex);
                
            }
            _currentSound?.Stop();
        }
    }
}
