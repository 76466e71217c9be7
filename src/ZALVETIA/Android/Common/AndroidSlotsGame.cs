/*
 * Android game subclass that keeps the original aspect mode and kills the process after the base
 * termination. It narrows the drawable width by the display cutout. GetViewPort shifts the view
 * right by the left inset and uses the reduced size from GetAvailableScreenSize.
 */
using System;
using Android.Content;
using ZALVETIA.Common.Bootstrapper;
using ZALVETIA.Common.Utils;
using Monosyne.Graphics;
using Monosyne.Platform;

namespace ZALVETIA.Android.Common
{
	public class AndroidSlotsGame : BrivaRixGame
	{
		private readonly Action _killApplication;

		public AndroidSlotsGame(IPlatform platform, BootstrapperBase bootstrapper, IApplicationExit applicationExit, Action killApplication)
			: base(platform, bootstrapper, applicationExit)
		{
			_killApplication = killApplication;
		}

		protected override AspectMode GetAspectMode()
		{
			return AspectMode.Original;
		}

		protected override void OnTerminate()
		{
			base.OnTerminate();
			_killApplication();
		}

		protected override Monosyne.Size GetAvailableScreenSize(Monosyne.Size screenSize)
		{
			// Only one side is removed: the left inset if it is non-zero, otherwise the right. For
			// example, a 2400x1080 screen with a left inset of 80 gives 2320x1080, and the
			// viewport starts at x 80.
			var cutoutWidth = GameView.CurrentDisplayMode.Cutout.SafeInsetLeft != 0
				? GameView.CurrentDisplayMode.Cutout.SafeInsetLeft
				: GameView.CurrentDisplayMode.Cutout.SafeInsetRight;

			return new Monosyne.Size(screenSize.Width - cutoutWidth, screenSize.Height);
		}

		protected override ViewPort GetViewPort(Monosyne.Size screenSize, Monosyne.RectangleF projection, AspectMode aspectMode)
		{
			var availableScreenSize = GetAvailableScreenSize(screenSize);

			return ViewPort.CreateViewPort(GameView.CurrentDisplayMode.Cutout.SafeInsetLeft, 0, availableScreenSize.Width,
				availableScreenSize.Height, ref projection, aspectMode);
		}
	}
}
