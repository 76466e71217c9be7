/*
 * Two connect kinds; by declaration order Merge is 0 and Link is 1.
 */
namespace UserService
{
    public enum ConnectType
    {
        Merge,
        Link
    }
}
