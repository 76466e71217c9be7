/*
 * Shows two machine icons side by side in a lobby row, plus a slot for jackpot content.
 * InitializeComponents finds the two machine holders and the jackpot holder in the scene object by
 * id. The Icon1 and Icon2 setters then place each icon into its own holder. Subclasses fill the
 * row through SetData, using the jackpot holder and both icons.
 */
using Monosyne.Scene.V3;
using Slots.Common.Models;
using Slots.Common.Scene.Resources;
using ZALVETIA.Common.UserInterface.Lobby.Items.GeneralBigButtonItem;
using System.Collections.Generic;
using ZALVETIA.Common.UserInterface.Lobby.Items;

namespace ZALVETIA.Common.UI.UserInterface.Lobby.Items.LobbyInlineMachines
{
	[NotUniquePerMoment(2)]
	[SceneResource("Lobby/sceneInlineRoom2.object", SceneAspect.Horizontal)]
	public abstract class LobbyInline2MachinesBaseHolder<TModel> : LobbyUiControl, IDataView<TModel>, ILobby2MachinesControl
	{
		public override AbstractNode Container => _sceneObject;

		protected ControlNode _inlineMachineHolder1;
		protected ControlNode _inlineMachineHolder0;
		protected ControlNode _jackpotHolder;

		private FeatureLobbyButtonWithImageItem _icon1;
		private FeatureLobbyButtonWithImageItem _icon2;

		public LobbyInline2MachinesBaseHolder(ContainerNode root)
            : base(root) { }

		public FeatureLobbyButtonWithImageItem Icon1
		{
			get => _icon1;
			set
			{
				_icon1 = value;
				// Clearing first means the holder shows only the latest icon. Icon1 goes into
				// holder 0 and Icon2 into holder 1.
				_inlineMachineHolder0.RemoveAllChildren();
				_inlineMachineHolder0.AddChild(_icon1);
			}
		}

		public FeatureLobbyButtonWithImageItem Icon2
		{
			get => _icon2;
			set
			{
				_icon2 = value;
				_inlineMachineHolder1.RemoveAllChildren();
				_inlineMachineHolder1.AddChild(_icon2);
			}
		}

		public IEnumerable<IDynamicIcon> Icons
		{
			get{
				// Both fields are yielded as they stand, so an icon that was never assigned comes
				// out as null.
				yield return _icon1;
				yield return _icon2;
			}
		}


		protected override void InitializeComponents()
		{
			// The Icon setters dereference these holders, so InitializeComponents must run before
			// either icon is assigned.
			_inlineMachineHolder1 = _sceneObject.FindById<ControlNode>("InlineMachineHolder1");
			_inlineMachineHolder0 = _sceneObject.FindById<ControlNode>("InlineMachineHolder0");
			_jackpotHolder = _sceneObject.FindById<ControlNode>("JackpotHolder");

			base.InitializeComponents();
		}

		public abstract void SetData( TModel model );
	}
}
