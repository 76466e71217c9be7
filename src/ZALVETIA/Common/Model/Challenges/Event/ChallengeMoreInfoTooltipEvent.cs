using Monosyne;
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.Model.Challenges.Event
{
    /// <summary>
    /// Event which triggers More Info tooltip show
    /// </summary>
    public class ChallengeMoreInfoTooltipShowEvent
    {
        /// <summary>
        /// Every field is readonly and set only in the constructor, so a raised event cannot be
        /// altered by any of its handlers.
        /// </summary>
        public readonly bool IsCompleted;
        public readonly Vector2D Position;
        public readonly string Description;
        public readonly SpriteNode Icon;
        public readonly string Name;
        /// <summary>
        /// ImageUrl is never assigned in the constructor, so it always stays null on events built
        /// here.
        /// </summary>
        public readonly string ImageUrl;

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="name">String that will be shown as tooltip header</param>
        /// <param name="description">String that will be shown as tooltip body</param>
        /// <param name="icon">Sprite node which should be shown as a benefit icon</param>
        /// <param name="position">Tooltip start position (probably will be changed later)</param>
        /// <param name="isCompleted">Quest is completed in local save - 1 mission is earlier but not reported or All missions is completed and final benefit is uncollected</param>
        public ChallengeMoreInfoTooltipShowEvent(string name, string description, SpriteNode icon, Vector2D position, bool isCompleted)
        {
            // The constructor takes its arguments in a different order from the fields, so check
            // the order of name and description when calling it.
            Name = name;
            Description = description;
            Icon = icon;
            Position = position;
            IsCompleted = isCompleted;
        }
    }

    /// <summary>
    /// Event wich triggers More Info tooltip close
    /// </summary>
    public class ChallengeMoreInfoTooltipCloseEvent
    {
    }
}
