/*
 * Source of the persistent value written into each context's Guid field.
 */
namespace UserService.Authentication
{
    public interface IDeviceGuidProvider
    {
        string GetDeviceGuid();
    }
}
