namespace Slots.Common.Screen
{
    /// <summary>
    /// Marks a view that takes the behavior TBehavior when it is shown.
    /// </summary>
    public interface ISceneBehaviorTarget<TBehavior> where TBehavior : ISceneBehavior
    {
    }
}
