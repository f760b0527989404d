/*
 * Holds fixed tables of four-character alarm source codes, grouped by their leading letter, and
 * hands them out through static getters. Each getter returns the same shared instance its private
 * field was initialized with, so no list is rebuilt per call. The string lists are arrays typed as
 * IList<string>: Add or Remove throws NotSupportedException, but an indexer write changes that
 * entry for every caller. HpiRids pairs with Hpi position by position, giving enum values for the
 * same codes.
 */
using System.Collections.Generic;
using LordeNo.Contracts.DataSource;

namespace LordeNo.Definitions
{
    public static class AlarmSources
    {
        /// <summary>
        /// Flat list in group order: C, F, Q, P, S, H, M, then Y codes. It is its own literal and
        /// is not assembled from the group lists below, so an edit to a group list does not show up
        /// here.
        /// </summary>
        public static IList<string> AllSources
        {
            get { return s_AllSources; }
        }

        public static IList<string> Soundspeed
        {
            get { return s_SoundSpeed; }
        }

        public static IList<string> FlowMoment
        {
            get { return s_FlowMoment; }
        }

        public static IList<string> Totalizing
        {
            get { return s_Totalizing; }
        }

        public static IList<string> Properties
        {
            get { return s_Properties; }
        }

        public static IList<string> SignalDiagnostics
        {
            get { return s_SignalDiagnostics; }
        }

        public static IList<string> Hpi
        {
            get { return s_Hpi; }
        }

        /// <summary>
        /// Returns the array itself, not a copy, so any element write is seen by every later
        /// caller.
        /// </summary>
        public static EChannelAlarmSourceRid[] HpiRids
        {
            get { return s_HpiRids; }
        }

        public static IList<string> HpiInterface
        {
            get { return s_HpiInterface; }
        }

        public static IList<string> MiscInfo
        {
            get { return s_MiscInfo; }
        }

        public static IList<string> ExtendedDiagnostics
        {
            get { return s_ExtendedDiagnostics; }
        }

        /// <summary>
        /// Codes shorter than four letters are padded with an underscore, e.g. "QVP_" and "SSC_",
        /// so every entry here is exactly four characters.
        /// </summary>
        private static readonly IList<string> s_AllSources = new[]
        {
            "CFLU", "CDIF", "FSTR", "FVOL", "FNVO", "FMAS", "FHEA", "FKNZ",
            "QVP_", "QVN_", "QVD_", "QNP_", "QNN_", "QND_", "QMP_", "QMN_", "QMD_", "QHP_", "QHN_", "QHD_",
            "PTF_", "PTX_", "PTS_", "PTR_", "PTD_", "PPF_", "PPX_", "PPS_", "PPR_", "PPD_", "PROH", "PVK_", "PVD_", "PDMP", "PGCF",
            "SGAI", "SAMP", "SQUA", "SSC_", "SSN_",
            "SVA_", "SVT_", "SDDR", "SPIG", "SDEB", "SDEG", "SDEF", "SDEM", "SDCC",
            "HCBC", "HDBS", "HSGS", "HAPS", "HSG_", "HAPI", "HVCF", "HSBD", "HSAP", "HDES", "HIFS", "HIFR", "HIFE",
            "MCI1", "MCI2", "MCI3", "MCI4",
            "YVCH", "YCFL", "YFST", "YGAI", "YAMP", "YQUA", "YSNR", "YSCN", "YVA_", "YVT_"
        };

        private static readonly IList<string> s_SoundSpeed = new[] 
        { 
            "CFLU", "CDIF" 
        };

        private static readonly IList<string> s_FlowMoment = new[]
        {
            "FSTR", "FVOL", "FNVO", "FMAS", "FHEA", "FKNZ" 
        };

        private static readonly IList<string> s_Totalizing = new[]
        {
            "QVP_", "QVN_", "QVD_", "QNP_", "QNN_", "QND_", "QMP_", "QMN_", "QMD_", "QHP_", "QHN_", "QHD_"
        };

        private static readonly IList<string> s_Properties = new[]
        {
            "PTF_", "PTX_", "PTS_", "PTR_", "PTD_", "PPF_", "PPX_", "PPS_", "PPR_", "PPD_", "PROH", "PVK_", "PVD_", "PDMP", "PGCF" 
        };

        private static readonly IList<string> s_SignalDiagnostics = new[]
        {
            "SGAI", "SAMP", "SQUA", "SSC_", "SSN_", "SVA_", "SVT_", "SDDR", "SPIG", "SDCC", "STTA", "STTV"
        };

        private static readonly IList<string> s_Hpi = new[]
        {
            "HCBC", "HDBS", "HSGS", "HAPS", "HSG_", "HAPI", "HVCF", "HSBD", "HSAP", "HDES", "HIFS", "HIFR", "HIFE"
        };

        /// <summary>
        /// Index i here names the same code as s_Hpi[i], e.g. index 4 is HSG_ in both. Inserting
        /// into one of the two lists without the other breaks that pairing.
        /// </summary>
        private static readonly EChannelAlarmSourceRid[] s_HpiRids = new[]
        {
            EChannelAlarmSourceRid.HCBC, 
            EChannelAlarmSourceRid.HDBS, 
            EChannelAlarmSourceRid.HSGS,
            EChannelAlarmSourceRid.HAPS, 
            EChannelAlarmSourceRid.HSG_, 
            EChannelAlarmSourceRid.HAPI,
            EChannelAlarmSourceRid.HVCF, 
            EChannelAlarmSourceRid.HSBD, 
            EChannelAlarmSourceRid.HSAP, 
            EChannelAlarmSourceRid.HDES,
            EChannelAlarmSourceRid.HIFS, 
            EChannelAlarmSourceRid.HIFR, 
            EChannelAlarmSourceRid.HIFE 
        };

        /// <summary>
        /// A separate six-entry literal, not derived from s_Hpi.
        /// </summary>
        private static readonly IList<string> s_HpiInterface = new[]
        {
            "HCBC", "HSG_", "HAPI", "HDBC", "HSCF", "HSAP"
        };

        private static readonly IList<string> s_MiscInfo = new[]
        {
            "MCI1", "MCI2", "MCI3", "MCI4"
        };

        private static readonly IList<string> s_ExtendedDiagnostics = new[]
        {
            "YVCH", "YCFL", "YFST", "YGAI", "YAMP", "YQUA", "YSNR", "YSCN", "YVA_", "YVT_"
        };
    }
}
