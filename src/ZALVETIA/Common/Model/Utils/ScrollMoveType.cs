/*
 * Scroll step kinds: None to Two are 0 to 2, Five is 5, and ToEnd, left implicit, becomes 6
 * because numbering continues after Five.
 */
namespace ZALVETIA.Common.Model.Utils
{
    public enum ScrollMoveType
    {
        None,
        One,
        Two,
        Five = 5,
        ToEnd
    }
}
