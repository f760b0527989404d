/*
 * Describes one named cell to fill in a workbook: the cell name, the NPOI cell type to write and a
 * generator that supplies the value. The constructor is private, so the three static factories are
 * the only way to create one, and each pairs a cell type with a matching generator signature.
 */
using System;
using NPOI.SS.UserModel;

namespace LordeNo.Logic.Report
{
    internal class CustomReportCellReplacement : ICustomReportCellReplacement
    {
        /// <summary>
        /// Having no access modifier makes the constructor private, so callers cannot combine an
        /// arbitrary cell type with an arbitrary value generator.
        /// </summary>
        CustomReportCellReplacement(CellType cellType, string cellName, Func<object> valueGenerator)
        {
            CellType = cellType;
            GetValue = valueGenerator;
            CellName = cellName;
        }

        public static ICustomReportCellReplacement CreateErrorReplacement(string cellName, Func<string> valueGenerator)
        {
            // An error cell still carries a string value. Wrapping the generator defers the call,
            // so the text is produced each time GetValue is invoked rather than when the
            // replacement is created.
            return new CustomReportCellReplacement(CellType.Error, cellName, () => valueGenerator());
        }

        public static ICustomReportCellReplacement CreateStringReplacement(string cellName, Func<string> valueGenerator)
        {
            return new CustomReportCellReplacement(CellType.String, cellName, () => valueGenerator());
        }

        public static ICustomReportCellReplacement CreateDoubleReplacement(string cellName, Func<double> valueGenerator)
        {
            // The double returned by the wrapped generator is boxed to object on every call.
            return new CustomReportCellReplacement(CellType.Numeric, cellName, () => valueGenerator());
        }

        public string CellName
        {
            get; private set;
        }

        /// <summary>
        /// The value is produced only when this delegate is invoked, so it reflects the source data
        /// at that moment.
        /// </summary>
        public Func<object> GetValue
        {
            get; private set;
        }

        public CellType CellType
        {
            get; private set;
        }
    }
}
