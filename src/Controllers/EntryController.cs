/*
 * Saves the token passed to the action against the current ASP.NET session id in UserTokens, then
 * redirects to the home page. The controller has no Authorize attribute, so it can be reached
 * before sign-in.
 */
using System.Linq;
using Dalmevo.ManualDataEntry.Models;
using System;
using System.Web.Mvc;

namespace Dalmevo.ManualDataEntry.Controllers
{
    public class EntryController : Controller
    {
        private readonly FormDbContext _db = new FormDbContext();

        public ActionResult Index(string token)
        {
            // A null token throws rather than being stored.
            if (token == null)
            {
                throw new ArgumentException("token");
            }
            // If a row already exists for this session, its token is overwritten instead of adding
            // a second row.
            if (_db.UserTokens.Any(u => u.SessionId == Session.SessionID))
            {
                _db.UserTokens.First(u => u.SessionId == Session.SessionID).DalmevoToken = token;
            }
            else
            {
                _db.UserTokens.Add(
                    new UserToken
                    {
                        SessionId = Session.SessionID,
                        DalmevoToken = token
                    }
                );
            }
            // One SaveChanges covers both the update and the insert branch.
            _db.SaveChanges();

            return RedirectToAction("Index", "Home");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _db.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
