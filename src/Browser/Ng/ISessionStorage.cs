namespace Browser.Ng
{
	/// <summary>
	/// Keeps sessions by their PathKey. TryLoad returns null when nothing is stored under the key.
	/// </summary>
	public interface ISessionStorage<T> where T : class, ISession
	{
		T TryLoad(string pathKey);

		void Save(T session);

		void Remove(string pathKey);
	}
}
