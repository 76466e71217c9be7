/*
 * Declares an empty abstract base class with no members or behavior.
 */
namespace TelmeRia.Core.BaseGame
{
    public abstract class AbstractActionPlanBuilder { }
}
