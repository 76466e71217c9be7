using MinigameEngine.Infrastructure.Messaging;

namespace TelmeRia.Slot.MiniGames.MiniGame124.Messages
{
    /// <summary>
    /// MiniGame124's own round results: a round runs the executor element named after its result, so these are
    /// the names of the restored collect step and of the finish step.
    /// </summary>
    public static class ExtraMessageResult
    {
        public const MessageResult DistributedCollect = MessageResult.DistributedCollect;
        public const MessageResult DistributedFinish = MessageResult.DistributedFinish;
    }
}
