using System.Threading.Tasks;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Components.StartSlot
{
    /// <summary>
    /// The start-slot animation played under a fade node at the given fade, as Slot67's start
    /// animation adds a fade node to its scene; the node goes with the animation.
    /// </summary>
    public class StartSlotAnimationWithFadeComponent : StartSlotAnimationV3Component
    {
        private readonly float _fade;

        public StartSlotAnimationWithFadeComponent(string animStateName, float fade) : base(animStateName)
        {
            _fade = fade;
        }

        protected override async Task CreateAnimationAsync()
        {
            await base.CreateAnimationAsync();
            Animation.AddChild(new FadeNode(Animation.Game) { Fade = _fade });
        }
    }
}
