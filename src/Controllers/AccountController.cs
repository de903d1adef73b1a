using System.Web;
using System.Web.Mvc;
using Dalmevo.ManualDataEntry.Models;
using Microsoft.AspNet.Identity;
using Microsoft.AspNet.Identity.EntityFramework;

namespace Dalmevo.ManualDataEntry.Controllers
{
    public class AccountController : Controller
    {
        public ActionResult Login()
        {
            return View();
        }

        [HttpPost]
        public ActionResult Login(string userName, string password, bool register = false)
        {
            using (var db = new FormDbContext())
            using (var userManager = new UserManager<IdentityUser>(new UserStore<IdentityUser>(db)))
            {
                var result = register ? userManager.Create(new IdentityUser(userName), password) : IdentityResult.Success;
                var user = result.Succeeded ? userManager.Find(userName, password) : null;
                if (user == null)
                {
                    ViewBag.Message = result.Succeeded ? "Wrong user name or password" : string.Join(" ", result.Errors);
                    return View();
                }
                HttpContext.GetOwinContext().Authentication.SignIn(userManager.CreateIdentity(user, DefaultAuthenticationTypes.ApplicationCookie));
            }
            return RedirectToAction("Index", "Diagnoses");
        }
    }
}
