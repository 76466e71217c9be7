// Stand-in for the engine's Monosyne.Scene.V2.ParticleSceneObject: a particle effect; no particles are made, so
// the effect only counts how long it has run.
namespace Monosyne.Scene.V2
{
    public class ParticleSceneObject : SceneObject
    {
        public ParticleSceneObject(Game game) : base(game)
        {
        }

        /// <summary>How long the effect has run since it was started or reset.</summary>
        public System.TimeSpan Elapsed { get; private set; }

        public override void Update(GameTime gameTime, Models.TransformModel transformModel, Models.ColorCorrectionModel colorCorrectionModel, Models.AbstractModel[] customModels)
        {
            base.Update(gameTime, transformModel, colorCorrectionModel, customModels);
            Elapsed += gameTime.ElapsedTime;
        }

        /// <summary>Starts the effect over.</summary>
        public void Reset() => Elapsed = System.TimeSpan.Zero;
    }
}
