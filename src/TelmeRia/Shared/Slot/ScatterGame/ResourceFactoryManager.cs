using System;
using MinigameEngine.Infrastructure.Interface;
using Monosyne.Components;
using Monosyne.Resource.Scene.V2;
using Slots.Common.Machines;

namespace TelmeRia.Shared.Slot.ScatterGame
{
    /// <summary>
    /// The executor's scene loads (added elements) served by the machine's resource factory. As the mini
    /// games' MinigameResourceManager, it loads whole scenes only (the key is not used) and clears nothing.
    /// </summary>
    internal class ResourceFactoryManager : IResourceManager
    {
        private readonly IResourceFactory _resourceFactory;

        public ResourceFactoryManager(IResourceFactory resourceFactory)
        {
            _resourceFactory = resourceFactory;
        }

        public GameComponent BuildScene(SceneResource source)
        {
            throw new NotSupportedException("ResourceFactoryManager.BuildScene");
        }

        public SceneResource LoadResource(string sceneFile)
        {
            throw new NotSupportedException("ResourceFactoryManager.LoadResource");
        }

        public GameComponent LoadScene(string sceneFile, string key = "root")
        {
            return _resourceFactory.Load<GameComponent>(sceneFile);
        }

        public void Clear(string sceneFile)
        {
        }

        public void Clear(GameComponent sceneFile)
        {
        }
    }
}
