namespace Slots.Common.Scene.Components
{
    /// <summary>
    /// How a component is shown; one that is not transparent takes the input of everything below it.
    /// </summary>
    public class ComponentOption
    {
        public Mode Mode { get; set; } = Mode.Remove | Mode.ShowHide;

        public bool Transparent { get; set; } = true;
    }
}
