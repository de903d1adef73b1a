<%@ Application Inherits="Dalmevo.ManualDataEntry.MvcApplication" %>
