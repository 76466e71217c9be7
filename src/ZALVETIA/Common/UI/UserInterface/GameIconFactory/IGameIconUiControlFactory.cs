/*
 * Declares a generic factory that returns the requested UiControl subtype, built from a params
 * array of attribute values.
 */
namespace ZALVETIA.Common.UI.UserInterface.GameIconFactory
{
    public interface IGameIconUiControlFactory
    {
        #region Public functions

        T TryCreateAndInitialize<T>(params object[] attributeValues) where T : Slots.Common.Screen.UiControl;
        
        #endregion
    }
}
