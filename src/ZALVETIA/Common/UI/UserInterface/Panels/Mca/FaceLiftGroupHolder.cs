/*
 * Holds one FaceLiftGroupUiControl inside the TallIconGroup node of a lobby scene object and
 * passes inline group data on to it. Assign Group before calling SetData, because SetData hands
 * model.Group straight to it. GroupId reads from the stored model, so it needs SetData first.
 */
using ZALVETIA.Common.UI.UserInterface.Lobby.Items;
using ZALVETIA.Common.UI.UserInterface.Lobby.Items.BindingModels;
using Monosyne.Components;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Slots.Common.Models;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Panels.Mca
{
	[SceneResource("Lobby/sceneGroup.object")]
	[NotUniquePerMoment(10)]
	public class FaceLiftGroupHolder : LobbyUiControl, IDataView<FaceLiftInlineGroupModel>
	{
		private FaceLiftGroupUiControl _group;
		private FaceLiftInlineGroupModel _model;

		protected ControlNode _tallIconGroup;

		public override AbstractNode Container => _sceneObject;

		public int GroupId => _model.GroupId;

		public FaceLiftGroupHolder(ContainerNode root) : base(root)
		{
		}

		public FaceLiftGroupUiControl Group
		{
			get { return _group; }
			set
			{
				_group = value;
				// The container is cleared in reparent mode, not dispose mode, before the new
				// group is added, so it holds exactly one group and a replaced group is only
				// detached.
				_tallIconGroup.RemoveAllChildren(mode: ComponentRemoveMode.ByReparent);
				_tallIconGroup.AddChild(_group);
			}
		}

		public void SetData(FaceLiftInlineGroupModel model)
		{
			_model = model;
			Group.SetData(model.Group);
		}

		protected override void InitializeComponents()
		{
			_tallIconGroup = _sceneObject.FindById<ControlNode>("TallIconGroup");

			base.InitializeComponents();
		}
	}
}
