/*
 * Finds the "sound_feature" node once in the constructor. Each play method then posts one fixed
 * event to that node: respin start, collision or move. The scene therefore has to contain that
 * node before this class is built.
 */
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot214.Moving
{
    /// <summary>
    /// Управляет звуками doе/фри/респинов + играет одинокие коллизии
    /// </summary>
    internal class Slot214FeatureSoundsController
    {
        private readonly AbstractNode _soundObject;
        
        public Slot214FeatureSoundsController(AbstractNode scene)
        {
            _soundObject = scene.FindById<AbstractNode>("sound_feature");
        }
        
        public void PlayFeatureStartSound()
        {
            _soundObject.PostStateMachineEvent("respin_start");
        }
        
        public void PlayCollisionSound()
        {
            _soundObject.PostStateMachineEvent("collision");
        }
        
        public void PlayMoveSound ()
        {
            _soundObject.PostStateMachineEvent ("move");
        }
    }
}
