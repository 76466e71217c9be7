using System;
using Monosyne;
using Monosyne.Components;
using Monosyne.Scene.V3;
using Slots.Common.Machines;
using TelmeRia.Content;

namespace TelmeRia.Slot.SlotCommon
{
    /// <summary>
    /// Loads a machine's scenes and textures from its package; what the package lacks is looked up in the
    /// machine's common package (the package names are the machine's resource convention's).
    /// </summary>
    public class PackageResourceFactory : IResourceFactory, IDisposable
    {
        private readonly CompositeContentManager _commonContent;
        private readonly CompositeContentManager _content;

        public PackageResourceFactory(Game game, IResourceNameConvention convention, int subGameId)
        {
            _commonContent = CompositeContentManager.Build(game, null, convention.GetCommonMachinePackageName(subGameId), true);
            _content = CompositeContentManager.Build(game, _commonContent, convention.GetMachinePackageName(subGameId), true);
        }

        public T Load<T>(string path) where T : class
        {
            return _content.Load<T>(path);
        }

        public GameComponent Load(string path, ContainerNode parent)
        {
            var scene = _content.Load<AbstractNode>(path);
            parent.Add(scene);
            return scene;
        }

        public void Dispose()
        {
            _content.Dispose();
            _commonContent.Dispose();
        }
    }
}
