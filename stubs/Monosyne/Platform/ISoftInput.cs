// Stand-in for the engine's Monosyne.Platform.ISoftInput: the on-screen keyboard.
namespace Monosyne.Platform
{
    public interface ISoftInput
    {
        bool Visible { get; }

        void Show();

        void Hide();
    }
}
