using System.Collections.Generic;


namespace Com.Evmetia.Ims.Acra.Data
{
    /// <summary>
    /// One crash report: the value collected for each report field.
    /// </summary>
    public class ReportData : Dictionary<ReportField, string>
    {
    }
}
