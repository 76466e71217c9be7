/*
 * Replaces the all-lines scale-blink with one Slot276SingleWildBlinkAction covering every winning
 * icon. The wild reel controller and wild reel list are passed on, so icons on wild reels are
 * animated through the controller.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.Scale;
using TelmeRia.Slot.Slot.Slot276.Characters.Cleo;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using ReelsEngine.V2ToV3Migration;
namespace TelmeRia.Slot.Slot.Slot276.WinLines
{
    internal class Slot276AllScaleBlinkAction: AllScaleBlinkAction
    {
        private readonly Slot276WildReelController _controller;
        private readonly IList<int> _wildReels;

        public Slot276AllScaleBlinkAction(IReelEngine engine, List<Line> winLines, List<List<int>> viewReels,
            ISpinConfig config, ISoundPlayerWrapper winSound, GameComponent objectToScale,
            Slot276WildReelController controller, IList<int> wildReels) : base(engine, winLines, viewReels, config, winSound, objectToScale)
        {
            _controller = controller;
            _wildReels = wildReels;
        }

        protected override AbstractIntervalAction Build()
        {
            // With no win lines an empty action is returned and no wild blink is built. Otherwise
            // "repeated" is handed on as the animation name.
            if(WinLines.Count == 0) return new EmptyIntervalAction();
            return new Slot276SingleWildBlinkAction(Engine, WinLines, Config, "repeated", GetAllWinIcons(), ObjectToScale, _controller, _wildReels);
        }
    }
}
