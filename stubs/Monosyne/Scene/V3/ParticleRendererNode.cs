// Stand-in for the engine's Monosyne.Scene.V3.ParticleRendererNode: a particle effect; no particles are made, so
// the effect only counts how long it has run and keeps its root layer's emitter settings.
using System;
using Monosyne.Models;

namespace Monosyne.Scene.V3
{
    public class ParticleRendererNode : AbstractNode
    {
        public ParticleRendererNode(Game game) : base(game)
        {
        }

        /// <summary>How long the effect has run since it was started or reset.</summary>
        public TimeSpan Elapsed { get; private set; }

        public override void Update(GameTime time, TransformModel transformModel, AbstractModel[] customModels)
        {
            base.Update(time, transformModel, customModels);
            Elapsed += time.ElapsedTime;
        }

        /// <summary>The effect's top layer, whose emitter settings can be changed while it runs.</summary>
        public ParticleLayer RootLayer { get; private set; } = new ParticleLayer();

        /// <summary>Starts the effect over.</summary>
        public void Reset() => Elapsed = TimeSpan.Zero;

        /// <summary>Builds the layers anew, so that settings changed while the effect ran are back to their start.</summary>
        public void ReInitialize() => RootLayer = new ParticleLayer();
    }
}
