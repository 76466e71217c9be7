// Stand-in for the engine's Monosyne.Scene.V3.ParticleNode: the base of the particle effect nodes; no particles are
// made, so an effect only counts how long it has run since it was started or reset.
using System;
using Monosyne.Models;

namespace Monosyne.Scene.V3
{
    public class ParticleNode : AbstractNode
    {
        public ParticleNode(Game game) : base(game)
        {
        }

        /// <summary>How long the effect has run since it was started or reset.</summary>
        public TimeSpan Elapsed { get; private set; }

        public override void Update(GameTime time, TransformModel transformModel, AbstractModel[] customModels)
        {
            base.Update(time, transformModel, customModels);
            Elapsed += time.ElapsedTime;
        }

        /// <summary>Starts the effect over.</summary>
        public void Reset() => Elapsed = TimeSpan.Zero;
    }
}
