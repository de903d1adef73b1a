using System.Collections.Generic;
using System.Data.Entity.Migrations;
using Dalmevo.ManualDataEntry.Models;

namespace Dalmevo.ManualDataEntry.Services
{
    public class GeneralFormService
    {
        public bool SubmitGeneralForm(List<FormFieldWrapper> formFields)
        {
            if (formFields == null || formFields.Count == 0)
            {
                return false;
            }
            using (var db = new FormDbContext())
            {
                db.FormFields.AddOrUpdate(formFields.ToArray());
                db.SaveChanges();
            }
            return true;
        }
    }
}
