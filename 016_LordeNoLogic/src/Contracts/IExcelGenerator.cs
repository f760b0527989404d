using System.Xml;

using LordeNo.Contracts.Logic;

namespace LordeNo.Logic.Contracts
{
    /// <summary>
    /// Writes the Excel report of a device data and its preview, and gets a measurement file back
    /// out of a report; Initialize comes first.
    /// </summary>
    public interface IExcelGenerator
    {
        void Initialize(ILogicDeviceData logicDeviceData);
        XmlDocument GetExcelPreview(ReportDiagrams diagrams, EReportTab tab);
        bool WriteExcelReport(ReportDiagrams diagrams, string fileName);
        bool ExtractFluxusFileFromWorkbook(string pathToWorkbook, out string pathToFluxusFile);
    }
}
