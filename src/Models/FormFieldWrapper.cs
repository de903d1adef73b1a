using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Dalmevo.ManualDataEntry.Resources;

namespace Dalmevo.ManualDataEntry.Models
{
    public class FormFieldWrapper
    {
        [Key, Column(Order = 0), StringLength(128)]
        public string Token { get; set; }
        [Key, Column(Order = 1)]
        public FormType FormType { get; set; }
        [Key, Column(Order = 2), StringLength(128)]
        public string Name { get; set; }
        public FieldType FieldType { get; set; }
        public string Value { get; set; }
    }
}
