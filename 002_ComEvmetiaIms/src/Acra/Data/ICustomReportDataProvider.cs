/*
 * Contract for supplying extra string key-value pairs to a crash report from a Context.
 */
using System.Collections.Generic;
using Android.Content;


namespace Com.Evmetia.Ims.Acra.Data
{
    public interface ICustomReportDataProvider
    {
        IDictionary<string, string> GetReportData(Context context);
    }
}
