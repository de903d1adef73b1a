using System.Collections.Generic;
using System.Linq;
using Dalmevo.ManualDataEntry.Resources;

namespace Dalmevo.ManualDataEntry.Models
{
    public static class FormFieldWrapperContainer
    {
        // The last field of each form is a check box, the others are text.
        private static readonly Dictionary<FormType, string[]> FieldNames = new Dictionary<FormType, string[]>
        {
            { FormType.BasicInformation, new[] { "First name", "Last name", "Insured" } },
            { FormType.ObjectiveFindings, new[] { "Blood pressure", "Pulse", "Fever" } },
            { FormType.Disease, new[] { "Disease", "Chronic" } },
            { FormType.Drugs, new[] { "Drug", "Dose", "Allergy" } },
            { FormType.Laboratory, new[] { "Test", "Result", "Abnormal" } }
        };

        public static List<FormFieldWrapper> GetFormFieldForForm(FormType formType, string token)
        {
            var names = FieldNames[formType];
            using (var db = new FormDbContext())
            {
                var saved = db.FormFields.Where(f => f.Token == token && f.FormType == formType).ToList();
                return names.Select((name, i) => new FormFieldWrapper
                {
                    Token = token,
                    FormType = formType,
                    Name = name,
                    FieldType = i == names.Length - 1 ? FieldType.CheckBox : FieldType.Text,
                    Value = saved.Where(f => f.Name == name).Select(f => f.Value).FirstOrDefault()
                }).ToList();
            }
        }
    }
}
