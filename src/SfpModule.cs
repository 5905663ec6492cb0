/*
 * Exposes one SFP transceiver to COM through its controller. Each optional signal (LOS, TX_FAULT,
 * TX_DISABLE, RATE_SELECT) is checked against the controller's support flag first and throws when
 * the module lacks it. Controller values are translated to the public enums, and the serdes is
 * wrapped once at construction according to its controller type.
 */
using System;
using System.Runtime.InteropServices;
using Agilent.BasebandStudio.N5103.Link;
using Agilent.BasebandStudio.N5103.Hardware;

namespace Agilent.BasebandStudio.N5120
{
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("ED1B2572-FF12-4d6e-A996-21AAECDB8AB9")]
  public class SfpModule: CCW.ISfpModule
  {
    SfpController _c;
    Serdes _serdes;

    internal SfpModule(SfpController c)
    {
      _c = c;
      SerdesController serdesCtrlr = c.GetSerdes();
      // A TLK controller gets a TlkSerdes wrapper; any other controller type is cast to the PMC
      // controller and wrapped as PmcSerdes. GetSerdes returns this same wrapper on every call.
      if (serdesCtrlr is TlkSerdesController)
        this._serdes = new TlkSerdes(serdesCtrlr as TlkSerdesController);
      else
        this._serdes = new PmcSerdes(serdesCtrlr as PmcSerdesController);
    }

    public bool IsConnected()
    {
      return _c.Connected;
    }

    public SetClearBit RXLosBit
    {
      get 
      {
        // The getter throws when the module does not support LOS instead of returning Clear, so a
        // caller never mistakes an unsupported signal for an inactive one.
        if (!_c.SupportRXLos)
          throw new ApplicationException("Loss of Signal is not implemented in the SFP");

        if (_c.RXLos)
          return SetClearBit.Set;
       
        return SetClearBit.Clear;
      }
    }

    public SetClearBit TXFaultBit
    {
      get 
      {
        if (!_c.SupportTXFault)
          throw new ApplicationException("TX_FAULT signal is not implemented in the SFP");
      
        if (_c.TXFault)
          return SetClearBit.Set;
        
        return SetClearBit.Clear;
      }
    }

    public Serdes GetSerdes()
    {
      return _serdes;
    }

    public bool TransmitEnabled
    {
      get 
      { 
        // Both the getter and the setter require TX_DISABLE support, so an unsupported module can
        // be neither read nor changed.
        if (!_c.SupportTransmitDisabled)
          throw new ApplicationException("TX_DISABLE is not implemented in the SFP");
        return _c.TransmitEnabled; 
      }
      set { 
        if (!_c.SupportTransmitDisabled)
          throw new ApplicationException("TX_DISABLE is not implemented in the SFP");
        
        _c.TransmitEnabled = value; 
      }
    }

    public SfpRate Rate
    {
      get 
      {
        if (!_c.SupportRateSelect)
          throw new ApplicationException("RATE_SELECT is not implemented in the SFP");

        // Any controller rate other than Full reads as Reduced.
        if (_c.Rate == RateOption.Full)
          return SfpRate.Full;
        else
          return SfpRate.Reduced;
      }
      set
      { 
        if (!_c.SupportRateSelect)
          throw new ApplicationException("RATE_SELECT is not implemented in the SFP");
        
        // Only Full and Reduced are accepted; any other value, such as an out-of-range integer
        // passed through COM, throws InvalidEnumArgumentException and leaves the rate unchanged.
        if (value == SfpRate.Full)
          _c.Rate = RateOption.Full;
        else if (value == SfpRate.Reduced)
          _c.Rate = RateOption.Reduced;
        else
          throw new System.ComponentModel.InvalidEnumArgumentException();
      }
    }
  }
}
