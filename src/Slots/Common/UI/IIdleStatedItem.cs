namespace Slots.Common.UI
{
    /// <summary>
    /// An item that can play an idle animation when the idle animator's turn comes to it.
    /// </summary>
    public interface IIdleStatedItem
    {
        void StartIdleState();

        void StopIdleState();
    }
}
