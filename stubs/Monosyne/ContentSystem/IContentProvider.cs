// Stand-in for the content system's ContentSystem.IContentProvider: opens the content packages by path.
using System;

namespace ContentSystem
{
    public interface IContentProvider : IDisposable
    {
        ContentNode Get(string path);
    }
}
