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

        private string SignIn(string userName, string password, string register)
        {
            return Post("/Account/Login", new Dictionary<string, string> { ["userName"] = userName, ["password"] = password, ["register"] = register });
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
    
        [Fact]
        public void DiagnosesNeedASignedInUser()
        {
            Assert.Contains("/Account/Login", Get("/Diagnoses").Headers.Location.ToString());
            var userName = "u" + Guid.NewGuid().ToString("N");
            SignIn(userName, "secret1", "true");
            Assert.Contains("<h1>Diagnoses</h1>", Page("/Diagnoses"));
            Assert.Contains("Wrong user name or password", SignIn(userName, "secret2", "false"));
        }

        [Fact]
        public void DiagnosesAreCreatedEditedAndDeletedForTheirAuthorOnly()
        {
            SignIn("u" + Guid.NewGuid().ToString("N"), "secret1", "true");
            Post("/Diagnoses/Create", new Dictionary<string, string> { ["Name"] = "Flu" });
            Post("/Diagnoses/Create", new Dictionary<string, string> { ["Name"] = "Cold" });
            var numbers = Regex.Matches(Page("/Diagnoses"), "number=(\\d+)").Select(m => m.Groups[1].Value).Distinct().ToList();
            Post("/Diagnoses/Edit?number=" + numbers[0], new Dictionary<string, string> { ["Name"] = "Influenza" });
            Post("/Diagnoses/Delete?number=" + numbers[1], new Dictionary<string, string>());
            var page = Page("/Diagnoses");
            Assert.Equal(2, Regex.Matches(page, "<td>\\d+/\\d+/\\d+ ").Count);
            Assert.Contains("<td>Influenza</td>", page);
            Assert.DoesNotContain("Cold", page);
            var other = new SiteTests();
            other.SignIn("u" + Guid.NewGuid().ToString("N"), "secret1", "true");
            Assert.DoesNotContain("Influenza", other.Page("/Diagnoses"));
        }
    }
}
