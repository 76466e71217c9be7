// Stand-in for the engine's Monosyne.Content.IContentManager: loads the assets of a content folder by name.
using System;

namespace Monosyne.Content
{
    public interface IContentManager : IDisposable
    {
        /// <summary>The folder the asset names are relative to.</summary>
        string RootDirectory { get; }

        T Load<T>(string assetName);
    }
}
