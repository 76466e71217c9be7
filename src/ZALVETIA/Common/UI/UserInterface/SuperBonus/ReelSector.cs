namespace ZALVETIA.Common.UI.UserInterface.SuperBonus
{
    /// <summary>
    /// A reel sector of the super bonus wheel, as ISuperBonusScreen lists them; no part reads any member of it.
    /// </summary>
    public class ReelSector
    {
    }
}
