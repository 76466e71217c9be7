/*
 * A UI control on the frame scene object that serves as a movable watermark icon, exposing itself
 * as the node to move.
 */
using System;
using TelmeRia.Shared.Slot.Components.MovableIcons;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.Screen;
using Slots.Common.Scene.Resources;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot275.Watermark
{
	/// <summary>
	/// These attributes bind the control to the slot/frame/scene.object resource.
	/// </summary>
	[NotUniquePerMoment(30)]
	[SlotResource("slot/frame/scene.object")]
	public class Slot275WatermarkUiControl : UiControl, IMovableIcon, IDisposable
	{
		public AbstractNode Node => this;

		/// <summary>
		/// This is a plain settable property. Nothing in this class reads or updates it.
		/// </summary>
		public Point CurrentPosition { get; set; }

		public Slot275WatermarkUiControl(AbstractNode rootNode)
			: base(rootNode)
		{
		}
	}
}
