/*
 * Exposes three container nodes: the slot scene, the game scene and the sound scene.
 */
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Scene
{
   public interface ISlotSceneProvider
   {
      ContainerNode SlotScene { get; }

      ContainerNode GameScene { get; }

      ContainerNode SoundScene { get; }
   }
}
