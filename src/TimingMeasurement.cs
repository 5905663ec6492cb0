using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Agilent.BasebandStudio;
using Hardware=Agilent.BasebandStudio.N5103.Hardware;
using System.ComponentModel;


namespace Agilent.BasebandStudio.N5120
{
    /// <summary>
    /// List of Polarity values for trigger.
    /// </summary>
    public enum Polarity
    {
	    /// <summary>
	    /// Positive is listed first, so it is the zero value and the default for an unset Polarity.
	    /// </summary>
	    Positive,
        Negative
    }

    /// <summary>
    /// Delegate for handling Timing Completed Events.
    /// </summary>
    /// <param name="sender">
    /// The object that raised the event.
    /// </param>
    /// <param name="e">
    /// A TMCompletedEventArg object containing the result of the measurement.
    /// </param>
    public delegate void TMCompletedEventHandler(object sender, TMCompletedEventArgs e);

    /// <summary>
    /// Defines operations that are performed for timing measurement.
    /// </summary>
    [Guid("708EA5FD-C70B-4765-AD4D-00CF28DB03A9"),
    ClassInterface(ClassInterfaceType.None),
    ComSourceInterfaces(typeof(N5120.CCW.ITimingMeasurementsEvents))]
    public class TimingMeasurement: N5120.CCW.ITimingMeasurement
    {
        #region private members
        /// <summary>
        /// All measurement state lives in this controller; this class only translates between the
        /// public N5120 types and the N5103 hardware types.
        /// </summary>
        private N5103.TimingMeasurement.TMController _c;
        #endregion

        #region Constructor

