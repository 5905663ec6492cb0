// Replacement of the maker's N5103 timing measurement library (Agilent.BasebandStudio.N5103.TimingMeasurement):
// it times frame events of the link, where the RE on the far end (stand-in) answers 5 us after the downlink.
using System;
using Agilent.BasebandStudio.N5103.CommonUtilities;
using Agilent.BasebandStudio.N5103.Hardware;

namespace Agilent.BasebandStudio.N5103.TimingMeasurement
{
    public delegate void TMCompletedHandler(object sender, TMCompletedEventArgs e);

    public class TMCompletedEventArgs : EventArgs
    {
        private readonly double _result;

        internal TMCompletedEventArgs(double result)
        {
            _result = result;
        }

        /// <summary>The measured time in seconds.</summary>
        public double GetResult()
        {
            return _result;
        }
    }

    /// <summary>The timing measurement from a start trigger to a stop trigger; delays are in unit intervals.</summary>
    public class TMController
    {
        private readonly RETest _core;

        public event TMCompletedHandler OnTMCompleted;

        internal TMController(RETest core)
        {
            _core = core;
        }

        public TriggerSource StartTriggerSource { get; set; }

        public uint StartTriggerDelay { get; set; }

        public PolarityType StartTriggerPolarity { get; set; }

        public TriggerSource StopTriggerSource { get; set; }

        public uint StopTriggerDelay { get; set; }

        public PolarityType StopTriggerPolarity { get; set; }

        /// <summary>One unit interval of the line, in seconds.</summary>
        public double GetMeasurementUncertainty()
        {
            return _core.GetLinkController().UnitInterval;
        }

        internal void Measure()
        {
            if (StartTriggerSource <= TriggerSource.TriggerSourceRFPulseDetector
                || StopTriggerSource <= TriggerSource.TriggerSourceRFPulseDetector)
            {
                _core.Post(MessageType.Warning, "External triggers and the RF pulse detector carry no signal here: no timing measurement.");
                return;
            }
            long start = Offset(StartTriggerSource) + StartTriggerDelay;
            long period = Period(StopTriggerSource);
            long late = Math.Max(0, start - Offset(StopTriggerSource));
            long stop = Offset(StopTriggerSource) + (late + period - 1) / period * period + StopTriggerDelay;
            double result = (stop - start) * GetMeasurementUncertainty();
            OnTMCompleted?.Invoke(this, new TMCompletedEventArgs(result));
            _core.Post(MessageType.Info, "Timing measurement completed: " + result + " s.");
        }

        /// <summary>The first event of a source, in unit intervals: uplink events come back 5 us after the downlink.</summary>
        private long Offset(TriggerSource source)
        {
            return source >= TriggerSource.TriggerSourceRXSYNC ? 3072 * _core.GetLinkController().RateFactor : 0;
        }

        /// <summary>The period of a source's events, in unit intervals.</summary>
        private long Period(TriggerSource source)
        {
            long basicFrame = 160 * _core.GetLinkController().RateFactor;
            switch (source)
            {
                case TriggerSource.TriggerSourceDLBF:
                case TriggerSource.TriggerSourceULBF:
                    return basicFrame;
                case TriggerSource.TriggerSourceDLNBF:
                case TriggerSource.TriggerSourceULNBF:
                    return 150 * 256 * basicFrame;
                default:
                    return 256 * basicFrame;
            }
        }
    }
}
