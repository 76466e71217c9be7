// Stand-in for the engine's on-screen keyboard: only remembers whether it is shown.
namespace Monosyne.Platform
{
    public class SoftInput : ISoftInput
    {
        public bool Visible { get; private set; }

        public void Show() => Visible = true;

        public void Hide() => Visible = false;
    }
}
