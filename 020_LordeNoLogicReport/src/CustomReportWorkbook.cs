/*
 * Holds everything needed to produce a custom workbook: the template bytes, the named-cell
 * replacements, the diagrams and the sheet layout. CustomSheet gives each sheet's name, visibility
 * and position. Only the sheets are copied into an array at construction, while replacements and
 * diagrams keep the enumerables they were given. A lazily built sequence is therefore rebuilt each
 * time it is enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LordeNo.Logic.Report
{
    public class CustomReportWorkbook : ICustomReportWorkbook
    {
        public CustomReportWorkbook(byte[] workbookBinary, IEnumerable<ICustomReportCellReplacement> replacements,
            IEnumerable<ICustomReportDiagram> diagrams, IEnumerable<ICustomSheet> customSheets)
        {
            WorkbookBinary = workbookBinary;
            Replacements = replacements;
            Diagrams = diagrams;
            // Materialised here so the sheet list can be indexed and enumerated repeatedly without
            // re-running a deferred source. Passing null throws ArgumentNullException.
            CustomSheets = customSheets.ToArray();
        }

        public byte[] WorkbookBinary
        {
            get; private set;
        }

        public ICustomSheet[] CustomSheets
        {
            get; private set;
        }

        public IEnumerable<ICustomReportCellReplacement> Replacements
        {
            get; private set;
        }

        public IEnumerable<ICustomReportDiagram> Diagrams
        {
            get; private set;
        }
    }

    public class CustomSheet : ICustomSheet
    {
        /// <summary>
        /// Index is the sheet's position in the workbook. The subclass passes 0, 1 and 2.
        /// </summary>
        public CustomSheet(string sheetName, bool visible, int index)
        {
            SheetName = sheetName;
            Visible = visible;
            Index = index;
        }

        public string SheetName
        {
            get; private set;
        }
        public bool Visible
        {
            get; private set;
        }
        public int Index
        {
            get; private set;
        }
    }
}
