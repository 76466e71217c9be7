/*
 * Downloads a resource definition document, turns it into per-bundle resource lists with the
 * supplied transform, and hands out copies on request. Initialize fetches from RemoteResourcesUrl
 * only while no definitions are held. GetStringAsync retries the request before giving up with an
 * empty string, which becomes an empty dictionary.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Net.Http;
using System.Linq;

namespace RemoteResources
{
    public class RemoteResourceProvider<TBundleId, TResource> : IRemoteResourceProvider<TBundleId, TResource> 
    where TResource : IDownloadable<TBundleId>, ICanClone<TResource>
    {
        private readonly Func<HttpClient> _getClient;
        private readonly Func<string, Dictionary<TBundleId, List<TResource>>> _transform;

        /// <summary>
        /// Null until Initialize finishes; an empty result keeps Initialized false, so a later
        /// Initialize fetches again.
        /// </summary>
        private Dictionary<TBundleId, List<TResource>> _remoteResources;

        public RemoteResourceProvider(Func<HttpClient> getClient, Func<string, Dictionary<TBundleId, List<TResource>>> transform)
        {
            _getClient = getClient;
            _transform = transform;
        }

        public bool Initialized{
            get { 
                return _remoteResources != null && _remoteResources.Count > 0;
            }
        }

        /// <summary>
        /// Derived types override this to give the address that Initialize fetches.
        /// </summary>
        public virtual string RemoteResourcesUrl {
            get {
                return string.Empty;
            }
        }

        public virtual async Task Initialize()
        {
            if (!Initialized)
            {
                _remoteResources = await GetRemoteResourceDefinitions(RemoteResourcesUrl);
            }
        }

        public List<TResource> GetRemoteResources(TBundleId bundleId)
        {
            var resources = new List<TResource>();
            if (_remoteResources != null && _remoteResources.ContainsKey(bundleId))
            {
                // Clones are returned so callers cannot change the stored definitions; an unknown
                // bundle or an uninitialized provider gives an empty list.
                resources.AddRange(_remoteResources[bundleId].Select(p => p.Clone()));
            }

            return resources;
        }

        protected virtual async Task<Dictionary<TBundleId, List<TResource>>> GetRemoteResourceDefinitions(string remoteResourcesUrl)
        {
            var json = await GetStringAsync(remoteResourcesUrl);
            // A failed fetch yields an empty string, which becomes an empty dictionary instead of
            // reaching the transform.
            if (string.IsNullOrEmpty(json))
            {
                return new Dictionary<TBundleId, List<TResource>>();
            }
            return _transform(json);
        }

        private async Task<string> GetStringAsync(string url)
        {
            var json = string.Empty;

            // A new client is taken from the factory for each fetch and disposed when the fetch
            // ends.
            using (var client = _getClient())
            {
                HttpResponseMessage response = null;
                // retries starts at 5 and is checked after each failed attempt, so there are at
                // most six attempts with no delay between them; any exception or non-success
                // status counts as a failure.
                var retries = 5;
                var fail = false;
                do
                {
                    try
                    {
                        fail = false;
                        response = await client.GetAsync(url).ConfigureAwait(false);
                        response.EnsureSuccessStatusCode();
                    }
                    catch (Exception)
                    {
                        fail = true;
                    }

                    if (!fail)
                    {
                        break;
                    }
                } while (retries-- > 0);

                // The body is read only after a successful attempt; otherwise an empty string is
                // returned.
                if (response != null && !fail)
                {
                    json = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                }
            }

            return json;
        }
    }
}
