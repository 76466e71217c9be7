/*
 * Generic contract that reads the current tab state of type T and saves a new one.
 */
namespace ZALVETIA.Common.Model.UserCenter.TabStateManager
{
    public interface IUserCenterTabStateManager<T>
    {
        T TabState { get; }

        void SaveTabState(T value);
    }
}
