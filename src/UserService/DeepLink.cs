/*
 * Holds a link's URL and type; the tracking mapper copies both into requests.
 */
using System;

namespace UserService
{
    public class DeepLink
    {
        public string Url { get; set; }
        public string Type { get; set; }
    }
}
