/*
 * Fetches a user profile over HTTP by token and deserializes the JSON reply into a UserProfile,
 * returning null on a non-success status.
 */
using Dalmevo.ManualDataEntry.Models;
using System;
using System.Configuration;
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
                // The base address comes from the ProfileServiceUrl app setting, with a fixed
                // default when that key is absent.
                client.BaseAddress = new Uri(ConfigurationManager.AppSettings["ProfileServiceUrl"] ?? "https://profile-service.example");
                // .Result blocks the calling thread until the response arrives.
                HttpResponseMessage response = client.GetAsync("/ws/userProfile?token=" + Uri.EscapeDataString(token)).Result;
                // Any non-2xx status, such as 404, yields null rather than an exception.
                if (!response.IsSuccessStatusCode)
                {
                    return null;
                }
                var message = response.Content.ReadAsStringAsync().Result;
                var serializer = new JavaScriptSerializer();
                return serializer.Deserialize<UserProfile>(message);
            }
        }
    }
}
