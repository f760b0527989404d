/*
 * Holds one logged measurement set: a time stamp, a trigger flag, and a state and a value per
 * series, together with the generated MeasuringSetP record whose byte array carries them. One
 * constructor packs given values into a new record. The other unpacks a stored record against the
 * list of series, so the two byte layouts must stay in step.
 */
using System.IO;
using System.Runtime.InteropServices;
using LordeNo.DataSource.Common.Generated;

namespace LordeNo.DataSource.Common
{
    internal class DataPoint : ModelBase, LordeNo.Contracts.DataSource.IDataPoint
    {
        #region Structs

        /// <summary>
        /// The three fields overlay the same storage at offset zero, so writing one and reading
        /// another reinterprets the bytes instead of converting the value.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct DataPointValueUnion
        {
            [FieldOffset(0)]
            public double Double;
            [FieldOffset(0)]
            public int Int32;
            [FieldOffset(0)]
            public bool Boolean;
        }

        #endregion



        #region Public Properties

        public global::LordeNo.DataSource.Common.Generated.MeasuringSetP Point { get; private set; }

        #endregion



        #region Constructor
        public DataPoint(
            System.DateTime dateTime,
            bool isTrigger,
            Contracts.DataSource.ELogValueState[] states,
            double[] values)
        {
            Point = null;
            DateTime = dateTime;
            IsTrigger = isTrigger;
            States = states;
            Values = values;


            Point = new MeasuringSetP();
            Point.isTrg = IsTrigger;
            // The specified flag is set only for a trigger, so a non-trigger point stays
            // unspecified; the reading constructor treats that as false.
            Point.isTrgSpecified = IsTrigger;


            // States must hold at least as many entries as Values, since the loop below indexes
            // both with the same counter.
            int countPoints = Values.Count;
            // Eight bytes go to the date, then ten per series for the index, the state and the
            // double; three values give 3 * 10 + 8 = 38 bytes.
            int length = countPoints * 10 + 8;

            Point.Value = new byte[length];
            // A MemoryStream over a fixed array cannot grow, so the length above has to cover
            // every byte the writer emits.
            using (Stream stream = new MemoryStream(Point.Value))
            {
                using (var writer = new BinaryWriter(stream))
                {
                    double dbl = DateTime.ToOADate();
                    writer.Write(dbl);
                    for (int i = 0; i < countPoints; ++i)
                    {
                        writer.Write((byte)i);
                        writer.Write((byte)States[i]);
                        writer.Write(Values[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Reads a stored record: the 8-byte OLE date, then per series a 1-byte index, a 1-byte
        /// state and an 8-byte double. A record time in whole seconds gets the milliseconds of the
        /// milliseconds series, when the set has one.
        /// </summary>
        public DataPoint(
            global::LordeNo.DataSource.Common.Generated.MeasuringSetP point,
            System.Collections.Generic.IList<Contracts.DataSource.IDataSeries> series,
            Contracts.DataSource.IDataSeries millisecondsSeries)
        {
            Point = point;
            IsTrigger = point.isTrgSpecified && point.isTrg;
            var states = new Contracts.DataSource.ELogValueState[series.Count];
            var values = new double[series.Count];
            using (var reader = new BinaryReader(new MemoryStream(point.Value)))
            {
                var dateTime = System.DateTime.FromOADate(reader.ReadDouble());
                // The loop stops when fewer than ten bytes remain, so a short record leaves the
                // remaining states and values at their defaults.
                for (int i = 0; i < series.Count && reader.BaseStream.Position + 10 <= reader.BaseStream.Length; ++i)
                {
                    reader.ReadByte();
                    states[i] = (Contracts.DataSource.ELogValueState)reader.ReadByte();
                    values[i] = reader.ReadDouble();
                }
                // Only a whole-second time is adjusted: a time of 5.000 seconds with 250 in the
                // milliseconds series becomes 5.250 seconds. The series is looked up by its Id as
                // a position in values.
                if (millisecondsSeries != null && dateTime.Millisecond == 0)
                    dateTime = dateTime.AddMilliseconds(values[millisecondsSeries.Id]);
                DateTime = dateTime;
            }
            States = states;
            Values = values;
        }
        #endregion



        #region Public Methods

        public void SetFastFood(Contracts.DataSource.IChannel channel)
        {
            FastFoodChannel = channel;
        }
        #endregion


        #region IDataPoint Implementation

        public System.DateTime DateTime { get; private set; }
        public bool IsTrigger { get; private set; }
        public Contracts.DataSource.IChannel FastFoodChannel { get; private set; }
        public System.Collections.Generic.IList<Contracts.DataSource.ELogValueState> States { get; private set; }
        public System.Collections.Generic.IList<double> Values { get; private set; }
        #endregion
    }



}
