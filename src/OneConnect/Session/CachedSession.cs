/*
 * Lazily loads a session from storage on the first read of Session and keeps it in memory
 * afterwards. Setting Session caches the value and saves it; Remove clears both the cache and the
 * stored copy. Once anything is cached, even null, storage is not read again.
 */
using System;
using Browser.Ng;

namespace OneConnect.Session
{
	internal class CachedSession
	{
		private readonly TimeSpan _gap;
		private readonly ISessionStorage<OneSession> _storage;
		private readonly string _storageId;
		private bool _isCached;
		private OneSession _session;

		public CachedSession(ISessionStorage<OneSession> storage, string storageId, TimeSpan gap)
		{
			_storage = storage;
			_storageId = storageId;
			_gap = gap;
		}

		public OneSession Session
		{
			get
			{
				if (!_isCached)
				{
					InternalSession = _storage.TryLoad(_storageId);
				}
				return InternalSession;
			}

			set
			{
				InternalSession = value;
				_storage.Save(InternalSession);
			}
		}

		private OneSession InternalSession
		{
			get { return _session; }
			set
			{
				_isCached = true;
				_session = value;
			}
		}

		public void Remove()
		{
			// Setting null marks the cache as filled, so the next Session read returns null
			// without touching storage.
			InternalSession = null;
			_storage.Remove(_storageId);
		}

		public bool IsExpired()
		{
			// Reads the cached field directly, so it never triggers a load; an unloaded or null
			// session reports not expired. With a one-minute gap, a session ending at 12:00:00
			// counts as expired from 11:59:00 onward.
			return InternalSession != null && InternalSession.ExpirationTime - _gap < DateTime.Now;
		}
	}
}
