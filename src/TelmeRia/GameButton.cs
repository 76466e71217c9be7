/*
 * Names the game buttons. Numbering starts at 1, so a default zero matches no member.
 */
namespace TelmeRia
{
    public enum GameButton
    {
        SpinStop = 1,
        Back,
        Close,
        IncereaseLines,
        DecreaseLines,
        IncreaseBet,
        DecreaseBet,
        MaxLines,
        Options,
    };

}
