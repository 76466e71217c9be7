namespace Slots.Common.Screen
{
    /// <summary>
    /// Marks a view that takes scene behaviors when it is shown, whichever they are (the generic form names one).
    /// </summary>
    public interface ISceneBehaviorTarget
    {
    }
}
