/*
 * Checks that MultiEngineFreeSpinAnimationComponent builds the free-spin line action so that each
 * engine's win lines come from that engine's line model and are drawn on that engine's renderer. A
 * Probe subclass fills the component's protected fields directly with two engine slots, a response
 * holder, slot params carrying two line models, and two renderers, then builds the action from
 * per-engine win lines. The test runs the action one step and compares what each renderer was
 * given.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Polyline;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.SlotCommon;
using Xunit;

#pragma warning disable CS0618 // LoadContext and MachineEnvironment are obsolete in the parts, and still what they run on.

namespace BrivaRix.Tests.MultiEngine
{
    public class MultiEngineFreeSpinAnimationComponentTests
    {
        [Fact]
        public void EveryEngineShowsItsOwnWinLinesThroughItsOwnLineModelOnItsOwnRenderer()
        {
            var context = new LoadContext(null, null, new BaseReelsGame(null), new DefaultGraphicsSlotParams(), new ResponseWrapper(false),
                new SlotsGame(), null, null, null, null, null, null, null, null, null, null, null, new CancellationTokenSource(), new EventAggregator(), null);
            var environment = new MachineEnvironment(context, null, null, null, null, null, null, null)
            {
                FreeSpinSoundModel = new DefaultReelSoundModel(null, null, null, new List<ISoundPlayerWrapper>(), null),
            };
            var component = new Probe(environment);

            var action = component.LineAction(new List<Line>[]
            {
                new List<Line> { new Line { LineIndex = 1, IconsIndexes = new List<int>() } },
                new List<Line> { new Line { LineIndex = 2, IconsIndexes = new List<int>() } },
            });
            action.Begin();
            action.Step(16);

            // LineIndex 1 of engine 0 draws model 0's line at index 0, and LineIndex 2 of engine 1
            // draws model 1's line at index 1, so the line index counts from 1 while the model's
            // array counts from 0; each renderer starts empty, so the single line also shows
            // nothing else was added.
            Assert.Equal(new[] { component.Models[0].Lines[0] }, component.Renderers[0].DrawableLines);
            Assert.Equal(new[] { component.Models[1].Lines[1] }, component.Renderers[1].DrawableLines);
        }

        private class Probe : MultiEngineFreeSpinAnimationComponent
        {
            public readonly Model[] Models = { new Model(), new Model() };
            public readonly Renderer[] Renderers = { new Renderer(), new Renderer() };

            public Probe(MachineEnvironment environment)
            {
                SetGameEnvironment(environment);
                // The engine list has two entries, both null, matching the two models and the two
                // renderers.
                _reelEngines = new ReadOnlyCollection<ReelEngine>(new ReelEngine[2]);
                _responseHolder = new MultiEngineResponseHolder(2);
                _slotParams = new Params(Models);
                _linesRenderObjects = new ReadOnlyCollection<IReelsLinesObject>(Renderers);
            }

            public AbstractIntervalAction LineAction(List<Line>[] engineLines)
            {
                // The per-engine line lists go into SubWinLines from index 0, engine i's list at
                // index i.
                engineLines.CopyTo(_responseHolder.SubWinLines, 0);
                return BuildFreeSpinLineAction(null, new Blink());
            }
        }

        private class Params : MultiEngineSlotParams
        {
            /// <summary>
            /// Nothing in the 4 by 2 field is defined; only MultiLineModels is set, from the given
            /// models.
            /// </summary>
            public Params(IEnumerable<ILineModel> models) : base(4, 2) => MultiLineModels = new List<ILineModel>(models).AsReadOnly();

            protected override Size ViewReelsSize => new Size(4, 2);

            protected override void DefineSlotParams()
            {
            }

            protected override void DefineMapReels()
            {
            }
        }

        private class Model : ILineModel
        {
            /// <summary>
            /// Two lines so that both line indexes in the test have a line to return; GetLine
            /// indexes the array directly, so an index past 1 throws.
            /// </summary>
            public readonly ColoringLine[] Lines = { new ColoringLine(Color.White, null), new ColoringLine(Color.White, null) };

            public ColoringLine GetLine(int index) => Lines[index];
            public PolylinePoints GetLineData(int index) => null;
            public int LineCount => Lines.Length;
            public ColoringLine GetSymbolBoundLine(int index) => null;
            public PolylinePoints GetSymbolBoundLineData(int index) => null;
            public int SymbolBoundLineCount => 0;
            public ColoringLine GetReelBoundLine(int index, int icon) => null;
            public PolylinePoints GetReelBoundLineData(int reelIndex, int icon) => null;
            public int ReelBoundLineCount => 0;
        }

        private class Renderer : IReelsLinesObject
        {
            /// <summary>
            /// Collects whatever lines the action hands to this renderer.
            /// </summary>
            public List<ColoringLine> DrawableLines { get; } = new List<ColoringLine>();
        }

        private class Blink : ISpinConfig
        {
            public int[] InitialIcons => null;
            public int[][] SpinedReels => null;
            public int SpinSpeed => 0;
            public bool UseAnticipation => false;
            public int[] Directions => null;
            public int AccelerationDuration => 0;
            public int SpinStartDelay => 0;
            public int SpinStopDelay => 0;
            public int ContinueDuration => 0;
            public int NoWinDelay => 0;
            /// <summary>
            /// The blink settings are the only non-zero values in this config.
            /// </summary>
            public float BlinkDuration => 100;
            public int BlinkIterations => 2;
            public int[] SymbolReels => null;
            public float ScaleEffectDelta => 0;
            public float ScaleEffectFreezeCoef => 0;
        }
    }
}
