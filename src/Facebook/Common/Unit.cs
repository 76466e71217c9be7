/*
 * Carries no data; AsyncEvent and FacadeBase.Execute return the shared Nothing instance.
 */
namespace Facebook.Common
{
    public class Unit
    {
        public Unit()
        {
        }

        public static readonly Unit Nothing = new Unit();
    }
}
