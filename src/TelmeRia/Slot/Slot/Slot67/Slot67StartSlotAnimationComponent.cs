/*
 * Adds a fade node to the start animation's scene object on initialize and disposes it when
 * resources are freed. Both steps are skipped when there is no scene object.
 */
using TelmeRia.Slot.SlotCommon;
using Monosyne.Components;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot67
{
	internal class Slot67StartSlotAnimationComponent : StartSlotAnimationComponent
	{
		private FadeNode _fadeScene;

		/// <summary>
		/// The base gets the state name "anim" and a true flag.
		/// </summary>
		public Slot67StartSlotAnimationComponent() : base("anim", true)
		{
		}

		public override void Initialize()
		{
			base.Initialize();

			// The base may leave the scene object null, and then no fade node is made.
			if (this._sceneObject == null)
				return;

			this._fadeScene = new FadeNode(this._sceneObject.Game);
			_sceneObject.AddChild(this._fadeScene);
		}

		protected override void FreeResources()
		{
			if (this._sceneObject != null)
			{
				// The fade node was added under the scene object, so it is removed from there
				// before the base releases its resources.
				_sceneObject.RemoveChild(this._fadeScene, ComponentRemoveMode.Dispose);
				this._fadeScene = null;
			}

			base.FreeResources();
		}
	}
}
