/*
 * Lets a signed-in user list, create, edit and delete their own diagnosis records. Every lookup
 * filters on both Author (the current user's id) and Number, so a user never reaches another
 * user's rows, and a missing match returns 404. A single context instance lives as long as the
 * controller and is released in Dispose.
 */
using System.Linq;
using System.Data.Entity.Migrations;
using Microsoft.AspNet.Identity;
using System.Data.Entity;
using Dalmevo.ManualDataEntry.Models;
using System;
using System.Web.Mvc;
using System.Collections.Generic;

namespace Dalmevo.ManualDataEntry.Controllers
{
    [Authorize]
    public class DiagnosesController : Controller
    {
        private readonly FormDbContext _db = new FormDbContext();

        public ActionResult Index()
        {
            var userId = User.Identity.GetUserId();
            // Only the current user's diagnoses are shown, sorted by Number.
            var diagnoses = _db.Diagnoses.Where(m => m.Author == userId).OrderBy(m => m.Number).AsEnumerable();
            return View(diagnoses);
        }

        public ActionResult Create()
        {
            return PartialView();
        }

        [HttpPost]
        public ActionResult Create(Diagnosis diagnosis)
        {
            var userId = User.Identity.GetUserId();
            // Author and CreateDate are set here on the server, so any values posted for them are
            // replaced.
            diagnosis.Author = userId;
            diagnosis.CreateDate = DateTime.Now;
            _db.Diagnoses.Add(diagnosis);
            _db.SaveChanges();
            return RedirectToAction("Index");
        }

        public ActionResult Edit(int number)
        {
            var userId = User.Identity.GetUserId();
            // SingleOrDefault throws if more than one row matches this Author and Number pair, and
            // returns null if none does.
            var diagnosis = _db.Diagnoses.SingleOrDefault(m => m.Author == userId && m.Number == number);
            if (diagnosis == null)
            {
                return HttpNotFound();
            }
            return PartialView(diagnosis);
        }

        [HttpPost]
        public ActionResult Edit(Diagnosis diagnosis, int number)
        {
            var userId = User.Identity.GetUserId();
            var result = _db.Diagnoses
                .SingleOrDefault(m => m.Author == userId && m.Number == number);
            if (result == null)
            {
                return HttpNotFound();
            }
            // The stored Author and CreateDate and the route number are copied onto the posted
            // object, so the copy step below keeps them instead of taking posted or default
            // values.
            diagnosis.Author = result.Author;
            diagnosis.Number = number;
            diagnosis.CreateDate = result.CreateDate;
            diagnosis.UpdateDate = DateTime.Now;
            var alteredDiagnosis = _db.Entry(result);
            // SetValues copies the posted object's property values onto the tracked entity, so
            // SaveChanges writes only the properties whose values changed.
            alteredDiagnosis.CurrentValues.SetValues(diagnosis);
            _db.SaveChanges();
            return RedirectToAction("Index");
        }

        [HttpPost]
        public ActionResult Delete(int number)
        {
            var userId = User.Identity.GetUserId();
            var result = _db.Diagnoses.SingleOrDefault(m => m.Author == userId && m.Number == number);
            if (result == null)
            {
                return HttpNotFound();
            }
            // The row is removed only after the ownership lookup succeeds.
            _db.Diagnoses.Remove(result);
            _db.SaveChanges();
            return RedirectToAction("Index");
        }

        protected override void Dispose(bool disposing)
        {
            // The context is disposed only on an explicit dispose call, not from a finalizer.
            if (disposing)
            {
                _db.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
