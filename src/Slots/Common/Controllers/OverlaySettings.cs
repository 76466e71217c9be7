namespace Slots.Common.Controllers
{
    /// <summary>
    /// How a loading overlay looks: not at all, an invisible input blocker, or a spinner.
    /// The settings are compared by reference.
    /// </summary>
    public class OverlaySettings
    {
        public static readonly OverlaySettings NoOverlay = new OverlaySettings(nameof(NoOverlay));
        public static readonly OverlaySettings InvisibleOverlay = new OverlaySettings(nameof(InvisibleOverlay));
        public static readonly OverlaySettings SpinnerOverlay = new OverlaySettings(nameof(SpinnerOverlay));

        private readonly string _name;

        private OverlaySettings(string name)
        {
            _name = name;
        }

        public override string ToString() => _name;
    }
}
