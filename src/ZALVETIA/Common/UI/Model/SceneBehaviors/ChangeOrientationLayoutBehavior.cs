/*
 * Keeps a node that does not support portrait drawn as landscape. On attach it moves all of the
 * node's children under a LayoutOrientationFixNode, applies the current orientation, and then
 * listens for orientation changes. In portrait it rotates the node 90 degrees; in landscape it
 * restores the original angle and recenters the node. Nodes that don't implement
 * IChangeOrientationSupport, or that report portrait as Supported, are left untouched. Dispose
 * removes the orientation handler.
 */
using System.Linq;
using Monosyne;
using Monosyne.Graphics.States;
using Monosyne.Models;
using Monosyne.Scene.V3;
using Slots.Common.Screen;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UI.Model.SceneBehaviors
{
	public class ChangeOrientationLayoutBehavior : ISceneBehavior
	{
		private readonly ScreenManager _screenManager;

		private AbstractNode _node;
		/// <summary>
		/// Angle at attach time, restored whenever the screen is in landscape.
		/// </summary>
		private float _originAngel;
		
		public ChangeOrientationLayoutBehavior(ScreenManager screenManager)
		{
			_screenManager = screenManager;
		}

		public void AttachTo(ContainerNode node)
		{
			_node = node;
			_originAngel = _node.TransformModel.Angle;
			
			if (!(_node is IChangeOrientationSupport) || ((IChangeOrientationSupport)_node).OrientationInPortrait == OrientationInPortrait.Supported)
			{
				return;
			}

			var layoutFixNode = new LayoutOrientationFixNode(node.Game, _screenManager);
			
			// Iterates over a copy, since children are removed from the collection inside the
			// loop.
			foreach (var child in node.Children.ToArray())
			{
				node.RemoveChild(child);
				layoutFixNode.AddChild(child);
			}
			
			node.AddChild(layoutFixNode);
			
			// The current orientation is applied immediately, before any change event arrives.
			OnOrientationChanged(_screenManager.Orientation);
			_screenManager.OrientationChanged += OnOrientationChanged;
		}

		private void OnOrientationChanged(GameOrientation orientation)
		{
			if (!(_node is IChangeOrientationSupport) || ((IChangeOrientationSupport) _node).OrientationInPortrait == OrientationInPortrait.Supported)
			{
				return;
			}

			if (_screenManager.IsLandscapeOrientation)
			{
				_node.TransformModel.Angle = _originAngel;
				_node.TransformModel.Position = _node.TransformModel.Origin = new Monosyne.Vector2D(_screenManager.Projection.Width * .5f, _screenManager.Projection.Height * .5f);
				return;
			}

			// Example: a 720x1280 projection gives origin (640, 360) and position (360, 640), so
			// the landscape-sized content turns about its own center onto the portrait screen's
			// center.
			_node.TransformModel.Angle = 90f;
			_node.TransformModel.Origin = new Monosyne.Vector2D(_screenManager.Projection.Height * .5f, _screenManager.Projection.Width * .5f);
			_node.TransformModel.Position = new Monosyne.Vector2D(_node.TransformModel.Origin.Y, _node.TransformModel.Origin.X);
		}

		public void Dispose()
		{
			_screenManager.OrientationChanged -= OnOrientationChanged;
		}
	}
}
