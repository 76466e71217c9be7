using System;

namespace Slots.Common.Scene.Components
{
    /// <summary>
    /// How the component manager handles a component: Remove takes it out of the game when it goes,
    /// ShowHide shows it when it comes and hides it when it goes, Top keeps it above the others.
    /// </summary>
    [Flags]
    public enum Mode
    {
        None = 0,
        Remove = 1,
        ShowHide = 2,
        Top = 4
    }
}
