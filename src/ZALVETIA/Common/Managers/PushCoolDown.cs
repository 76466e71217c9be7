namespace ZALVETIA.Common.Managers
{
    /// <summary>
    /// The wait before the player is asked again to turn push notifications on. Only the push
    /// controller's registration names it; no code in the parts reads it yet.
    /// </summary>
    public class PushCoolDown
    {
    }
}
