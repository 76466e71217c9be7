/*
 * Reads a small JSON config through DynamicConfig, addressing each value as section:name. It also
 * checks how LantavexWebSocketMessageClientSettings reads its websockets section, where an
 * unreadable or absent timeout comes out as null. GetValue throws KeyNotFoundException for a
 * missing key. GetValueSafe returns the fallback both for a missing key and for a value that can't
 * be read as the requested type.
 */
using System;
using System.Collections.Generic;
using BrivaRix.Common.BootstrapperModules;
using Slots.Common.Config;
using Xunit;

namespace BrivaRix.Tests.SlotsCommon
{
    public class DynamicConfigTests
    {
        /// <summary>
        /// send_timeout holds a word rather than a time span, and no ping interval is given; the
        /// tests below rely on both.
        /// </summary>
        private const string Json = @"{
            ""servers"": { ""api_server"": ""http://127.0.0.1:5000/"" },
            ""websockets"": { ""connect_timeout"": ""00:05.000"", ""send_timeout"": ""soon"", ""answer_pings"": true, ""graceful_close"": false }
        }";

        [Fact]
        public void WebSocketSettingsReadTheirSection()
        {
            var settings = new LantavexWebSocketMessageClientSettings(new DynamicConfig(Json));

            // 00:05.000 is read as minutes, seconds and a fraction, giving five seconds.
            Assert.Equal(TimeSpan.FromSeconds(5), settings.ConnectTimeout);
            Assert.Null(settings.SendTimeout);
            Assert.Null(settings.PingInterval);
            Assert.True(settings.AnswerPings);
        }

        [Fact]
        public void ValueIsFoundBySectionAndName()
        {
            Assert.Equal("http://127.0.0.1:5000/", new DynamicConfig(Json).GetValue<string>("servers:api_server"));
        }

        [Fact]
        public void MissingValueThrowsUnlessSafe()
        {
            var config = new DynamicConfig(Json);

            Assert.Throws<KeyNotFoundException>(() => config.GetValue<string>("servers:missing"));
            Assert.Equal("none", config.GetValueSafe("servers:missing", "none"));
            Assert.Equal(7, config.GetValueSafe("websockets:send_timeout", 7));
        }
    }
}
