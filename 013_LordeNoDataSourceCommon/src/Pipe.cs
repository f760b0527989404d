/*
 * Exposes the pipe section of a physical channel. It holds four Coat views, one each for wall,
 * coating and two linings, each tagged with its ECoatType. It also holds outer-diameter, roughness
 * and typical-roughness properties whose lambdas read and write the wrapped generated object
 * directly. The coats are also gathered in a fixed-order list that callers get only as a read-only
 * view.
 */
using System.Collections.Generic;
using System.ComponentModel;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Common.Models;
using static LordeNo.Definitions.Units;

namespace LordeNo.DataSource.Common
{
    internal class Pipe : ModelBase, IPipe
    {
        private readonly PhysicalChannelPipe m_Pipe;
        /// <summary>
        /// Holds the same four Coat objects as the coat properties, in the order Wall, Coating,
        /// Lining1, Lining2. It is filled once in the constructor and never changed afterwards.
        /// </summary>
        private readonly List<ICoat> m_Coats;

        public Pipe(PhysicalChannelPipe physChannelPipe, DataChangedHandler dataChangedHandler)
            : base(dataChangedHandler)
        {
            m_Pipe = physChannelPipe;

            // The sub-sections are passed as found, with no replacement when one is missing.
            PipeWall     = new Coat(physChannelPipe.Wall,      ECoatType.Wall, dataChangedHandler);
            PipeCoating  = new Coat(physChannelPipe.Coating,   ECoatType.Coating,  dataChangedHandler);
            PipeLining1  = new Coat(physChannelPipe.Lining1,   ECoatType.Lining1,  dataChangedHandler);
            PipeLining2  = new Coat(physChannelPipe.Lining2,   ECoatType.Lining2,  dataChangedHandler);

            // This order is what callers see when they iterate Coats, so reordering it changes
            // their results.
            m_Coats = new List<ICoat>() { PipeWall, PipeCoating, PipeLining1, PipeLining2, };

            // Unlike roughness, no default value is passed for the outer diameter.
            PipeOuterDiameter = 
            new QualifiedFluxusProperty<double>(
            nameof (PipeOuterDiameter),
            value => SetValue (ref m_Pipe.OuterDiameter, value),
            () => m_Pipe.OuterDiameter,
            ArmFluxusDefaults.MinMax.PipeOuterDiameter.AsDouble,
            Length.MetersNoPrec);

            PipeRoughness =
            new QualifiedFluxusProperty<double>(
            nameof (PipeRoughness),
            value => SetValue (ref m_Pipe.Roughness, value),
            () => m_Pipe.Roughness,
            ArmFluxusDefaults.MinMax.MaterialRoughness.AsDouble,
            Length.MetersNoPrec,
            ArmFluxusDefaults.Values.User.DoubleZero);

            // Defaults to true, while the roughness value itself defaults to zero.
            PipeIsUseTypicalRoughness =
            new FluxusProperty<bool>(
            nameof (PipeIsUseTypicalRoughness),
            value => SetValue (ref m_Pipe.isUseTypicalRoughness, value),
            () => m_Pipe.isUseTypicalRoughness,
            ArmFluxusDefaults.Values.User.BoolTrue);
        }

        public IList<ICoat> Coats
        {
            // AsReadOnly wraps rather than copies, so each call returns a new wrapper over the
            // same list. Any Add, Remove or indexer set through the returned IList throws
            // NotSupportedException.
            get{ return m_Coats.AsReadOnly(); }
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ICoat PipeWall
        {
            private set;
            get;
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ICoat PipeCoating
        {
            private set;
            get;
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ICoat PipeLining1
        {
            private set;
            get;
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ICoat PipeLining2
        {
            private set;
            get;
        }

        public LordeNo.Contracts.Common.IQualifiedFluxusProperty<double> PipeOuterDiameter
        {
            private set;
            get;
        }
        
        public LordeNo.Contracts.Common.IQualifiedFluxusProperty<double> PipeRoughness
        {
            private set;
            get;
        }
        
        public LordeNo.Contracts.Common.IFluxusProperty<bool> PipeIsUseTypicalRoughness
        {
            private set;
            get;
        }
    }
}
