using Monosyne.Components;
using Monosyne.Scene.V3;

namespace Slots.Common.Machines
{
    /// <summary>
    /// Loads the scenes and textures of the running machine from its content.
    /// </summary>
    public interface IResourceFactory
    {
        T Load<T>(string path) where T : class;

        /// <summary>
        /// Loads the scene and adds it to the parent.
        /// </summary>
        GameComponent Load(string path, ContainerNode parent);
    }
}
