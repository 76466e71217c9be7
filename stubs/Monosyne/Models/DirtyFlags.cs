// Stand-in for the engine's Monosyne.Models.DirtyFlags: what of a model changed since its world values were last
// worked out.
using System;

namespace Monosyne.Models
{
    [Flags]
    public enum DirtyFlags
    {
        None = 0,
        Transform = 1
    }
}
