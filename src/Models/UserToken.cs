using System.ComponentModel.DataAnnotations;

namespace Dalmevo.ManualDataEntry.Models
{
    public class UserToken
    {
        [Key, StringLength(128)]
        public string SessionId { get; set; }
        public string DalmevoToken { get; set; }
    }
}
