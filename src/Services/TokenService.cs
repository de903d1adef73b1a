using System;
using System.Data.Entity.Migrations;
using System.Linq;
using Dalmevo.ManualDataEntry.Models;

namespace Dalmevo.ManualDataEntry.Services
{
    public class TokenService : IDisposable
    {
        private readonly FormDbContext _db = new FormDbContext();

        public bool HasToken(string sessionId)
        {
            return _db.UserTokens.Any(u => u.SessionId == sessionId);
        }

        public string GetOrUpdateToken(string token, string sessionId)
        {
            if (token == null)
            {
                return _db.UserTokens.Where(u => u.SessionId == sessionId).Select(u => u.DalmevoToken).FirstOrDefault();
            }
            _db.UserTokens.AddOrUpdate(new UserToken { SessionId = sessionId, DalmevoToken = token });
            _db.SaveChanges();
            return token;
        }

        public void Dispose()
        {
            _db.Dispose();
        }
    }
}
