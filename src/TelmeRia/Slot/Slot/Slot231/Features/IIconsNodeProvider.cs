/*
 * Provides an IconsNode and a parameterless Clear.
 */
using TelmeRia.Core.ReelsSceneObjects;

namespace TelmeRia.Slot.Slot.Slot231.Features {
    public interface IIconsNodeProvider {
        IconsNode IconsNode { get; }
        void Clear();
    }
}
