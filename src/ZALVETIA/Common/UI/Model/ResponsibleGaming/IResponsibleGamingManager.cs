/*
 * Has a single operation that opens the responsible gaming view.
 */
namespace ZALVETIA.Common.UI.Model.ResponsibleGaming
{
	public interface IResponsibleGamingManager
	{
		void OpenResponsibleGaming();
	}
}
