using Monosyne;

namespace TelmeRia.Slot.Slot.Slot235.Characters
{
	/// <summary>
	/// The win path's close: once the defeated monster's total is shown, the popup closes by itself after
	/// the auto-close delay given to InitPopup (the back button is hidden on that path).
	/// </summary>
	partial class Slot235MonsterBoardPopup
	{
		void CreateTimer()
		{
			_timer = new GameTimer(_autoCloseDelay, _sceneObject.Game.FramePulse, GameTimer.TimerMode.Once);
			_timer.Elapsed += OnAutoCloseTimerElapsed;
		}

		void OnAutoCloseTimerElapsed()
		{
			_timer.Elapsed -= OnAutoCloseTimerElapsed;
			_timer.Stop();
			Close();
		}
	}
}
