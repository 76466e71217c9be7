/*
 * Loads the features scene during Load and attaches it to the game scene during Initialize, so
 * Load must run first; nothing here detaches it.
 */
namespace TelmeRia.Slot.Slot.Slot80
{
    using TelmeRia.Slot.Components;
    using TelmeRia.Slot.SlotCommon;

    using Monosyne.Components;
    using Monosyne.Scene.V3;
    using Monosyne.Content;
    using ReelsEngine.V2ToV3Migration;

    internal class Slot80FeaturesComponent : SlotComponent
    {
        private AbstractNode _scene;
        private GameComponent _gameScene;

        public override void Load(LoadContext context)
        {
            _gameScene = context.GameScene;

            _scene = context.ResourceFactory.Load<AbstractNode>(Slot80Constants.FEATURES_SCENE_NAME);
        }

        public override void Initialize()
        {
            _gameScene.AddChild(_scene);
        }
    }
}
