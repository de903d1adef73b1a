/*
 * Serves five data-entry forms that share one "Form" view, each gated by a token tied to the
 * current session. Each GET action gets a token from the token service using the query value and
 * the session ID, redirects to the token page when none comes back, and otherwise loads that form
 * type's fields for the token. Each POST action passes the bound field list to the general form
 * service and shows a success or error message from its boolean result. The controller owns one
 * token service instance and releases it when disposed.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using Dalmevo.ManualDataEntry.Models;
using Dalmevo.ManualDataEntry.Resources;
using Dalmevo.ManualDataEntry.Services;

namespace Dalmevo.ManualDataEntry.Controllers
{
    public class FormsController : Controller
    {
        /// <summary>
        /// Created per controller instance and shared by all actions of one request; released in
        /// Dispose, so it must not be cached beyond the controller's lifetime.
        /// </summary>
        private readonly TokenService _tokenService = new TokenService();

        // GET: Forms
        public ActionResult Index()
        {
            // The index page only checks whether the session already holds a token; it never
            // creates one, so a first visit always goes to the token page.
            if (!_tokenService.HasToken(Session.SessionID))
            {
                return RedirectToAction("Index","Token");
            }
            return View();
        }

        [HttpGet]
        public ActionResult Form1(string token)
        {
            ViewBag.Name = "Basic Information";

            // The returned value replaces the incoming query token, so the field lookup below
            // receives the token the service settled on. A null result means no usable token
            // exists for this request.
            token = _tokenService.GetOrUpdateToken(token, Session.SessionID);

            if (token == null)
            {
                return RedirectToAction("Index","Token");
            }

            // The form type chooses which field set is built, and the token is passed along with
            // it.
            var formField = FormFieldWrapperContainer.GetFormFieldForForm(FormType.BasicInformation,token);
            return View("Form",formField);
        }

        [HttpPost]
        public ActionResult Form1(List<FormFieldWrapper> formFields,string token)
        {
            // Whatever list the model binder built from the posted fields is submitted as is. The
            // boolean result only picks which message the view shows.
            var result = new GeneralFormService().SubmitGeneralForm(formFields);
            ViewBag.Message = result ? "General form successfuly submited" : "Error submiting form";
            // The token is read from the raw request parameters so the view can carry it into
            // further links and posts.
            ViewBag.Token = Request.Params["token"];
            // The shared view is rendered with no model here, so it has to cope with a missing
            // field list after a submit.
            return View("Form");
        }

        [HttpGet]
        public ActionResult Form2(string token)
        {
            ViewBag.Name = "Objective Findings";

            token = _tokenService.GetOrUpdateToken(token, Session.SessionID);

            if (token == null)
            {
                return RedirectToAction("Index","Token");
            }

            // Same flow as Form1, differing only in the form type and the title.
            var formField = FormFieldWrapperContainer.GetFormFieldForForm(FormType.ObjectiveFindings, token);
            return View("Form", formField);
        }

        [HttpPost]
        public ActionResult Form2(List<FormFieldWrapper> formFields, string token)
        {
            var result = new GeneralFormService().SubmitGeneralForm(formFields);
            ViewBag.Message = result ? "General form successfuly submited" : "Error submiting form";
            ViewBag.Token = Request.Params["token"];
            return View("Form");
        }

        [HttpGet]
        public ActionResult Form3(string token)
        {
            ViewBag.Name = "Disease";

            token = _tokenService.GetOrUpdateToken(token, Session.SessionID);

            if (token == null)
            {
                return RedirectToAction("Index","Token");
            }

            var formField = FormFieldWrapperContainer.GetFormFieldForForm(FormType.Disease, token);
            return View("Form", formField);
        }

        [HttpPost]
        public ActionResult Form3(List<FormFieldWrapper> formFields, string token)
        {
            var result = new GeneralFormService().SubmitGeneralForm(formFields);
            ViewBag.Message = result ? "General form successfuly submited" : "Error submiting form";
            ViewBag.Token = Request.Params["token"];
            return View("Form");
        }

        [HttpGet]
        public ActionResult Form4(string token)
        {
            ViewBag.Name = "Drugs";

            token = _tokenService.GetOrUpdateToken(token, Session.SessionID);

            if (token == null)
            {
                return RedirectToAction("Index","Token");
            }

            var formField = FormFieldWrapperContainer.GetFormFieldForForm(FormType.Drugs, token);
            return View("Form", formField);
        }

        [HttpPost]
        public ActionResult Form4(List<FormFieldWrapper> formFields, string token)
        {
            var result = new GeneralFormService().SubmitGeneralForm(formFields);
            ViewBag.Message = result ? "General form successfuly submited" : "Error submiting form";
            ViewBag.Token = Request.Params["token"];
            return View("Form");
        }

        [HttpGet]
        public ActionResult Form5(string token)
        {
            ViewBag.Name = "Laboratory results";

            token = _tokenService.GetOrUpdateToken(token, Session.SessionID);

            if (token == null)
            {
                return RedirectToAction("Index","Token");
            }

            // Laboratory fields follow the same token check and lookup as the other forms.
            var formField = FormFieldWrapperContainer.GetFormFieldForForm(FormType.Laboratory, token);
            return View("Form", formField);
        }

        [HttpPost]
        public ActionResult Form5(List<FormFieldWrapper> formFields, string token)
        {
            var result = new GeneralFormService().SubmitGeneralForm(formFields);
            ViewBag.Message = result ? "General form successfuly submited" : "Error submiting form";
            ViewBag.Token = Request.Params["token"];
            return View("Form");
        }

        protected override void Dispose(bool disposing)
        {
            // The token service is released before the base controller runs its own disposal.
            _tokenService.Dispose();
            base.Dispose(disposing);
        }
    }
}
