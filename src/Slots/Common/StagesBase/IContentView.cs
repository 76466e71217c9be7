using Monosyne.Scene.V3;

namespace Slots.Common.StagesBase
{
    /// <summary>
    /// A view that can be shown in a view context and closed.
    /// </summary>
    public interface IContentView
    {
        ContainerNode Content { get; }

        void Close();
    }
}
