/*
 * Converts TIn messages to round messages and converts game messages to TOut.
 */
namespace MinigameEngine.Infrastructure.Messaging
{
    public interface IMessageConverter<in TIn, out TOut>
    {

        IRoundMessage GetRoundMessage(TIn message);

        TOut GetGameMessage(IGameMessage message);
    }
}
