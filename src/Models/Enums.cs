/*
 * Declares gender and field kinds as enums whose first members equal zero.
 */
using System.Web;

namespace Dalmevo.ManualDataEntry.Models
{
    public enum Gender { Male=0, Female}
    public enum FieldType { Text=0, CheckBox }
}
