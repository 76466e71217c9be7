/*
 * Contract for authenticating, opening a custom page by id with a payload, and logging out.
 */
using System.Threading.Tasks;

namespace OneConnect
{
	public interface IOneConnect
	{
		Task<OneConnectId> Authenticate();

		Task<OneConnectId> OpenCustomPage(string pageId, string payload);

		Task Logout();
	}
}
