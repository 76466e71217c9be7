/*
 * Wraps a scene object as an avatar control whose only extra part is the child sprite node,
 * exposed through Sprite once component initialization has run.
 */
namespace ZALVETIA.Common.UserInterface.UserCenter.UserProfile.UserEdit
{
	using Monosyne.Scene.V3;
	using Slots.Common;
	using Slots.Common.Scene.Resources;
	using Slots.Common.Screen;

	[NotUniquePerMoment(3)]
	[DynamicSceneResource("UserProfile/Avatars/{big_x00}.object", SceneAspect.Pc)]
	public class AvatarUiControl : UiControl
	{
		#region Properties
		protected SpriteNode _sprite;
		public SpriteNode Sprite { get { return _sprite; } }
		#endregion

		public AvatarUiControl(AbstractNode rootNode) : base(rootNode) { }

		#region UiControl impl
		protected override void InitializeComponents()
		{
			// Assigned before the base call, so the field is already set when base initialization
			// runs.
			_sprite = _sceneObject.FindById<SpriteNode>("sprite");
			base.InitializeComponents();
		}
		#endregion
	}
}
