/*
 * Builds the reel engine during environment setup and stores it as the machine environment's
 * ReelEngine. Load must run before ProcessEnvironment, because Load saves the game object that
 * every engine constructor receives. The generic component creates any ReelEngine subtype by
 * reflection from a fixed argument list. The rhombus component instead calls its engine's
 * constructor directly, passing per-reel heights and an offset calculator.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelEngineInfra.ReelConfig;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.SlotCommon;
using System;
using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.EnvironmentComponents
{
    /// <summary>
    /// The shared base. Subclasses decide only which engine CreateEngine builds. Loading and
    /// storing the engine are done here.
    /// </summary>
    internal abstract class ReelEngineComponentBase : EnvironmentComponent
    {
        public abstract ReelEngine CreateEngine();

        protected Monosyne.Game Game;
        /// <summary>
        /// Passed to every engine constructor. It defaults to false here and in the plain
        /// components, but to true in the rhombus component.
        /// </summary>
        protected bool FixFirstLineShift;

        protected ReelEngineComponentBase(bool fixFirstLineShift = false)
        {
            FixFirstLineShift = fixFirstLineShift;
        }

        /// <summary>
        /// Stores the game for later use by CreateEngine. If ProcessEnvironment runs without this
        /// call, the engine is built with a null game.
        /// </summary>
        public override void Load(LoadContext context)
        {
            base.Load(context);
            Game = context.Game;
        }

        public override void ProcessEnvironment()
        {
            // Calls Initialize on the new engine and stores its return value, not the freshly
            // constructed engine, as the environment's ReelEngine.
            MachineEnvironment.ReelEngine = CreateEngine().Initialize();
        }
    }

    internal class ReelEngineComponent<TReelEngine> : ReelEngineComponentBase where TReelEngine : ReelEngine
    {
        public ReelEngineComponent(bool fixFirstLineShift = false) : base(fixFirstLineShift)
        {
        }

        public override ReelEngine CreateEngine()
        {
            // The reflection call needs TReelEngine to have a public constructor matching these
            // seven arguments in this order. Otherwise it fails at runtime rather than at compile
            // time.
            return (TReelEngine)Activator.CreateInstance(typeof(TReelEngine), new object[]
                {
                    Game, MachineEnvironment.IconRenderObject, MachineEnvironment.AnimIconRenderObject, MachineEnvironment.IconModel, MachineEnvironment.ReelConfig, MachineEnvironment.IconEnumerator, FixFirstLineShift
                });
        }
    }

    /// <summary>
    /// The non-generic form builds the base ReelEngine itself.
    /// </summary>
    internal class ReelEngineComponent : ReelEngineComponent<ReelEngine>
    {
        public ReelEngineComponent(bool fixFirstLineShift = false) : base(fixFirstLineShift)
        {
        }
    }

    internal class RhombusReelEngineComponent : ReelEngineComponentBase
    {
        private readonly IReadOnlyList<int> _reelsHeight;
        private readonly IRhombusReelEngineOffsetCalculator _offsetCalculator;

        /// <summary>
        /// The heights and the offset calculator are kept and passed to the rhombus engine.
        /// FixFirstLineShift defaults to true here.
        /// </summary>
        public RhombusReelEngineComponent(IReadOnlyList<int> reelsHeight, IRhombusReelEngineOffsetCalculator offsetCalculator, bool fixFirstLineShift = true) : base(fixFirstLineShift)
        {
            _reelsHeight = reelsHeight;
            _offsetCalculator = offsetCalculator;
        }

        public override ReelEngine CreateEngine()
        {
            return new RhombusSlotReelEngine(Game, MachineEnvironment.IconRenderObject, MachineEnvironment.AnimIconRenderObject, MachineEnvironment.IconModel, MachineEnvironment.ReelConfig, MachineEnvironment.IconEnumerator, _reelsHeight, _offsetCalculator, FixFirstLineShift);
        }
    }
}
