/*
 * Filters the generated analytics outputs down to recognised result kinds and wraps each one with
 * its unit. Without an analytics block the result list stays the empty array from the field
 * initializer, never null. The array is built once at construction and is what the HPI settings
 * search by result id.
 */
using LordeNo.Contracts.Common;
using LordeNo.Definitions;
using JetBrains.Annotations;
using LordeNo.DataSource.Common.Annotations;
using LordeNo.DataSource.Common.Generated;
using GardeVik.Tools.TraceLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LordeNo.DataSource.Common.Models.Setup.UserSubstances
{
    internal class UserAnalytics : ModelBase, IUserAnalytics
    {
        private readonly Analytics m_GeneratedAnalytics;
        private readonly IAnalyticResult[] m_AvailiableResults = new IAnalyticResult[0];
        private static readonly Source s_Log = new Source("DataSource.Common.UserAnalytics");

        public UserAnalytics(
            [CanBeNull] Analytics analytics,
            DataChangedHandler dataChangedHandler)
            : base(dataChangedHandler)
        {
            m_GeneratedAnalytics = analytics;

            if (analytics != null)
            {
                // Outputs whose id is not a defined `EAnalyticResult`, or is `None`, are dropped
                // before any enum cast is used.
                var validGeneratedAnalytics = m_GeneratedAnalytics.Outputs.Where(
                    res => Enum.IsDefined(typeof (EAnalyticResult), (uint)res.AnalyticResult) &&
                        res.AnalyticResult != (uint)EAnalyticResult.None);

                m_AvailiableResults = validGeneratedAnalytics
                    .Select(ar =>
                    {
                        var gpp = Units.GetAnalyticsGPP((EAnalyticResult)ar.AnalyticResult);
                        // A user-valued result gets a user unit only when both its name and unit
                        // text are present. That unit has scale 1.0, offset 0.0 and the stored
                        // precision. Otherwise the GPP default unit applies.
                        var unit = gpp == GPP.UserValue && ar.UserName != null && ar.UserUnit != null ? 
                            GPPUnit.CreateUserUnit(ar.UserName, ar.UserUnit, 1.0, 0.0, (int)ar.UserPrecision) : 
                            Units.GetDefaultGPPUnit(gpp);

                        return new AnalyticResult(dataChangedHandler, unit, (EAnalyticResult)ar.AnalyticResult);
                    }).ToArray();
            }
        }

        public IEnumerable<IAnalyticResult> AvailiableResults { get { return m_AvailiableResults; } }
    }
}
