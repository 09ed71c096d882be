using Android.Runtime;

namespace Org.Acra.Sender {
	// Metadata.xml XPath interface reference: path="/api/package[@name='org.acra.sender']/interface[@name='ReportSender']"
	[Register ("org/acra/sender/ReportSender", "", "Org.Acra.Sender.IReportSenderInvoker")]
	public interface IReportSender : global::Android.Runtime.IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.sender']/interface[@name='ReportSender']/method[@name='send' and count(parameter)=1 and parameter[1][@type='org.acra.collector.CrashReportData']]"
		[Register ("send", "(Lorg/acra/collector/CrashReportData;)V", "GetSend_Lorg_acra_collector_CrashReportData_Handler:Org.Acra.Sender.IReportSenderInvoker, Acra")]
		void Send (global::Org.Acra.Collector.CrashReportData p0);

	}
}
