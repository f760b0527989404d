/*
 * Writes each report as a text file in a report directory, creating the directory when the saver
 * is built. A numeric suffix keeps existing files from being overwritten.
 */
using System.IO;
using LordeNo.Contracts.Logic;
using GardeVik.Tools.TraceLog;

#pragma warning disable 1591

namespace LordeNo.Logic.AutoUpdate
{
    public class ApplicationReportFileSaver : ApplicationReportHandlerBase
    {
        private static readonly Source s_Log = new Source("ApplicationReportFileSaver");
        private readonly string m_ReportDirectory;
        private readonly ApplicationReportFactory m_ReportFactory;

        public ApplicationReportFileSaver(string reportDirectory, ApplicationReportFactory reportFactory) : base("Storing Report File")
        {
            m_ReportDirectory = reportDirectory;
            m_ReportFactory = reportFactory;
            if (!Directory.Exists(reportDirectory))
            {
                s_Log.LogVerbose(string.Format("creating directory {0}", reportDirectory));
                Directory.CreateDirectory(reportDirectory);
            }
        }

        protected override void HandleReportInternal(IApplicationReport report)
        {
            // Identifier + ".txt" is tried first, then identifier1.txt, identifier2.txt and so on
            // until a name is free.
            var reportFileName = ApplicationReportFactory.CreateIdentifier(report) + ".txt";
            var counter = 1;

            // find a non existent filename
            while (File.Exists(Path.Combine(m_ReportDirectory, reportFileName)))
            {
                reportFileName = ApplicationReportFactory.CreateIdentifier(report) + (counter++) + ".txt";
            }

            var pathFileName = Path.Combine(m_ReportDirectory, reportFileName);
            s_Log.LogVerbose(string.Format("creating report file {0}.", pathFileName));
            // The base class has already reported 0 and reports 100 afterwards; these are the
            // intermediate steps.
            this.ProgressListener.OnProgress(20);
            // File.CreateText writes UTF-8 text and disposes the writer when the block ends, which
            // flushes the report.
            using (var reportFile = File.CreateText(pathFileName))
            {
                this.ProgressListener.OnProgress(30);
                reportFile.Write(report.ToString());
            }
            
        }
    }
}
