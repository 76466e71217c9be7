namespace Slots.Common.Authentication.Flow
{
    public interface IPlatformLoginTracking
    {
    }
}
