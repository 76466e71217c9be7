/*
 * Tests the touch-driven scatter pick game with a resource factory that records every path. Scene
 * loads get an empty ContainerNode, and the executor load gets an in-memory script whose Init and
 * Win elements each hold a single empty action of 200 and 300 milliseconds. Ticking the game 100
 * ms at a time shows when the end event fires relative to those durations.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Monosyne;
using Monosyne.Components;
using Monosyne.Platform.Android;
using Monosyne.Scene.V3;
using Monosyne.Xml;
using Slots.Common.Machines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.ScatterGame;
using Xunit;

namespace BrivaRix.Tests.ScatterGame
{
    public class ScatterGameTests
    {
        private const string Executor =
            "<Execute>" +
            "<Element name='Init'><Group><data type='EmptyAction' duration='200'/></Group></Element>" +
            "<Element name='Win'><Group><data type='EmptyAction' duration='300'/></Group></Element>" +
            "</Execute>";

        private class Resources : IResourceFactory
        {
            private readonly Game _game;
            public readonly List<string> Loaded = new List<string>();

            public Resources(Game game) => _game = game;

            /// <summary>
            /// Xml requests get a fresh parse of the Executor string, and every other request gets
            /// a new empty ContainerNode. The as cast returns null for any other T.
            /// </summary>
            public T Load<T>(string path) where T : class
            {
                Loaded.Add(path);
                if (typeof(T) == typeof(Xml))
                {
                    return Xml.Load(new MemoryStream(Encoding.UTF8.GetBytes(Executor))) as T;
                }
                return new ContainerNode(_game) as T;
            }

            /// <summary>
            /// Loading into a parent is not supported by this factory.
            /// </summary>
            public GameComponent Load(string path, ContainerNode parent) => throw new NotSupportedException();
        }

        private class PickGame : TouchableScatterGame
        {
            /// <summary>
            /// Built with null as the base argument.
            /// </summary>
            public PickGame() : base(null)
            {
            }

            /// <summary>
            /// Lets the test raise a selection the way a touch on an item would.
            /// </summary>
            public void Touch(int item) => RaiseScatterSelected(item);
        }

        [Fact]
        public void TheResultIsPlayedAfterTheOpeningAndOnlyItsEndEndsTheGame()
        {
            var game = new Game(new AndroidPlatform(null, new AndroidPlatformOptions()));
            var resources = new Resources(game);
            var scatterGame = new PickGame();
            var ended = 0;
            var picked = -1;
            scatterGame.ScatterGameEnded += () => ended++;
            scatterGame.OnSelectionScatter += i => picked = i;
            // Symbol 9 sits at row 0, column 0 and at row 1, column 1 of the grid, so Positions is
            // expected to be (0,0) then (1,1), in row order. The scene path is loaded before the
            // executor path.
            scatterGame.Create(new List<List<int>> { new List<int> { 9, 1 }, new List<int> { 2, 9 } }, 9, resources, "scatter");
            Assert.Equal(new[] { "scatter", "slot/scatterExecutor.xml" }, resources.Loaded);
            Assert.Equal(new[] { Tuple.Create(0, 0), Tuple.Create(1, 1) }, scatterGame.Positions);

            scatterGame.Start();
            scatterGame.Touch(1);
            scatterGame.ShowResults(new ScatterResponse { PossibleWins = new List<long> { 100, 200 } }, 1);
            Assert.Equal(1, picked);
            // After 400 ms the game must not have ended. If Win ran alongside the 200 ms Init it
            // would be done at 300 ms, so Win has to start after the opening.
            for (var i = 0; i < 4; i++) game.Tick(TimeSpan.FromMilliseconds(100));
            Assert.Equal(0, ended);
            // By 700 ms, 200 ms of Init plus 300 ms of Win have passed, and the end event must
            // have fired exactly once.
            for (var i = 0; i < 3; i++) game.Tick(TimeSpan.FromMilliseconds(100));

            Assert.Equal(1, ended);
            scatterGame.Dispose();
        }
    }
}
