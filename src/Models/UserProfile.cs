namespace Dalmevo.ManualDataEntry.Models
{
    public class UserProfile
    {
        public string username { get; set; }
    }
}
