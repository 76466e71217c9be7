/*
 * Exposes the container node that holds a character on the main page.
 */
namespace ZALVETIA.Common.UI.UserInterface.Hercules.MainPage
{
    public interface ICharacterIndicator
    {
        #region Properties

        Monosyne.Scene.V3.ContainerNode GetCharacterHolder { get; }

        #endregion
    }
}
