namespace TelmeRia.Slot.Slot.Slot182.Bugs
{
    /// <summary>
    /// Names of squared name of <see cref="IMovableIconsController"/>
    /// </summary>
    public interface IMovableIconsNameConvention
    {
        /// <summary>
        /// Holders for animations
        /// </summary>
        string IconsHolderId { get; }

        /// <summary>
        /// Icons sound id
        /// </summary>
        string IconSoundId { get; }

        /// <summary>
        /// Regular expression for icon id
        /// </summary>
        string IconPattern { get; }

        /// <summary>
        /// Icon animation id
        /// </summary>
        string IconMoveAnimationId { get; }

        /// <summary>
        /// Change icon animation id
        /// </summary>
        string ChangeAnimationId { get; }

        /// <summary>
        /// Bug leave animation id
        /// </summary>
        string LeaveAnimationId { get; }

        /// <summary>
        /// Bug is active (moving)
        /// </summary>
        string ActiveIconStateId { get; }

        /// <summary>
        /// Bug is inactive (not moving)
        /// </summary>
        string InactiveIconStateId { get; }

        /// <summary>
        /// Show state id
        /// </summary>
        string ShowIconStateId { get; }

        /// <summary>
        /// Hide state id
        /// </summary>
        string HideIconStateId { get; }
    }
}
