/*
 * Contract for sending crash report data, with an Initialize method that takes the Application.
 */
using Android.App;
using ReportData = Org.Acra.Collector.CrashReportData;


namespace Com.Evmetia.Ims.Acra.Data.Submit
{
    public interface IReportSender
    {
        void Initialize(Application application);
        void Send(ReportData errorContent);
    }
}
