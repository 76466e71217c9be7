namespace ZALVETIA.Common.Model.SuperBonus
{
    /// <summary>
    /// The super bonus wheel's maximum wedges, as ISuperBonusScreen holds them; no part reads any field of it.
    /// </summary>
    public class MaxWedgesData
    {
    }
}
