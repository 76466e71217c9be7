namespace Slots.Common.API.Model.Machine
{
    /// <summary>
    /// How a reel of the "REEL_ANTICIPATION_FEATURE" is anticipated: a presentation played while it
    /// spins, symbols nudged into it, or a free nudge.
    /// </summary>
    public enum AnticipationMode
    {
        Dynamic,
        FreeNudge,
        NudgeSymbols,
    }
}
