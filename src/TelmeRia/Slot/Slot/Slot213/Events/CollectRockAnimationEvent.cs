/*
 * Empty marker message; its type alone signals the collect rock animation.
 */
namespace TelmeRia.Slot.Slot.Slot213.Events
{
	public class CollectRockAnimationEvent
	{

	}
}
