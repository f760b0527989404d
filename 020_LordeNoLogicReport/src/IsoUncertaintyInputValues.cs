/*
 * Gathers the pipe, fluid and transducer inputs of one ultrasonic measurement point for an ISO
 * uncertainty calculation, converting them to meters, m/s, °C and Hz, and reports what the
 * calculation cannot handle. The constructor builds a sequence of per-transducer fallback values
 * from the point's transducers. GetErrors and GetWarnings check that sequence and the pipe setup.
 * The transducer-based properties read the first entry of that sequence.
 */
using LordeNo.Contracts.Logic;
using System;
using System.Collections.Generic;
using LordeNo.Localization.UI;
using System.Linq;

namespace LordeNo.Logic.Report
{
  /// <remarks>
  /// using an ILogicUltraSonicMeasurementPoint for extensibility in the future
  /// for dual channel or rotatable transducer systems.
  /// </remarks>
  internal class IsoUncertaintyInputValues
  {
    private readonly ILogicUltraSonicMeasurementPoint m_Point;
    /// <summary>
    /// Holds one entry per transducer, in transducer order, or null where a transducer yields no
    /// fallback values.
    /// </summary>
    private readonly IEnumerable<LordeNo.Contracts.Common.IExtendedTransducerFallbackValues> m_TransducerFallbackValues;

    public IsoUncertaintyInputValues(ILogicUltraSonicMeasurementPoint point)
    {
      m_Point = point;

      // Select is lazy, so GetFallbackValues runs again each time this sequence is enumerated, for
      // example on every First() call below.
      m_TransducerFallbackValues =
        point.PipeAndTransducers.Transducers.Select(t =>
          {
            LordeNo.Contracts.Common.IExtendedTransducerFallbackValues fbv;
           bool found = t.GetFallbackValues(out fbv);
           // The null marks a transducer without fallback values; GetErrors looks for it.
           return found ? fbv : null;
          });
    }

    /// <summary>
    /// Only the wall and the first lining feed the calculation, so enabling the coating or the
    /// second lining triggers a warning.
    /// </summary>
    public IEnumerable<string> GetWarnings()
    {
      if (m_Point.PipeAndTransducers.Pipe.PipeCoating.IsEnabled.Value ||
        m_Point.PipeAndTransducers.Pipe.PipeLining2.IsEnabled.Value)
      {
        yield return "Calculation only includes the wall and lining1 coat, although other coats are enabled.";
      }
      foreach (ILogicTransducer logicTransducer in m_Point.PipeAndTransducers.Transducers)
      {
        // Compares every transducer with every other one by sound path number and serial prefix.
        if (!m_Point.PipeAndTransducers.Transducers.All(t => HaveEqualProperties(t, logicTransducer)))
        {
          yield return "Transducers have different Properties. The properties of the first transducer are considered.";
          // Stops after the first mismatch, so this warning is produced at most once.
          break;
        }
      }
    }

    public IEnumerable<string> GetErrors()
    {
      // A point without transducers has no transducer properties, so it reports the same
      // error as a transducer without fallback values.
      ILogicTransducer logicTransducer = m_Point.PipeAndTransducers.Transducers.FirstOrDefault();
      // Because of the else-if, at most one error is returned, and an OtherTransducer type takes
      // precedence over missing fallback values.
      if (logicTransducer != null && logicTransducer.TransducerType.Value == LordeNo.Contracts.DataSource.ETransducerSensorToUse.OtherTransducer)
      {
        yield return "Other transducers are not supported for uncertainty calculation.";
      }
      else if(logicTransducer == null || m_TransducerFallbackValues.Any(fbv => fbv == null))
      {
        yield return "Transducer properties cannot be obtained for uncertainty calculation.";
      }
    }

    /// <summary>
    /// Two transducers count as equal when their sound path numbers match and the first seven
    /// characters of their serial numbers match. Serial numbers shorter than seven characters are
    /// compared whole.
    /// </summary>
    private static bool HaveEqualProperties(ILogicTransducer transducer1, ILogicTransducer transducer2)
    {
      string serialTruncated1 = new string(transducer1.SerialNumber.Value.Take(7).ToArray());
      string serialTruncated2 = new string(transducer2.SerialNumber.Value.Take(7).ToArray());

      return transducer1.SoundPathNumber.Value == transducer2.SoundPathNumber.Value &&
        serialTruncated1 == serialTruncated2;
    }

