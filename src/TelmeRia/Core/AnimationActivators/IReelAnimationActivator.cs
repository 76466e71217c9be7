/*
 * Declares how to start, stop and time one icon animation, given a reel number, icon position,
 * icon index and animation number, against an assigned ReelEngine.
 */
namespace TelmeRia.Core.AnimationActivators
{
	public interface IReelAnimationActivator
	{
        ReelEngine Engine { get; set; } 

		void Start(int reelNumber, int iconPosition, int iconIndex, int animationNumber);
		void Stop(int reelNumber, int iconPosition, int iconIndex, int animationNumber);
		float AnimationDuration(int reelNumber, int iconPosition, int iconIndex, int animationNumber);
        void Deinitialize();
	}
}
