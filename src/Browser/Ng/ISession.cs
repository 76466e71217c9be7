namespace Browser.Ng
{
	/// <summary>
	/// A session kept in an ISessionStorage under its PathKey.
	/// </summary>
	public interface ISession
	{
		string PathKey { get; }
	}
}
