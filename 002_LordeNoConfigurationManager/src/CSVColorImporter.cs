/*
 * Reads a delimited text file into rows of cells and rebuilds a colour scheme from it. ReadCSV
 * produces the rows. GetLoggerCols reads one block of rows as logger columns, each naming a colour
 * table Id, and GetColorTable reads a table of Ids with seven channel blocks (HSV plus stroke and
 * alpha) from further cells of those rows. LoadFromCSV checks every non-zero Id against the table
 * first, then clears the scheme and adds one colour config per channel per logger column,
 * converting HSV to ARGB on the way. Row and cell positions are fixed, so the file must match that
 * layout exactly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.IO;
using LordeNo.Configuration.Contracts;
using GardeVik.Tools.TraceLog;
using System.Windows.Media;

namespace LordeNo.Configuration.Manager
{
    class CSVColorImporter
    {
        private static readonly Source s_Log = new Source("Configuration.Manager.CSVColorImporter");

        /// <summary>
        /// One logger-column row. IdAsUInt stays 0 when the Id cell is not a whole number, while
        /// IdAsString keeps the raw cell text.
        /// </summary>
        public struct SCSVLoggerCol
        {
            public uint LoggerColId;
            public string Category;

            public uint IdAsUInt;
            public string IdAsString;
        }

        /// <summary>
        /// One channel's values, read from five adjacent cells. HSVAndAlphaToARGB takes Sat and Val
        /// as percentages (0–100), and Stroke becomes the line width.
        /// </summary>
        public struct SCSVColorTableEntryChannel
        {
            public uint Hue;
            public uint Sat;
            public uint Val;
            public uint Stroke;
            public uint Alpha;            
        }

        /// <summary>
        /// One colour table row: an Id plus seven channel blocks, in cell order A, B, C, D, Y, Z,
        /// Diff.
        /// </summary>
        public struct SCSVColorTableEntry
        {
            public uint Id;
            public SCSVColorTableEntryChannel A;
            public SCSVColorTableEntryChannel B;
            public SCSVColorTableEntryChannel C;
            public SCSVColorTableEntryChannel D;
            public SCSVColorTableEntryChannel Y;
            public SCSVColorTableEntryChannel Z;
            public SCSVColorTableEntryChannel Diff;
        }

        public CSVColorImporter()
        {
        }

        public static void LoadFromCSV(ColorSchemeConfig schemeConfig, string fileName)
        {
            var csv = ReadCSV(fileName);

            var loggerCols = GetLoggerCols(csv);
            var colorTable = GetColorTable(csv);

            foreach (var col in loggerCols)
            {
                // Validation runs before ClearColors, so a missing Id throws while the scheme is
                // still intact. Id 0 needs no table entry.
                if (col.IdAsUInt > 0 && !colorTable.Any(oneElem => oneElem.Id == col.IdAsUInt))
                    throw new InvalidOperationException("LoadFromCSV - No color table entry for id " + col.IdAsUInt + " (LoggerColID: " + col.LoggerColId + ")");
            }

            schemeConfig.ClearColors();

            foreach(var col in loggerCols)
            {
                SCSVColorTableEntry entry;

                // Diff columns take the entry's Diff channel and register it twice, as channels S
                // and T. Only the exact spellings diff and Diff are matched.
                if (col.IdAsUInt > 0 && (col.Category == "diff" || col.Category == "Diff"))
                {
                    // Every referenced Id was checked against the table before the colours were cleared.
                    entry = colorTable.First(oneElem => oneElem.Id == col.IdAsUInt);

                    AddColorToColorScheme(schemeConfig, col.LoggerColId, "S", entry.Diff.Stroke, HSVAndAlphaToARGB(entry.Diff));
                    AddColorToColorScheme(schemeConfig, col.LoggerColId, "T", entry.Diff.Stroke, HSVAndAlphaToARGB(entry.Diff));
                }
                else if (col.IdAsUInt > 0)
                {
                    // Otherwise each of the entry's six channels A to Z becomes one colour config,
                    // each with that channel's own stroke.
                    entry = colorTable.First(oneElem => oneElem.Id == col.IdAsUInt);

                    AddColorToColorScheme(schemeConfig, col.LoggerColId, "A", entry.A.Stroke, HSVAndAlphaToARGB(entry.A));
                    AddColorToColorScheme(schemeConfig, col.LoggerColId, "B", entry.B.Stroke, HSVAndAlphaToARGB(entry.B));

                    AddColorToColorScheme(schemeConfig, col.LoggerColId, "C", entry.C.Stroke, HSVAndAlphaToARGB(entry.C));
                    AddColorToColorScheme(schemeConfig, col.LoggerColId, "D", entry.D.Stroke, HSVAndAlphaToARGB(entry.D));

                    AddColorToColorScheme(schemeConfig, col.LoggerColId, "Y", entry.Y.Stroke, HSVAndAlphaToARGB(entry.Y));
                    AddColorToColorScheme(schemeConfig, col.LoggerColId, "Z", entry.Z.Stroke, HSVAndAlphaToARGB(entry.Z));
                }
                else if (col.IdAsString == "Schwarz" || col.IdAsString == "schwarz" || 
                         col.IdAsString == "Black" || col.IdAsString == "black" || 
                         col.IdAsUInt == 0)
                {
                    //Schwarz = Black
                    AddColorToColorScheme(schemeConfig, col.LoggerColId, "A", 1, Colors.Black);
                    AddColorToColorScheme(schemeConfig, col.LoggerColId, "B", 1, Colors.Black);
                    AddColorToColorScheme(schemeConfig, col.LoggerColId, "C", 1, Colors.Black);
                    AddColorToColorScheme(schemeConfig, col.LoggerColId, "D", 1, Colors.Black);
                    AddColorToColorScheme(schemeConfig, col.LoggerColId, "Y", 1, Colors.Black);
                    AddColorToColorScheme(schemeConfig, col.LoggerColId, "Z", 1, Colors.Black);
                }
                else
                {
                    s_Log.LogWarning("LoadFromCSV - Unexpected entry: LoggerColID: " + col.LoggerColId + " " + col.Category + " " + col.IdAsUInt + " " + col.IdAsString);
                }
            }
        }

        private static List<string[]> ReadCSV(string fileName)
        {
            var sr = new StreamReader(fileName);
            var csv = sr.ReadToEnd();
            sr.Close();

            var rList = new List<string[]>();

            // Lines are split on Environment.NewLine exactly, and empty lines are dropped. The row
            // indices used by GetLoggerCols and GetColorTable therefore count only non-empty
            // lines.
            var lines = Regex.Split(csv, Environment.NewLine).ToList().Where(s => !string.IsNullOrEmpty(s));

            // The separator is chosen once for the whole file. A single semicolon anywhere
            // switches every line to semicolon splitting; otherwise commas are used.
            string separator = ",";
            if (csv.Contains(";"))
                separator = ";";

            foreach (var line in lines)
            {
                // Regex.Split treats the separator as a pattern, and comma and semicolon have no
                // special meaning there. Trim then strips quote characters from both ends of each
                // cell.
                var cells = Regex.Split(line, separator);
                for (int i = 0; i < cells.Length; i++)
                    cells[i] = cells[i].Trim(new char[] { '\"' });

                rList.Add(cells);
            }

            return rList;
        }

        private static List<SCSVLoggerCol> GetLoggerCols(List<string[]> csv)
        {
            var rList = new List<SCSVLoggerCol>();

            // Rows at indices 8 to 74 (67 rows) are logger columns: cell 0 holds the column id,
            // cell 3 the category and cell 4 the colour Id. A file with fewer than 75 non-empty
            // lines throws ArgumentOutOfRangeException.
            for (int i = 8; i < 75; i++)
            {
                var line = csv[i];

                SCSVLoggerCol col = new SCSVLoggerCol();
                // This conversion is not caught, so a non-numeric column id aborts the import
                // before anything is cleared.
                col.LoggerColId = Convert.ToUInt32(line[0]);
                col.Category = line[3];

                try
                {
                    // A failed parse leaves IdAsUInt at 0, and LoadFromCSV then handles the column
                    // like a black entry.
                    col.IdAsUInt = Convert.ToUInt32(line[4]);
                }
                catch (Exception)
                {
                }

                col.IdAsString = line[4];

                rList.Add(col);
            }

            return rList;
        }

        private static List<SCSVColorTableEntry> GetColorTable(List<string[]> csv)
        {
            List<SCSVColorTableEntry> rList = new List<SCSVColorTableEntry>();

            // Rows at indices 17 to 44 give 28 table entries. They share rows with the logger
            // columns but start at cell 6, so the two blocks sit side by side.
            for (int i = 17; i < 45; i++)
            {
                var line = csv[i];

                SCSVColorTableEntry entry = new SCSVColorTableEntry();

                entry.Id = Convert.ToUInt32(line[6]);

                // Each channel spans five cells starting at 7 + n·5: A uses cells 7–11, B uses
                // 12–16, and so on up to Diff at 37–41. Each table row therefore needs at least 42
                // cells.
                int startCell = 7;
                int paddingChannel = 5;

                entry.A = GetEntryChannel(line, startCell);
                entry.B = GetEntryChannel(line, startCell + paddingChannel);

                entry.C = GetEntryChannel(line, startCell + (2 * paddingChannel));
                entry.D = GetEntryChannel(line, startCell + (3 * paddingChannel));

                entry.Y = GetEntryChannel(line, startCell + (4 * paddingChannel));
                entry.Z = GetEntryChannel(line, startCell + (5 * paddingChannel));

                entry.Diff = GetEntryChannel(line, startCell + (6 * paddingChannel));

                rList.Add(entry);
            }

            return rList;
        }

        private static Color HSVAndAlphaToARGB(SCSVColorTableEntryChannel entry)
        {
            return HSVAndAlphaToARGB(entry.Hue, entry.Sat, entry.Val, entry.Alpha);
        }

        /// <summary>
        /// Hue is passed through as read, while Sat and Val are scaled from percent; for example,
        /// Sat 50 and Val 100 become 0.5 and 1.0. The byte casts keep only the low eight bits, so
        /// alpha and the RGB results come through unchanged only within 0–255.
        /// </summary>
        private static Color HSVAndAlphaToARGB(UInt32 h, UInt32 s, UInt32 v, uint alpha)
        {
            double hue = h;
            double sat = s;
            double val = v;

            sat /= 100.0;
            val /= 100.0;

            int red;
            int green;
            int blue;

            ColorSpace.HsvToRgb2(hue, sat, val, out red, out green, out blue);

            Color color = Color.FromArgb((byte)alpha, (byte)red, (byte)green, (byte)blue);

            return color;
        }

        /// <summary>
        /// Every cell must parse as an unsigned integer. An empty or non-numeric cell throws
        /// FormatException, which aborts the import before the scheme is cleared.
        /// </summary>
        private static SCSVColorTableEntryChannel GetEntryChannel(string[] line, int startCell)
        {
            return new SCSVColorTableEntryChannel
            {
                Hue = Convert.ToUInt32(line[startCell]),
                Sat = Convert.ToUInt32(line[startCell + 1]),
                Val = Convert.ToUInt32(line[startCell + 2]),
                Stroke = Convert.ToUInt32(line[startCell + 3]),
                Alpha = Convert.ToUInt32(line[startCell + 4])
            };
        }

        /// <summary>
        /// Each call appends a new colour config, so two calls for the same column and channel give
        /// two entries.
        /// </summary>
        private static void AddColorToColorScheme(IColorSchemeConfig schemeConfig, uint propertyLoggerColId, string channel, uint lineStroke, Color lineColor)
        {
            IColorConfig config = schemeConfig.AddNewColor();
            config.PropertyLoggerColId = propertyLoggerColId;
            config.Channel = channel;
            config.LineStroke = (int)lineStroke;
            config.LineColor = lineColor;
        }
    }
}
