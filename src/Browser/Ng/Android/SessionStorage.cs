using Android.App;
using Android.Content;
using Newtonsoft.Json;

namespace Browser.Ng.Android
{
	/// <summary>
	/// Keeps sessions as JSON in the app's shared preferences file of the given name, one entry per
	/// PathKey.
	/// </summary>
	public class SessionStorage<T> : ISessionStorage<T> where T : class, ISession
	{
		private readonly string _name;

		public SessionStorage(string name)
		{
			_name = name;
		}

		private ISharedPreferences Preferences => Application.Context.GetSharedPreferences(_name, FileCreationMode.Private);

		public T TryLoad(string pathKey)
		{
			var json = Preferences.GetString(pathKey, null);
			return json == null ? null : JsonConvert.DeserializeObject<T>(json);
		}

		public void Save(T session)
		{
			Preferences.Edit().PutString(session.PathKey, JsonConvert.SerializeObject(session)).Commit();
		}

		public void Remove(string pathKey)
		{
			Preferences.Edit().Remove(pathKey).Commit();
		}
	}
}
