/*
 * Bonus request actions, implicitly numbered from 0 in declaration order.
 */
namespace Slots.Common.Network.ApiRequests
{
    public enum BonusAction
    {
        Choose,
        Continue,
        Fortune,
        GetResult,
        None,
        Pick_levelItem,
        Play,
        Start,
    }
}
