using Dalmevo.ManualDataEntry.Models;
using System;
using System.Net.Http;
using System.Web.Script.Serialization;

namespace Dalmevo.ManualDataEntry.Services
{
    public class UserProfileService
    {
        public UserProfile GetUserProfile(string token)
        {
            using (var client = new HttpClient())
            {
                client.BaseAddress = new Uri("https://profile-service.example");
                // The token is appended unescaped to the query string, and .Result blocks the
                // calling thread until the response arrives; the status code is never checked.
                HttpResponseMessage response = client.GetAsync("/ws/userProfile?token=" + token).Result;
                var message = response.Content.ReadAsStringAsync().Result;
                var serializer = new JavaScriptSerializer();
                // The response body is parsed as UserProfile JSON whatever the response status.
                var profile = (UserProfile)serializer.Deserialize(message, typeof(UserProfile));
                return profile;
            }
        }
    }
}
