/*
 * Builds the free-spin win presentation for wild reels: play the win sound, blink all winning
 * lines through Slot276AllScaleBlinkAction, then stop the sound. The wild reel indices are read
 * from the data provider when the blink is built, not when this action is constructed.
 */
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Sounds;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using ReelsEngine.V2ToV3Migration;
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Slot.Actions.Scale;
using TelmeRia.Slot.Slot.Slot276.Characters.Cleo;

namespace TelmeRia.Slot.Slot.Slot276.WinLines
{
    internal class Slot276FreeSpinWildLineAction : BaseWinScaleAction
    {
        private readonly Slot276WildReelDataProvider _dataProvider;
        /// <summary>
        /// This holds the wild reel controller; the reel indices come from _dataProvider.
        /// </summary>
        private readonly Slot276WildReelController _wildReels;

        public Slot276FreeSpinWildLineAction(IReelEngine engine, List<Line> winLines,
            List<List<int>> viewReels, ISpinConfig config, ISoundPlayerWrapper winSound,
            GameComponent objectToScale, Slot276WildReelDataProvider dataProvider, Slot276WildReelController wildReels)
            : base(engine, winLines, viewReels, config, winSound, objectToScale)
        {
            _dataProvider = dataProvider;
            _wildReels = wildReels;
        }

        protected override AbstractIntervalAction Build()
        {
            // With no win lines, only the configured NoWinDelay is waited and no sound is played.
            if (WinLines.Count == 0) return new DelayAction(Config.NoWinDelay);
            return new SequenceInterval(
            new PlaySoundAction(WinSound),
            AllLineBlinkAction(WinLines),
            new StopSoundAction(WinSound));
        }

        protected virtual AbstractIntervalAction AllLineBlinkAction(List<Line> lines)
        {
            var wildReels = _dataProvider.GetWildReels();
            return new Slot276AllScaleBlinkAction(Engine, lines, ViewReels, Config, WinSound, ObjectToScale, _wildReels, wildReels);
        }
    }
}
