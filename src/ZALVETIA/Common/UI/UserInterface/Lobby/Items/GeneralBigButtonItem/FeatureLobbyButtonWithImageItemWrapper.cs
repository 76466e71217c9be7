/*
 * Adapts a FeatureLobbyButtonWithImageItem scene node to the lobby control interfaces by
 * forwarding data binding, golden styling, overlay and holder-reset calls straight to that node.
 * The wrapped node's Container is exposed as the control's container, and the node itself is
 * reported as the only dynamic icon. The wrapper owns the node and disposes it along with itself.
 */
namespace ZALVETIA.Common.UI.UserInterface.Lobby.Items.GeneralBigButtonItem
{
	using System.Collections.Generic;
	using BindingModels;
	using ZALVETIA.Common.UserInterface.Lobby.Items;
	using ZALVETIA.Common.UserInterface.Lobby.Items.GeneralBigButtonItem;
	using ZALVETIA.Common.UserInterface.GameIconFactory;
	using ZALVETIA.Common.UserInterface.GameIconFactory.SceneItems;
	using Monosyne.Scene.V2;
	using Monosyne.Scene.V3;
	using Monosyne.Migration.V3;
	using Slots.Common.Models;

	public class FeatureLobbyButtonWithImageItemWrapper : LobbyUiControl, IDataView<BigIconModel>, IOverlayHolder, IDynamicIconsHolder
	{
		#region Fields

		private readonly FeatureLobbyButtonWithImageItem _abstractNode;

		#endregion

		#region Build-in

		public FeatureLobbyButtonWithImageItemWrapper(FeatureLobbyButtonWithImageItem abstractNode) : base(abstractNode)
		{
			_abstractNode = abstractNode;
		}
		#endregion

		#region Overrides

		public override AbstractNode Container => _abstractNode.Container;

		protected override void Dispose(bool disposing)
		{
			// The wrapped node is disposed whatever the disposing flag is, and before the base
			// cleanup runs.
			_abstractNode.Dispose();
			base.Dispose(disposing);
		}
        #endregion

        #region Interface implementations

        #region IDynamicIconsHolder

        public IEnumerable<IDynamicIcon> Icons
        {
            get
            {
                // Yields exactly one icon, the wrapped node itself.
                yield return _abstractNode;
            }
        }

        #endregion

		#region IDataView

        public void SetData(BigIconModel model)
        {
            _abstractNode.SetData(model);
		}

        public void MakeGolden()
        {
            _abstractNode.MakeGolden();
		}

        #endregion

		#region IOverlayHolder

		/// <summary>
		/// Lock overlays are keyed by a level string, while the other overlays are keyed by
		/// IconOverlay type and can be removed by that type.
		/// </summary>
		public void AddLockOverlay(string level, AbstractNode overlay)
		{
			_abstractNode.AddLockOverlay(level, overlay);
		}

		public void AddOverlay(IconOverlay type, AbstractNode overlay)
		{
			_abstractNode.AddOverlay(type, overlay);
		}

		public void RemoveOverlay(IconOverlay type)
		{
			_abstractNode.RemoveOverlay(type);
		}

		#endregion

		#endregion

		public void ResetHolders()
		{
			_abstractNode.ResetHolders();
		}
    }
}
