/*
 * Plain data holder for one step of a progressive chest: its progress value, the interval actions
 * for winning, resetting, activating and its animation states, plus an activate sound and a win
 * sound.
 */
using ReelsEngine.V2ToV3Migration;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot163.ProgressiveChest
{
	internal class ChestStep
	{
		public int Progress;
		public AbstractIntervalAction WinAction;
		public AbstractIntervalAction ResetAction;
		public AbstractIntervalAction ActivateAction;
		public AbstractIntervalAction UpdateAnimation;
		public AbstractIntervalAction UpgradeAnimation;
		public AbstractIntervalAction DimmedAnimation;
		public ISoundPlayerWrapper ActivateSound;
		public ISoundPlayerWrapper WinSound;
	}
}
