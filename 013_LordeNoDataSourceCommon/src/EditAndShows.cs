/*
 * Exposes the display-language, toggle-interval and edit/show switches of one raw
 * GlobalSetupsEditAndShows record as Fluxus properties. Each property is built from a name, a
 * setter lambda, a getter lambda and a default. The lambdas read and write fields of the shared
 * m_Setups record on every call, so the properties keep no copy of the values. Enum-valued
 * settings pass through paired static mappers. The enum-to-number overload is used when writing.
 * The number-to-enum overload, which replaces undefined numbers with a fixed fallback, is used
 * when reading.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Common.Models;
using LordeNo.DataSource.ArmFluxus;

using System;

namespace LordeNo.DataSource.Common
{
    internal class EditAndShows : ModelBase, IEditAndShows
    {
        /// <summary>
        /// Raw record supplied by the caller; every property below reads and writes its fields, so
        /// changes land directly in that record.
        /// </summary>
        private readonly GlobalSetupsEditAndShows m_Setups;


        /// <summary>
        /// isV25Imported is used only to build BTUDisplayToggleInterval; every other property is
        /// created unconditionally. dataChangedHandler is handed to ModelBase, and every setter
        /// lambda writes through ModelBase.SetValue.
        /// </summary>
        public EditAndShows( GlobalSetupsEditAndShows setups, bool isV25Imported, DataChangedHandler dataChangedHandler )
            : base( dataChangedHandler )
        {
            m_Setups = setups;

            #region fields

            // The setter calls the EDisplayLanguage overload of MapLanguage to get a uint for the
            // raw field. The getter casts the stored value to int, which selects the other
            // overload. For example, a stored 2 comes back as whichever member has value 2, and a
            // number no member has comes back as English. Seven languages are offered as supported
            // values.
            this.LanguageID = new FluxusPropertySupportedValues<EDisplayLanguage>( "LanguageId",
                v => this.SetValue( ref m_Setups.LanguageID, MapLanguage( v ) ),
                () => MapLanguage( (int)m_Setups.LanguageID ),
                new EDisplayLanguage[]
                {
                    EDisplayLanguage.English,
                    EDisplayLanguage.German,
                    EDisplayLanguage.French,
                    EDisplayLanguage.Italian,
                    EDisplayLanguage.Swedish,
                    EDisplayLanguage.Spanish,
                    EDisplayLanguage.Polish
                },
                null );


            // Writes the enum narrowed to byte and reads the raw value back through the int
            // overload, so an undefined stored number is shown as Auto; Auto is also the default.
            this.DisplayChannelToggleInterval = new FluxusProperty<EDisplayToggleInterval>( "DisplayChannelToggelInterval",
            v =>
            {
                this.SetValue( ref m_Setups.DisplayChannelToggelInterval, MapToggleInterval(v) );
            } ,
            () => MapToggleInterval( (int)m_Setups.DisplayChannelToggelInterval ),
            new CustomDefaultContainer<EDisplayToggleInterval>( EDisplayToggleInterval.Auto ) );

            // Uses the same mapping as the channel interval, but against the BTU field, and is
            // wrapped in Optional with isV25Imported passed as its flag.
            this.BTUDisplayToggleInterval = new Optional<IFluxusProperty<EDisplayToggleInterval>>( new FluxusProperty<EDisplayToggleInterval>( "BTUDisplayToggleInterval",
                v => this.SetValue( ref m_Setups.BTUDisplayToggelInterval, MapToggleInterval( v ) ),
                () => MapToggleInterval( (int)m_Setups.BTUDisplayToggelInterval ),
                new CustomDefaultContainer<EDisplayToggleInterval>( EDisplayToggleInterval.Auto ) ),
            isV25Imported );
            #endregion

            #region properties

            // Each of the ten switches below follows one pattern: the setter hands its value to
            // SetValue with a ref to one bool field of m_Setups, the getter returns that field,
            // and the default is BoolFalse. The string name passed first differs from the field
            // name, so renaming one does not rename the other.
            this.IsKeepDisplayValueMeasureEnabled =
                new FluxusProperty<bool>( "IsKeepDisplayValueMeasureEnabled",
                    v => this.SetValue( ref m_Setups.isKeepDisplayValueMeasureEnab, v ),
                    () => m_Setups.isKeepDisplayValueMeasureEnab,
                    ArmFluxusDefaults.Values.User.BoolFalse );

            this.IsCircumferenceEnabled =
                new FluxusProperty<bool>( "IsCircumferenceEnabled",
                    v => this.SetValue( ref m_Setups.isEditCircumferenceEnab, v ),
                    () => m_Setups.isEditCircumferenceEnab,
                    ArmFluxusDefaults.Values.User.BoolFalse );

            this.IsPipeCoatingEnabled =
                new FluxusProperty<bool>( "IsPipeCoatingEnabled",
                    v => this.SetValue( ref m_Setups.isEditCoating, v ),
                    () => m_Setups.isEditCoating,
                    ArmFluxusDefaults.Values.User.BoolFalse );

            this.IsPipeLining2Enabled =
                new FluxusProperty<bool>( "IsPipeLining2Enabled",
                    v => this.SetValue( ref m_Setups.isEditLining2, v ),
                    () => m_Setups.isEditLining2,
                    ArmFluxusDefaults.Values.User.BoolFalse );

            this.IsCompareSoundspeedEnabled =
                new FluxusProperty<bool>( "IsCompareSoundspeedEnabled",
                    v => this.SetValue( ref m_Setups.isCompareSoundspeedEnab, v ),
                    () => m_Setups.isCompareSoundspeedEnab,
                    ArmFluxusDefaults.Values.User.BoolFalse );

            this.IsNaturalGasUserEnabled =
                new FluxusProperty<bool>( "IsNaturalGasUserEnabled",
                    v => this.SetValue( ref m_Setups.isNaturalGasUserEnab, v ),
                    () => m_Setups.isNaturalGasUserEnab,
                    ArmFluxusDefaults.Values.User.BoolFalse );

            this.IsPt100Pt1000CorrectionEnabled =
                new FluxusProperty<bool>( "IsPt100Pt1000CorrectionEnabled",
                    v => this.SetValue( ref m_Setups.isPt100Pt1000CorrectionEnabled, v ),
                    () => m_Setups.isPt100Pt1000CorrectionEnabled,
                    ArmFluxusDefaults.Values.User.BoolFalse );

            this.IsProcErrorDelayEnabled =
                new FluxusProperty<bool>( "IsProcErrorDelayEnabled",
                    v => this.SetValue( ref m_Setups.isEditProcErrorDelayEnab, v ),
                    () => m_Setups.isEditProcErrorDelayEnab,
                    ArmFluxusDefaults.Values.User.BoolFalse );

            this.IsRememberTransducerDistanceEnabled =
                new FluxusProperty<bool>( "IsRememberTransducerDistanceEnabled",
                    v => this.SetValue( ref m_Setups.isRemeberTransducerDistanceEnab, v ),
                    () => m_Setups.isRemeberTransducerDistanceEnab,
                    ArmFluxusDefaults.Values.User.BoolFalse );

            this.IsFullTextEditEnabled =
                new FluxusProperty<bool>( "IsFullTextEditEnabled",
                    v => this.SetValue( ref m_Setups.isFullTextEditEnab, v ),
                    () => m_Setups.isFullTextEditEnab,
                    ArmFluxusDefaults.Values.User.BoolFalse );

            #endregion fields
        }



        #region interface IEditAndShows

        /// <summary>
        /// Setters are private; every property of this region is assigned once, in the constructor.
        /// </summary>
        public IFluxusPropertyWithSupportedValues<EDisplayLanguage> LanguageID { get; private set; }

        public IFluxusProperty<EDisplayToggleInterval> DisplayChannelToggleInterval { get; private set; }

        public Optional<IFluxusProperty<EDisplayToggleInterval>> BTUDisplayToggleInterval { get; private set; }

        
        public IFluxusProperty<bool> IsKeepDisplayValueMeasureEnabled { get; private set; }
        
        public IFluxusProperty<bool> IsCircumferenceEnabled { get; private set; }
        
        public IFluxusProperty<bool> IsPipeCoatingEnabled { get; private set; }
        
        public IFluxusProperty<bool> IsPipeLining2Enabled { get; private set; }
        
        public IFluxusProperty<bool> IsCompareSoundspeedEnabled { get; private set; }
        
        public IFluxusProperty<bool> IsNaturalGasUserEnabled { get; private set; }

        public IFluxusProperty<bool> IsPt100Pt1000CorrectionEnabled { get; private set; }

        public IFluxusProperty<bool> IsProcErrorDelayEnabled { get; private set; }

        public IFluxusProperty<bool> IsRememberTransducerDistanceEnabled { get; private set; }
        
        public IFluxusProperty<bool> IsFullTextEditEnabled { get; private set; }

        #endregion

        /// <summary>
        /// Read-side mapper that converts the raw number to EDisplayLanguage, falling back to
        /// English when Enum.IsDefined finds no member with that value, so a corrupt stored code
        /// still yields a valid language.
        /// </summary>
        private static EDisplayLanguage MapLanguage( int language )
        {
            if( !Enum.IsDefined( typeof( EDisplayLanguage ), language ) )
            {
                return EDisplayLanguage.English;
            }

            return (EDisplayLanguage)language;
        }


        /// <summary>
        /// Write-side mapper that returns the plain numeric value of the enum for the raw
        /// LanguageID field, with no validation.
        /// </summary>
        private static uint MapLanguage( EDisplayLanguage value )
        {
            return (uint)value;
        }

        /// <summary>
        /// Undefined raw values fall back to Auto, so an unknown interval never reaches the UI.
        /// </summary>
        private static EDisplayToggleInterval MapToggleInterval( int value )
        {
            if( !Enum.IsDefined( typeof( EDisplayToggleInterval ), value ) )
            {
                return EDisplayToggleInterval.Auto;
            }

            return (EDisplayToggleInterval)value;
        }

        /// <summary>
        /// Write-side counterpart of the int overload; it casts the enum to byte for the raw
        /// interval fields without checking range.
        /// </summary>
        private static byte MapToggleInterval( EDisplayToggleInterval value )
        {
            return (byte)value;
        }

    }
}
