/*
 * Uploads a report's text to the report-request share through an ISharefileExchanger. The sender
 * registers itself as the exchanger's progress listener and passes percentages and completion on
 * to its own listener.
 */
using System.IO;
using LordeNo.Contracts.Logic;

#pragma warning disable 1591

namespace LordeNo.Logic.AutoUpdate
{
    public class ApplicationReportSharefileSender : ApplicationReportHandlerBase, IProgressListener
    {
        private readonly ISharefileExchanger m_SharefileExchanger;
        private readonly ApplicationReportFactory m_ReportFactory;

        public ApplicationReportSharefileSender(ISharefileExchanger sharefileExchanger, ApplicationReportFactory reportFactory) : base("Sending Report File")
        {
            m_SharefileExchanger = sharefileExchanger;
            m_ReportFactory = reportFactory;
        }

        #region IProgressListener Member

        /// <summary>
        /// Not forwarded, because HandleReport in the base class has already started the outer
        /// listener.
        /// </summary>
        public void OnProgressStarted()
        {
        }

        public void OnProgress(int percentage)
        {
            ProgressListener.OnProgress(percentage);
        }

        public void OnProgressFinished(bool success)
        {
            ProgressListener.OnProgressFinished(success);
        }

        #endregion

        protected override void HandleReportInternal(IApplicationReport report)
        {
            var reportString = report.ToString();

            // The report is written into memory, flushed, and rewound to position 0 so the upload
            // reads it from the start.
            using (var outputStream = new MemoryStream())
            {
                var writer = new StreamWriter(outputStream);
                writer.Write(reportString);
                writer.Flush();
                outputStream.Position = 0;

                // Same identifier as the file saver, but without a uniqueness suffix.
                var filename = ApplicationReportFactory.CreateIdentifier(report) + ".txt";
                // Set before each upload so progress from this upload reaches this handler's
                // listener.
                m_SharefileExchanger.SetProgressListener(this);
                m_SharefileExchanger.UploadStream(ApiFileDownloaderConstants.SharefileRequestShare, outputStream, filename);
            }
        }
    }
}
