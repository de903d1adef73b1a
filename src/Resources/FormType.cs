/*
 * Numbers form categories from zero, so Laboratory's underlying value is four.
 */
using System.Web;

namespace Dalmevo.ManualDataEntry.Resources
{
    public enum FormType
    {
        BasicInformation = 0,
        ObjectiveFindings,
        Disease,
        Drugs,
        Laboratory
    }
}
