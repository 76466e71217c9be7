/*
 * Three values, and ToUser maps anything but male or female, including null, to Other.
 */
namespace Facebook.Common.Model
{
    public enum Gender
    {
        Male,
        Female,
        Other
    }
}
