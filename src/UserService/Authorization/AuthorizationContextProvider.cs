/*
 * Keeps one AuthorizationContext in memory and mirrors it to persistent storage under the
 * configured key. The getter loads it lazily on first use. When the formatter rejects the stored
 * data, the getter migrates it from an older layout, and it drops the session token of any
 * restored context so only the refresh token survives a restart. The setter and CreateContext
 * replace the cached context and write it through, while RemoveContext clears both copies. Storage
 * failures are logged rather than rethrown, and the getter hands back a new empty context when
 * nothing could be restored.
 */
using ClientLibraries.Common.Logger;
using ClientLibraries.Common.PersistentStorage;
using Telrania.Serialization;
using System;
using UserService.API.Login.Models;

namespace UserService.Authorization
{
	public class AuthorizationContextProvider : IAuthorizationContextProvider
	{
		private readonly IPersistentStorage _persistentStorage;
		private readonly UserServiceConfig _userServiceConfig;
		private readonly ILogger _logger;
		/// <summary>
		/// Cached context: null until the getter first runs, after RemoveContext, or after a null
		/// assignment.
		/// </summary>
		private AuthorizationContext _authorizationContext;

		public AuthorizationContextProvider(IPersistentStorage persistentStorage, UserServiceConfig userServiceConfig, ILogger logger)
		{
			_persistentStorage = persistentStorage;
			_userServiceConfig = userServiceConfig;
			_logger = logger;
		}
        
		public IAuthorizationContext AuthorizationContext
		{
			get
			{
                if (_authorizationContext != null)
                {
                    // Already initialized.
                    return _authorizationContext;
                }

			    // A DtoFormatterException means the stored data has the older layout, so it is
			    // read again as ObsoleteAuthorizationContext; any other failure leaves the field
			    // null and is only logged.
			    try
				{
					// First tries to restore the data from storage.
					_persistentStorage.RestoreData(_userServiceConfig.AuthorizationContextStorageKey, out _authorizationContext);
				}
				catch (DtoFormatterException)
				{
					// Storage revealed different format (multiple sessions per one authenticator hash) - migrate data to new format.
					try
					{
						MapObsoleteAuthorizationContextToAuthorizationContext();
					}
					catch (Exception exception)
					{
						_logger.Log(LogLevel.Error, $"IPersistentStorage.RestoreData() failed trying to restore data from file '{_userServiceConfig.AuthorizationContextStorageKey}'. Error: {exception.Message}");
					}
				}
				// No value was stored before.
				catch (Exception exception)
				{
					_logger.Log(LogLevel.Error, $"IPersistentStorage.RestoreData() failed trying to restore data from file '{_userServiceConfig.AuthorizationContextStorageKey}'. Error: {exception.Message}");
				}

                // Migrated contexts also pass through here and lose their session token. A fresh
                // context is cached too, so later reads return it without touching storage.
                if (_authorizationContext == null)
					// Create a new data if we couldn't restore from persistent storage.
					_authorizationContext = new AuthorizationContext();
				else
					// Clear session token - it can't be used between program restarts since it can expire.
					_authorizationContext.SessionToken = null;

				return _authorizationContext;
			}
			set
			{
				// The cache is updated before the write, so a failed store still leaves the new
				// value in memory for this run.
				_authorizationContext = (AuthorizationContext)value;
				try
				{
					_persistentStorage.StoreData(_userServiceConfig.AuthorizationContextStorageKey, _authorizationContext);
				}
				catch (Exception exception)
				{
					_logger.Log(LogLevel.Error, $"IPersistentStorage.StoreData() failed trying to store data in file '{_userServiceConfig.AuthorizationContextStorageKey}'. Error: {exception.Message}");
				}
			}
		}

		private void MapObsoleteAuthorizationContextToAuthorizationContext()
		{
			// Both old tokens are wrapped with DateTime.MaxValue as their expiry; a null old
			// record leaves _authorizationContext untouched.
			_persistentStorage.RestoreData(_userServiceConfig.AuthorizationContextStorageKey, out ObsoleteAuthorizationContext oldAuthorizationContext);
            if (oldAuthorizationContext != null) {
                _authorizationContext = new AuthorizationContext
                {
                    AuthenticatorHash = oldAuthorizationContext.AuthenticatorHash,
                    ClientType = oldAuthorizationContext.ClientType,
                    SessionToken = new Token(oldAuthorizationContext.SessionToken, DateTime.MaxValue),
                    RefreshToken = new Token(oldAuthorizationContext.RefreshToken, DateTime.MaxValue)
                };
            }
		}

		/// <summary>
		/// Reads the cached field, not the lazy getter, so it returns false until something has
		/// loaded or created a context; with validateSessionToken the token must also pass IsValid.
		/// </summary>
		public bool IsLoggedIn(bool validateSessionToken = false)
		{
			Token sessionToken = _authorizationContext?.SessionToken;
            return !string.IsNullOrEmpty(sessionToken?.Value) && (!validateSessionToken || sessionToken.IsValid);
		}

		/// <summary>
		/// The property is read only after the first check succeeded, so the cache is already
		/// filled and no storage load happens.
		/// </summary>
		public bool IsLoggedIn(IAuthenticator authenticator, bool validateSessionToken = false) 
			=> this.IsLoggedIn(validateSessionToken) && this.AuthorizationContext.AuthenticatorHash == authenticator.GetPersistentHash();

		public IAuthorizationContext CreateContext(int authenticatorHash, string clientType, Token sessionToken, Token refreshToken)
		{
			var context = new AuthorizationContext
			{
				AuthenticatorHash = authenticatorHash,
				ClientType = clientType,
				SessionToken = sessionToken,
				RefreshToken = refreshToken
			};
			// Assigning through the property persists the new context immediately.
			this.AuthorizationContext = context;
			return context;
		}

		public void ResetSessionToken()
		{
			// Only the in-memory copy changes; storage keeps the old session token, which the
			// getter discards on the next load anyway.
			_authorizationContext.SessionToken = null;
		}

		public void RemoveContext()
		{
			// Clearing the cache first makes the next getter read go back to storage, which is
			// empty if the removal succeeded.
			_authorizationContext = null;

			try
			{
				_persistentStorage.RemoveData(_userServiceConfig.AuthorizationContextStorageKey);
			}
			catch (Exception exception)
			{
				_logger.Log(LogLevel.Error, $"IPersistentStorage.RemoveData() failed trying to remove data in file '{_userServiceConfig.AuthorizationContextStorageKey}'. Error: {exception.Message}");
			}
		}
	}
}
