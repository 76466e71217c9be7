namespace Slots.Common.GuardianGame
{
    /// <summary>
    /// Who takes part in a guardian game: the player, the guardians by name, by element and by seat (First
    /// to Sixth), the hidden weapon; Any stands for whichever.
    /// </summary>
    public enum GuardianNameType
    {
        Any,
        Player,
        First,
        Second,
        Third,
        Fourth,
        Fifth,
        Sixth,
        Air,
        Earth,
        Fire,
        Water,
        Sky,
        Moon,
        Sol,
        Luna,
        Stella,
        Arena,
        Maui,
        Mime,
        Orca,
        Shark,
        Turtle,
        Yupik,
        HiddenWeapon
    }
}
