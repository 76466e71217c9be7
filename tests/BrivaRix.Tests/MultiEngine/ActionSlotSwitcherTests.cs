/*
 * Checks that the switch action of ActionSlotSwitcherBase activates only the chosen mode's engines
 * and sets CurrentMode once the action has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Monosyne;
using Monosyne.Scene.V3;
using ReelsEngine;
using Slots.Common.Utils;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Slot.Slot137;
using Xunit;

namespace BrivaRix.Tests.MultiEngine
{
    public class ActionSlotSwitcherTests
    {
        /// <summary>
        /// Minimal switcher with one activation controller per engine, the mode number being the
        /// engine index.
        /// </summary>
        private class TwoModeSwitcher : ActionSlotSwitcherBase<IActionSlotActivationController>
        {
            private readonly IReadOnlyList<ReelEngine> _engines;
            private readonly Game _game;

            public TwoModeSwitcher(Game game, IReadOnlyList<ReelEngine> engines)
            {
                _game = game;
                _engines = engines;
            }

            public override void Initialize()
            {
                for (var i = 0; i < _engines.Count; i++)
                    ActivationControllers.Add(new Slot137SlotActivationController(i, new[] { new ControlNode(_game) }, new[] { _engines[i] }, "show", "hide"));
            }
        }

        [Fact]
        public void TheSwitchActionTurnsTheModesEnginesOnAndTheOthersOffThenSetsTheMode()
        {
            var game = new Game();
            var config = new DefaultReelsConfig(Vector2D.Zero, new Vector2D(1000, 300), new Vector2D(200, 100), 5, 3);
            var engines = Enumerable.Range(0, 2).Select(_ => new ReelEngine(game, null, null, null, config, null)).ToList();
            // Engine 0 starts active, so the switch to mode 1 has to turn it off.
            engines[0].Active = true;
            var switcher = new TwoModeSwitcher(game, engines);
            switcher.Initialize();

            var run = new ActionLauncher(game.FramePulse).StartActionAsync(switcher.GetSwitchAction(1));
            // Starting the action does not change the mode; it is only set as the action runs.
            Assert.Equal(0, switcher.CurrentMode);
            // Up to five frames of 20 ms for the action to finish.
            for (var i = 0; i < 5 && !run.IsCompleted; i++)
                game.Tick(TimeSpan.FromMilliseconds(20));

            Assert.True(run.IsCompletedSuccessfully);
            Assert.Equal(new[] { false, true }, engines.Select(e => e.Active));
            Assert.Equal(1, switcher.CurrentMode);
        }
    }
}