        /// <summary>
        /// Built only by code in this assembly, which supplies the controller that performs the
        /// measurements.
        /// </summary>
        internal TimingMeasurement(N5103.TimingMeasurement.TMController c)
        {
            this._c = c;
            // Subscribing here keeps this wrapper reachable from the controller for as long as the
            // controller holds the handler, so completion events reach TMCompleted without any
            // further setup.
            this._c.OnTMCompleted +=
                new N5103.TimingMeasurement.TMCompletedHandler(OnTMCompleted);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Get the measurement uncertainty
        /// </summary>
        /// <returns>
        /// Double value that represents the time difference between internal and external references
        /// </returns>
        public double  GetMeasurementUncertainty()
        {
            // Passed straight through; no conversion or rounding is applied, unlike the result in
            // TMCompletedEventArgs.
            return _c.GetMeasurementUncertainty();
        }
        #endregion

        #region Trigger properties

        /// <summary>
        /// Gets and set the trigger source for start timing measurement
        /// </summary>
        /// <value> 
        /// Possible values are:
        /// ExtTrigger1, ExtTrigger2, RFPulseDetector,
        /// TXSync, DLBasicFrame, DLHyperFrame, DLNodeBFrame,
        /// RXSync, ULBasicFrame, ULHyperFrame, ULNodeBFrame.
        /// </value> 
        /// <exception cref="System.ComponentModel.InvalidEnumArgumentException">
        /// Specified value is not supported.
        /// </exception> 
        public TriggerSource StartTriggerSource
        {
            get
            {
                // Each comparison reads the controller property again. Any hardware value not
                // matched above, including TriggerSourceULNBF, is reported as ULNodeBFrame.
                if(_c.StartTriggerSource == Hardware.TriggerSource.TriggerSourceCWIT1)
                    return TriggerSource.ExtTrigger1;
                if(_c.StartTriggerSource == Hardware.TriggerSource.TriggerSourceCWIT2)
                    return TriggerSource.ExtTrigger2;
                if(_c.StartTriggerSource == Hardware.TriggerSource.TriggerSourceRFPulseDetector)
                    return TriggerSource.RFPulseDetector;
                if(_c.StartTriggerSource == Hardware.TriggerSource.TriggerSourceTXSYNC)
                    return TriggerSource.TXSync;
                if(_c.StartTriggerSource == Hardware.TriggerSource.TriggerSourceDLBF)
                    return TriggerSource.DLBasicFrame;
                if(_c.StartTriggerSource == Hardware.TriggerSource.TriggerSourceDLHF)
                    return TriggerSource.DLHyperFrame;
                if(_c.StartTriggerSource == Hardware.TriggerSource.TriggerSourceDLNBF)
                    return TriggerSource.DLNodeBFrame;
                if(_c.StartTriggerSource == Hardware.TriggerSource.TriggerSourceRXSYNC)
                    return TriggerSource.RXSync;
                if(_c.StartTriggerSource == Hardware.TriggerSource.TriggerSourceULBF)
                    return TriggerSource.ULBasicFrame;
                if(_c.StartTriggerSource == Hardware.TriggerSource.TriggerSourceULHF)
                    return TriggerSource.ULHyperFrame;
                return TriggerSource.ULNodeBFrame;
            }
            set
            {
                // Each public value maps to exactly one hardware source; anything else, such as an
                // integer cast to TriggerSource by a COM client, throws before the controller is
                // touched.
                if (value == TriggerSource.ExtTrigger1)
                    _c.StartTriggerSource = Hardware.TriggerSource.TriggerSourceCWIT1;
                else if (value == TriggerSource.ExtTrigger2)
                    _c.StartTriggerSource = Hardware.TriggerSource.TriggerSourceCWIT2;
                else if (value == TriggerSource.RFPulseDetector)
                    _c.StartTriggerSource = Hardware.TriggerSource.TriggerSourceRFPulseDetector;
                else if (value == TriggerSource.TXSync)
                    _c.StartTriggerSource = Hardware.TriggerSource.TriggerSourceTXSYNC;
                else if (value == TriggerSource.DLBasicFrame)
                    _c.StartTriggerSource = Hardware.TriggerSource.TriggerSourceDLBF;
                else if (value == TriggerSource.DLHyperFrame)
                    _c.StartTriggerSource = Hardware.TriggerSource.TriggerSourceDLHF;
                else if (value == TriggerSource.DLNodeBFrame)
                    _c.StartTriggerSource = Hardware.TriggerSource.TriggerSourceDLNBF;
                else if (value == TriggerSource.RXSync)
                    _c.StartTriggerSource = Hardware.TriggerSource.TriggerSourceRXSYNC;
                else if (value == TriggerSource.ULBasicFrame)
                    _c.StartTriggerSource = Hardware.TriggerSource.TriggerSourceULBF;
                else if (value == TriggerSource.ULHyperFrame)
                    _c.StartTriggerSource = Hardware.TriggerSource.TriggerSourceULHF;
                else if (value == TriggerSource.ULNodeBFrame)
                    _c.StartTriggerSource = Hardware.TriggerSource.TriggerSourceULNBF;
                else 
                    throw new InvalidEnumArgumentException();
            }            
        }

        /// <summary>
        /// Gets and sets a number for the delay that can be applied to timing measurement start trigger.
        /// </summary>
        /// <value> 
        /// The trigger delay. Valid value must be >= 0.
        /// </value> 
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// Specified value for trigger delay must be >= 0.
        /// </exception> 
        public int StartTriggerDelay
        {
            get
            {
                // The setter stores only values from 0 to int.MaxValue, so any delay written
                // through this class reads back unchanged.
                return (int)_c.StartTriggerDelay;
            }
            set
            {
                // The controller stores the delay as unsigned; without this check, -1 cast to uint
                // would become 4294967295.
                if (value < 0)
                    throw new ArgumentOutOfRangeException("Trigger delay must be >= 0");
                _c.StartTriggerDelay = (uint)value;
            }
        }

        /// <summary>
        /// Gets and sets the trigger polarity for timing measurement start trigger.
        /// </summary>
        /// <value> 
        /// The polarity value can be Negative or Positive
        /// </value> 
        /// <exception cref="System.ComponentModel.InvalidEnumArgumentException">
        /// Specified value for polarity is invalid.
        /// </exception> 
        public Polarity StartTriggerPolarity
        {
            get
            {
                // Only Negative is tested, so any other hardware polarity value reads as Positive.
                if (_c.StartTriggerPolarity == Hardware.PolarityType.PolarityNegative)
                    return Polarity.Negative;
                return Polarity.Positive;
            }
            set
            {
                // Values outside Negative and Positive throw instead of leaving the previous
                // polarity in place.
                if (value == Polarity.Negative)
                    _c.StartTriggerPolarity = Hardware.PolarityType.PolarityNegative;
                else if (value == Polarity.Positive)
                    _c.StartTriggerPolarity = Hardware.PolarityType.PolarityPositive;
                else 
                    throw new InvalidEnumArgumentException();
            }
        }

        /// <summary>
        /// Uses the same mapping as StartTriggerSource; a new source has to be added to both
        /// getters and both setters.
        /// </summary>
        public TriggerSource StopTriggerSource
        {
            get
            {
                // As with the start source, unmatched hardware values fall through to
                // ULNodeBFrame.
                if(_c.StopTriggerSource == Hardware.TriggerSource.TriggerSourceCWIT1)
                    return TriggerSource.ExtTrigger1;
                if(_c.StopTriggerSource == Hardware.TriggerSource.TriggerSourceCWIT2)
                    return TriggerSource.ExtTrigger2;
                if(_c.StopTriggerSource == Hardware.TriggerSource.TriggerSourceRFPulseDetector)
                    return TriggerSource.RFPulseDetector;
                if(_c.StopTriggerSource == Hardware.TriggerSource.TriggerSourceTXSYNC)
                    return TriggerSource.TXSync;
                if(_c.StopTriggerSource == Hardware.TriggerSource.TriggerSourceDLBF)
                    return TriggerSource.DLBasicFrame;
                if(_c.StopTriggerSource == Hardware.TriggerSource.TriggerSourceDLHF)
                    return TriggerSource.DLHyperFrame;
                if(_c.StopTriggerSource == Hardware.TriggerSource.TriggerSourceDLNBF)
                    return TriggerSource.DLNodeBFrame;
                if(_c.StopTriggerSource == Hardware.TriggerSource.TriggerSourceRXSYNC)
                    return TriggerSource.RXSync;
                if(_c.StopTriggerSource == Hardware.TriggerSource.TriggerSourceULBF)
                    return TriggerSource.ULBasicFrame;
                if(_c.StopTriggerSource == Hardware.TriggerSource.TriggerSourceULHF)
                    return TriggerSource.ULHyperFrame;
                return TriggerSource.ULNodeBFrame;
            }
            set
            {
                // Unknown values throw before the controller is changed.
                if (value == TriggerSource.ExtTrigger1)
                    _c.StopTriggerSource = Hardware.TriggerSource.TriggerSourceCWIT1;
                else if (value == TriggerSource.ExtTrigger2)
                    _c.StopTriggerSource = Hardware.TriggerSource.TriggerSourceCWIT2;
                else if (value == TriggerSource.RFPulseDetector)
                    _c.StopTriggerSource = Hardware.TriggerSource.TriggerSourceRFPulseDetector;
                else if (value == TriggerSource.TXSync)
                    _c.StopTriggerSource = Hardware.TriggerSource.TriggerSourceTXSYNC;
                else if (value == TriggerSource.DLBasicFrame)
                    _c.StopTriggerSource = Hardware.TriggerSource.TriggerSourceDLBF;
                else if (value == TriggerSource.DLHyperFrame)
                    _c.StopTriggerSource = Hardware.TriggerSource.TriggerSourceDLHF;
                else if (value == TriggerSource.DLNodeBFrame)
                    _c.StopTriggerSource = Hardware.TriggerSource.TriggerSourceDLNBF;
                else if (value == TriggerSource.RXSync)
                    _c.StopTriggerSource = Hardware.TriggerSource.TriggerSourceRXSYNC;
                else if (value == TriggerSource.ULBasicFrame)
                    _c.StopTriggerSource = Hardware.TriggerSource.TriggerSourceULBF;
                else if (value == TriggerSource.ULHyperFrame)
                    _c.StopTriggerSource = Hardware.TriggerSource.TriggerSourceULHF;
                else if (value == TriggerSource.ULNodeBFrame)
                    _c.StopTriggerSource = Hardware.TriggerSource.TriggerSourceULNBF;
                else 
                    throw new InvalidEnumArgumentException();
            }            
        }
        
        /// <summary>
        /// Gets and set the trigger delay for stop of the timing measurement.
        /// </summary>
        /// <value> 
        /// The trigger delay. Valid value must be >= 0.
        /// </value> 
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// Specified value for trigger delay must be >= 0.
        /// </exception>
        public int StopTriggerDelay
        {
            get
            {
                // Round-trips for any delay set through this class, since the setter allows only 0
                // to int.MaxValue.
                return (int)_c.StopTriggerDelay;
            }
            set
            {
                // Rejected for the same reason as the start delay: the controller holds an
                // unsigned value.
                if (value < 0)
                    throw new ArgumentOutOfRangeException("Trigger delay must be >= 0");
                _c.StopTriggerDelay = (uint)value; 
            }
        }

        /// <summary>
        /// Gets and sets the trigger polarity for stop timing measurement trigger.
        /// </summary>
        /// <value> 
        /// The polarity value can be Negative or Positive
        /// </value> 
        /// <exception cref="System.ComponentModel.InvalidEnumArgumentException">
        /// Specified value for polarity is invalid.
        /// </exception> 
        public Polarity StopTriggerPolarity
        {
            get
            {
                // Anything other than PolarityNegative reads as Positive.
                if (_c.StopTriggerPolarity == Hardware.PolarityType.PolarityNegative)
                    return Polarity.Negative;
                return Polarity.Positive;
            }
            set
            {
                if (value == Polarity.Negative)
                    _c.StopTriggerPolarity = Hardware.PolarityType.PolarityNegative;
                else if (value == Polarity.Positive)
                    _c.StopTriggerPolarity = Hardware.PolarityType.PolarityPositive;
                else
                    throw new InvalidEnumArgumentException();
            }
        }



        #endregion

        #region Public events

        /// <summary>
        /// This event is raised when the measurement is completed.
        /// </summary>
        public event TMCompletedEventHandler TMCompleted;


        #endregion

        #region Event handler methods

        ///<summary>
        /// Event handler method that relays the event raised by the N5120 instrument API and raises
        /// the Software class event.
        ///</summary>
        /// <param name="sender">
        /// Object that triggered the event
        /// </param>
        /// <param name="e">
        /// TMCompletedEventArgs object containing the result of the time measurement.
        /// </param>
        private void OnTMCompleted(object sender, N5103.TimingMeasurement.TMCompletedEventArgs e)
        {
            // With no subscribers, no public event args are created and the event is dropped.
            if(TMCompleted != null)
            {
                // The N5103 result is rewrapped so that COM clients receive the N5120
                // TMCompletedEventArgs type.
                TMCompletedEventArgs args = new TMCompletedEventArgs(e.GetResult());
                TMCompleted(this, args);
            }
        }

        #endregion

    }
    
