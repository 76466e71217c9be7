/*
 * Declares a disposable renderer whose one extra operation removes frames.
 */
using System;

namespace TelmeRia.Slot.Slot.Slot280.ReSpins.StickyIcons.Frame
{
	internal interface ISlot280IconFrameRenderer : IDisposable
	{
		void RemoveFrames();
	}
}
