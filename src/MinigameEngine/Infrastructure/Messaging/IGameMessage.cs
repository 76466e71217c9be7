/*
 * Declares a game message that carries selection arguments, a round message, and share and ended
 * flags.
 */
namespace MinigameEngine.Infrastructure.Messaging
{
    public interface IGameMessage
    {
        bool IsShare { get; set; }
        SelectionEventArgs SelectionArgs { get; }
        IRoundMessage RoundMessage { get; set; }
        bool IsEnded { get; set; }
    }
}
