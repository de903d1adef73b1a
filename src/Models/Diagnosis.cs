using System;
using System.ComponentModel.DataAnnotations;

namespace Dalmevo.ManualDataEntry.Models
{
    public class Diagnosis
    {
        [Key]
        public int Number { get; set; }
        public string Name { get; set; }
        public string Author { get; set; }
        public DateTime CreateDate { get; set; }
        public DateTime? UpdateDate { get; set; }
    }
}
