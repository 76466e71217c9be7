/*
 * Declares a disposable sticky icon renderer with a settable active flag, pre-sticking from view
 * reels, unsticking and an awaitable win animation.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot280.ReSpins.StickyIcons.Sticky
{
	internal interface ISlot280StickyIconRenderer : IDisposable
	{
		bool IsActive { get; set; }
		void PreStickIcons(List<List<int>> viewReels);
		void UnStickIcons();
		Task PlayWinAnimationAsync(CancellationToken token);
	}
}