    public string MeasurementPointSummary
    {
      get
      {
        // For example, Name "MP1", id "A7" and an empty point name give the localized label
        // followed by "MP1 (A7)". If both id and name are empty, the parentheses are left out.
        string summary = $"{LordeNo.Localization.UI.UI.SetupViewTreeViewMeasurementPoint} {m_Point.Name}";
        string[] s =
          {
            m_Point.MeasurementAndFluid.Measure.MeasuringPointId.Value,
            m_Point.MeasurementAndFluid.Measure.MeasuringPointName.Value
          };
        string subsummary = string.Join(" - ", s.Where(s1 => !string.IsNullOrEmpty(s1)));
        if (!string.IsNullOrEmpty(subsummary))
          summary += $" ({subsummary})";

        return summary;
      }
    }

    public double OuterDiameterInMeters
    {
      get { return m_Point.PipeAndTransducers.Pipe.OuterDiameter.ValueInDefaultUnit; }
    }

    public double WallThicknessInMeters
    {
      get { return m_Point.PipeAndTransducers.Pipe.PipeWall.Thickness.ValueInDefaultUnit; }
    }

    public double WallSoundspeedInMetersPerSecond
    {
      get { return m_Point.PipeAndTransducers.Pipe.PipeWall.Material.SelectedMaterialSoundspeed.Value; }
    }

    public bool LiningEnabled
    {
      get { return m_Point.PipeAndTransducers.Pipe.PipeLining1.IsEnabled.Value; }
    }

    public double LiningThicknessInMeters
    {
      get { return m_Point.PipeAndTransducers.Pipe.PipeLining1.Thickness.ValueInDefaultUnit; }
    }

    public double LiningSoundspeedInMetersPerSecond
    {
      get { return m_Point.PipeAndTransducers.Pipe.PipeLining1.Material.SelectedMaterialSoundspeed.Value; }
    }

    public double FluidSoundspeedInMetersPerSecond
    {
      // Takes the fluid's minimum sound speed as the fluid sound speed.
      get { return m_Point.MeasurementAndFluid.SelectedFluid.SoundspeedMin.Value; }
    }

    public double KinematicViscosityInSquareMmPerSeconds
    {
      get { return m_Point.MeasurementAndFluid.SelectedFluid.KinematicViscosity.Value; }
    }

    public double OpTemperatureInCelsius
    {
      get { return m_Point.MeasurementAndFluid.WorkingPoint.Temperature.ValueInDefaultUnit; }
    }

    public bool IsLambwave
    {
      // Reads the first transducer's fallback values; the other transducers are not consulted.
      get { return m_TransducerFallbackValues.First().IsLambwave;}
    }

    public bool IsWaveInjector
    {
      get
      {
        var waveInjectorType = m_Point.MeasurementAndFluid.WaveInjectorType;
        // A wave injector counts only when the setting is relevant and is not the no-injector
        // value.
        return !waveInjectorType.IsIrrelevant && 
          (waveInjectorType.Value != LordeNo.Contracts.Logic.EExtendedWaveInjectorType.WaveInjectorNoWI);
      }
    }

    public bool IsLambwaveCalibrated
    {
      get
      {
        return m_Point.FurtherSettings.FieldCalibration.VelocityCalibrations.LwtPipeCalibrationUsage.IsActive();
      }
    }

    //'PathGeometryFactor = as = SoundSpeedWedge/sin(Theta_w)
    public double PathGeometryFactorInMetersPerSecond
    {
      get
      {
        // For example, a wedge speed of 2700 m/s and a piezo angle of 30° give 2700 / 0.5 = 5400
        // m/s.
        return (SoundspeedWedgeInMetersPerSecond / 
          Math.Sin(DegToRad(m_TransducerFallbackValues.First().PiezoAngle_deg)));
      }
    }

    static private double DegToRad(double degree)
    {
      // Converts degrees to radians for Math.Sin; for example, 90 becomes π/2.
      return (degree/180*Math.PI);
    }

    public double SoundspeedWedgeInMetersPerSecond
    {
      get
      {
        return m_TransducerFallbackValues.First().SoundSpeedMin;
      }
    }

    public double PathLengthWedgeInMeters
    {
      get
      {
        return m_TransducerFallbackValues.First().SoundPathLength;
      }
    }

    public double TransducerFrequencyInHz
    {
      get
      {
        return m_TransducerFallbackValues.First().FrequencyHz;
      }
    }

    public double NumberOfChannels
    {
      get
      {
        // Counts the transducers, one per channel, and returns the count as a double.
        return (from _ in m_Point.PipeAndTransducers.Transducers select 0u).Count();
      }
    }

    public double NumberOfSoundpaths
    {
      get 
      {
        ILogicTransducer transducer = m_Point.PipeAndTransducers.Transducers.FirstOrDefault();
        // With no transducer, two sound paths are assumed.
        return transducer == null ? 2u : transducer.SoundPathNumber.Value;
      }
    }
  }
}
