namespace Slots.Common.StagesBase
{
    /// <summary>
    /// A popup (a V3 scene) that closes with a result.
    /// </summary>
    public interface IPopupV3<T> : IContentViewWithResult<T>
    {
    }
}
