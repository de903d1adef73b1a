using System;
using System.Net;
using System.Net.Http;
using Xunit;

namespace Dalmevo.ManualDataEntry.Tests
{
    // Drives the site that site.sh serves on 127.0.0.1:8080, one browser session per test.
    public class SiteTests
    {
        private readonly HttpClient _client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() })
        {
            BaseAddress = new Uri("http://127.0.0.1:8080")
        };

        private HttpResponseMessage Get(string url)
        {
            return _client.GetAsync(url).Result;
        }

        private string Page(string url)
        {
            return _client.GetStringAsync(url).Result;
        }

        [Fact]
        public void TokenEntryIsKeptForTheSession()
        {
            Assert.Equal("/Token", Get("/Forms").Headers.Location.ToString());
            Assert.Equal(HttpStatusCode.InternalServerError, Get("/Entry").StatusCode);
            Assert.Equal(HttpStatusCode.Found, Get("/Entry?token=alice-token").StatusCode);
            Assert.Contains("/Forms/Form5", Page("/Forms"));
        }

        [Fact]
        public void WelcomeGreetsTheUserOfTheToken()
        {
            Assert.Contains("Welcome bob", Page("/Dalmevo?token=" + Uri.EscapeDataString("b+o&b #1")));
            Get("/Entry?token=alice-token");
            Assert.Contains("Welcome alice", Page("/Home"));
        }
    }
}
