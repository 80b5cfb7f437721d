using System;
using System.Collections.Generic;
using System.Windows.Controls;
using dalnetix.UI.Shape;

namespace dalnetix.UI.Components.Meter
{
    /// <summary>
    /// How a gauge scales: fixed bounds, bounds that follow the values, a swing around zero, or
    /// fixed bounds drawn in stages.
    /// </summary>
    public enum CalibrationMode
    {
        Static = 0,
        Dynamic = 1,
        Oscillating = 2,
        Gradual = 3
    }

    /// <summary>
    /// Direction a dynamic gauge rescales in: up (larger bounds) or down.
    /// </summary>
    public enum MeterScalingTrend
    {
        Progression = 0,
        Degression = 1
    }

    /// <summary>
    /// Turns a value into the angle of the gauge's meter within its bounds.
    /// </summary>
    public interface IGaugeCalculation
    {
        double StartBoundary { get; set; }
        double LowerBound { get; set; }
        double UpperBound { get; set; }
        double Range { get; set; }
        bool MayScale { get; }
        bool CalibrationChanged { get; }
        bool BoundExceeded { get; }
        bool IsBeyondLowerBound { get; }
        bool IsBeyondUpperBound { get; }
        event EventHandler<MeterEventArgs> ChangeEvent;
        double Calculate(double value);
    }

    /// <summary>
    /// Adapts a calculator's bounds to a value.
    /// </summary>
    public interface IGaugeCalibration
    {
        double ScaleFactor { get; set; }
        void Calibrate(double value);
    }

    /// <summary>
    /// A gauge that shows a value.
    /// </summary>
    public interface IGauge
    {
        void Move(double to);
    }

    /// <summary>
    /// A circle gauge as a gauge frame sets it up.
    /// </summary>
    public interface ICircleGauge : IGauge
    {
        CircleSector Circle { get; }
        IGaugeCalculation Calculator { get; set; }
        bool ScaleStages { get; set; }
        bool UsePointer { get; set; }
        byte BelowPeakThreshold { get; set; }
        string DatumFormat { get; set; }
        string Unit { get; set; }
        string StateIcon1 { get; set; }
        string StateIcon2 { get; set; }
        Canvas[] StateAreaIcons { get; }
        void SetStages(params KeyValuePair<double, string>[] values);
        void UpdateStages(params double[] values);
    }
}
