using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Agilent.BasebandStudio.N5120.CCW
{
	/// <summary>
	/// This is the result of the last completed measurement. Counts are bits or blocks according to
	/// IBerControl.MeasurementType. When frame sync fails, GetErrorBitsOrBlocks reports incomplete
	/// bits or blocks, so check it before relying on the ratio or on HasPassed.
	/// </summary>
	[Guid("F0BE2F28-D3FA-4ee4-9063-411F346B945D"),
	InterfaceType(ComInterfaceType.InterfaceIsDual),
    EditorBrowsable(EditorBrowsableState.Never)]
	public interface IBerResult
	{
        /// <summary>
        /// Returns the total number of data bits or block that were compared.
        /// </summary>
        /// <returns>
        /// total number of data bits or block
        /// </returns>
        [DispId(1361051648)]
        int GetTotalBitsOrBlocks();

        /// <summary>
        /// Returns the number of errors counted during the measurement. This will return
        /// Incomplete Bits or Incomplete Blocks if a frame sync could not be completed.
        /// If a frame sync error occured, it is likely that the synchronization number
        /// and the arbitrary number do not match. Try switching to Manual frame sync and
        /// enter a delay value or select manual frame sync.
        /// </summary>
        /// <returns>
        /// number of errors
        /// </returns>
        [DispId(1361051649)]
        int GetErrorBitsOrBlocks();

        /// <summary>
        /// Reads the BER or BLER result.
        /// </summary>
        /// <returns>
        /// BER or BLER result.
        /// </returns>
        [DispId(1361051650)]
        double GetBerOrBlerResult();

        /// <summary>
        /// Indicate the result of the test. If true the DUT has passed else false.
        /// </summary>
        /// <returns>
        /// test result
        /// </returns>
        [DispId(1361051651)]
        bool HasPassed();

        /// <summary>
        /// This returns Ber result for the Pilot Ber measurement.
        /// </summary>
        /// <returns> Pilot ber result.</returns>
        [DispId(1361051652)]
        double GetPilotBerResult();
	}
}
