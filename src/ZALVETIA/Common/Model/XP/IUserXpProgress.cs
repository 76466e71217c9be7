/*
 * Exposes XP progress both as a float and as an integer percent.
 */
namespace ZALVETIA.Common.Model.XP
{
    public interface IUserXpProgress
    {
        float Progress { get; }
        int ProgressInPercent { get; }
    }
}
