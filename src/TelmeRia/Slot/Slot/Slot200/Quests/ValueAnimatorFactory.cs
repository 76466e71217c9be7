/*
 * Builds a ValueAnimator and calls Initialize with the holder and frame pulse before returning it.
 */
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot200.Quests {
	
	
	internal class ValueAnimatorFactory {
		public IValueAnimator Create(
			AbstractNode gameScene, 
			AbstractNode valueHolder, 
			IFramePulse framePulse) {
			var animator = new ValueAnimator(gameScene);
			animator.Initialize(valueHolder, framePulse);
			return animator;
		}
	}
}
