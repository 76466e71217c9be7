/*
 * Converts a Tin response to Tout by looking up the provider for that type pair on every call and
 * calling its ConvertObject. A failed lookup throws from the factory.
 */
namespace TelmeRia.Core.ReelNetAPI
{
	public class ResponseConverter
	{
		private readonly IProviderFactory _providerFactory;

		public ResponseConverter(IProviderFactory providerFactory)
		{
			_providerFactory = providerFactory;
		}

		public Tout Convert<Tin, Tout>(Tin response)
		{
			var provider = _providerFactory.GetProvider<Tin, Tout>();

			return provider.ConvertObject(response);
		}
	}
}
