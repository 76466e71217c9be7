/*
 * Wires a node's "CloseBtn" button, if present, to the sound manager and, when the node is an
 * IContentView, to its Close method; Dispose undoes both.
 */
using Slots.Common.Screen;
using Slots.Common.StagesBase;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;

namespace ZALVETIA.Common.UI.Model.SceneBehaviors
{
	public class CloseBehavior : ISceneBehavior
	{
		protected ButtonNode CloseButton;

		private readonly SoundManager _soundManager;
		/// <summary>
		/// Kept so Dispose can remove the same Close handler that AttachTo added.
		/// </summary>
		private IContentView _cv;

		public CloseBehavior(SoundManager soundManager)
		{
			_soundManager = soundManager;
		}

		public void AttachTo(ContainerNode node)
		{
			CloseButton = node.FindById<ButtonNode>("CloseBtn");

			if(CloseButton != null)
			{
				_soundManager.Subscribe(CloseButton);

				if (node is IContentView contentView)
				{
					_cv = contentView;
					CloseButton.Clicked += _cv.Close;
				}
			}
		}

		public void Dispose()
		{
			if (CloseButton != null)
			{
				_soundManager.Unsubscribe(CloseButton);
				
				if (_cv != null)
				{
					CloseButton.Clicked -= _cv.Close;
				}
			}
		}
	}
}
