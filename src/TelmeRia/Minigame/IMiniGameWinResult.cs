/*
 * Identifies a mini-game win by a numeric id and a name.
 */
namespace TelmeRia.Minigame
{
    public interface IMiniGameWinResult
    {
        int Id { get; }
        string Name { get; }
    }
}
