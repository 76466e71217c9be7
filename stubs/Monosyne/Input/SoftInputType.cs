// Stand-in for the engine's Monosyne.Input.SoftInputType: which on-screen keyboard a text box asks for.
namespace Monosyne.Input
{
    public enum SoftInputType
    {
        Text,
        NumbersOnly
    }
}
