using System.Web.Mvc;
using Dalmevo.ManualDataEntry.Services;

namespace Dalmevo.ManualDataEntry.Controllers
{
    public class HomeController : Controller
    {
        public ActionResult Index()
        {
            using (var tokenService = new TokenService())
            {
                ViewBag.Token = tokenService.GetOrUpdateToken(null, Session.SessionID);
            }
            return View();
        }
    }
}
