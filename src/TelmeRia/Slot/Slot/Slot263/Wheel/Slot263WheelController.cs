/*
 * Finds the wheel node in the slot scene by its configured id and writes each sector's Value into
 * its item's text. Initialize must run before CreateSectors or Scene, since both use the node it
 * finds.
 */
using TelmeRia.Slot.Scene;
using Monosyne.Scene.V3;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot263.Wheel
{
    public class Slot263WheelController : ISlot263WheelController
    {
        private ControlNode _wheel;
        private readonly ISlotSceneProvider _scene;
        private readonly string _nodeId;

        public ControlNode Scene => _wheel;

        public Slot263WheelController(ISlotSceneProvider scene, string nodeId)
        {
            _scene = scene;
            _nodeId = nodeId;
        }

        public void Initialize()
        {
            _wheel = _scene.SlotScene.FindById<ControlNode>(_nodeId);
        }

        public void CreateSectors(IList<Slot263WheelSector> config)
        {
            for (int i = 0; i < config.Count; i++)
            {
                // Sector i maps to node item_{i}, so the config order must match the scene's item
                // numbering; an item without a txt child keeps its text.
                var itemScene = _wheel.FindById<ControlNode>($"item_{i}");
                var textNode = itemScene.FindById<AbstractTextRendererNode>("txt");
                if (textNode != null)
                {
                    textNode.TextRenderer.Text = config[i].Value.ToString();
                }
            }
        }
    }
}
