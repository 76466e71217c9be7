/*
 * Drives the scene node "wild_sphere" by posting "sphere_{count}", e.g. count 3 posts "sphere_3".
 * The node is found lazily on the first ShowSpheres call, so the scene must exist by then.
 */
using System;
using TelmeRia.Slot.Scene;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot263.Wheel
{
    public class Slot263SpheresController : ISlot263SpheresController
    {
        private readonly Lazy<ControlNode> _spheres;
        public Slot263SpheresController(ISlotSceneProvider slotSceneProvider)
        {
            _spheres = new Lazy<ControlNode>(() => slotSceneProvider.SlotScene.FindById<ControlNode>("wild_sphere"));
        }

        public void ShowSpheres(int count)
        {
            _spheres.Value.PostStateMachineEvent($"sphere_{count}");
        }
    }
}
