using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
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

        private string Post(string url, IEnumerable<KeyValuePair<string, string>> fields)
        {
            return _client.PostAsync(url, new FormUrlEncodedContent(fields)).Result.Content.ReadAsStringAsync().Result;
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

        [Fact]
        public void FormIsSubmittedAndReopenedWithItsValues()
        {
            var page = Page("/Forms/Form4?token=" + Guid.NewGuid());
            var fields = Regex.Matches(page, "name=\"(\\[\\d\\]\\.(?!Value)\\w+)\" type=\"hidden\" value=\"([^\"]*)\"")
                .Select(m => new KeyValuePair<string, string>(m.Groups[1].Value, m.Groups[2].Value)).ToList();
            fields.Add(new KeyValuePair<string, string>("[0].Value", "Aspirin"));
            fields.Add(new KeyValuePair<string, string>("[2].Value", "true"));
            Assert.Contains("General form successfuly submited", Post("/Forms/Form4", fields));
            page = Page("/Forms/Form4");
            Assert.Contains("value=\"Aspirin\"", page);
            Assert.Contains("checked=\"checked\"", page);
        }

        [Fact]
        public void FormNeedsATokenAndFields()
        {
            Assert.Equal("/Token", Get("/Forms/Form2").Headers.Location.ToString());
            Assert.Contains("Error submiting form", Post("/Forms/Form2", new KeyValuePair<string, string>[0]));
        }
    }
}
