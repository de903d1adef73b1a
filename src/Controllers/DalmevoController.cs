using Dalmevo.ManualDataEntry.Models;
using Dalmevo.ManualDataEntry.Services;
using System.Web.Mvc;

namespace Dalmevo.ManualDataEntry.Controllers
{
    public class DalmevoController : System.Web.Mvc.Controller
    {
        public ActionResult Index(string token)
        {
            var userProfileService = new UserProfileService();
            if (token != null)
            {
               var userProfile= userProfileService.GetUserProfile(token);               
                ViewBag.DalmevoUser = userProfile?.username;
                
            }

            // The welcome partial is returned even without a token, in which case
            // ViewBag.DalmevoUser stays unset.
            return PartialView("DalmevoWelcome");
        }
    }
}
