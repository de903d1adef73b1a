using System.Web.Mvc;

namespace Dalmevo.ManualDataEntry.Controllers
{
    public class TokenController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }
    }
}
