/*
 * Empty common base that lets conditions of any argument count share one type.
 */
namespace TelmeRia.Core.Conditions
{
    public interface IConditionBase
    {
        
    }
}
