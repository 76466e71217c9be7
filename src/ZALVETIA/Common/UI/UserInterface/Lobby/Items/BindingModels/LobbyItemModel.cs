/*
 * Abstract base for lobby item models; Role defaults to 0 and subclasses may override it.
 */
namespace ZALVETIA.Common.UI.UserInterface.Lobby.Items.BindingModels
{
	public abstract class LobbyItemModel
	{
        public virtual int Role => 0;
	}
}