    /// <summary>
    /// This class has the result of a completed timing measurement.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None),
    Guid("20229A90-4BDC-4d7d-9094-71F727FD44FC")]
    public class TMCompletedEventArgs : System.EventArgs, Agilent.BasebandStudio.N5120.CCW.ITMCompletedEventArgs
    {
        #region private members

        private double _timeResult;
        /// <summary>
        /// 1e-9, converting a whole number of nanoseconds back to seconds.
        /// </summary>
        private double _secUnitMultiplier = Math.Pow(10,-9);
        /// <summary>
        /// 1e9, converting seconds to nanoseconds before rounding.
        /// </summary>
        private double _nsecUnitMultiplier = Math.Pow(10,9);

        #endregion

        /// <summary>
        /// The time is stored unrounded; rounding happens on each GetResult call.
        /// </summary>
        internal TMCompletedEventArgs(double timeResult)
        {
            this._timeResult = timeResult;
        }

        public double GetResult()
        {
            // Rounds to the nearest nanosecond and returns seconds, e.g. 1.2345678e-6 s gives
            // 1234.5678 ns, then 1235, then 1.235e-6 s. Math.Round rounds halves to even, so 2.5
            // ns gives 2 ns. The final multiply can leave small binary floating-point error.
            return Math.Round(_timeResult * _nsecUnitMultiplier) * _secUnitMultiplier;
        }
    }
}
