using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Agilent.BasebandStudio.N5120.CCW
{
    /// <summary>
    /// This has members that can set the downlink Constant block data.
    /// </summary>
    [Guid("A066028C-954F-412c-8AF7-4A2CBC34E67F"),
    EditorBrowsable(EditorBrowsableState.Never),
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IACData
    {
        #region Public members
        /// <summary>
        /// To set input waveform file.
        /// </summary>
        /// <param name="filename">
        /// The waveform file name with the full path.
        /// </param>
        /// <param name="t">
        /// The waveform file type. Possible options:
        /// wcdma – waveform calculating engine file (*.xml format).
        /// bin – standard binary file (*.bin format) containing uncompressed waveform data that has
        ///       already been arranged into the proper order in the file for downloading.
        /// </param>
        [DispId(1361051648)]
        void SetInputWaveformFile(string filename,
                                  WaveformType t);

        /// <summary>
        /// To get input waveform file.
        /// </summary>
        /// <returns>
        /// The input waveform file name with the full path.
        /// </returns>
        [DispId(1361051649)]
        string GetInputWaveformFile();

        /// <summary>
        /// To get input waveform type.
        /// </summary>
        /// <returns>
        /// One of the waveform types. Possible values:
        /// wcdma – waveform calculating engine file (*.xml format).
        /// bin – standard binary file (*.bin format) containing uncompressed waveform data that has
        ///       already been arranged into the proper order in the file for downloading.
        /// </returns>
         [DispId(1361051650)]
        WaveformType GetInputWaveformType();

        /// <summary>
        /// To get carrier ID.
        /// </summary>
        /// <value>
        /// An integer between 1 and 31.
        /// </value>
        [DispId(1361051651)]
        int CarrierID { get; }

        /// <summary>
        /// The word address property.
        /// </summary>
        /// <value>
        /// An integer between 0 and 3839.
        /// </value>
        [DispId(1361051652)]
        int WordAddress { get; set; }

        /// <summary>
        /// The bit address property.
        /// </summary>
        /// <value>
        /// An integer between 0 and 15.
        /// </value>
        [DispId(1361051653)]
        int BitAddress { get; set; }

        /// <summary>
        /// This property enables or disables auto insert.
        /// </summary>
        /// <value>
        /// True enables auto insert; false disables auto insert. The default value is true.
        ///</value>
        [DispId(1361051654)]
        bool IsEnabled { get; set; }

        /// <summary>
        /// Controls the power of the waveform.
        /// </summary>
        /// <value>
        /// The value can range from 0 to 1, or from 0% to 100%.
        /// </value>
        [DispId(1361051655)]
        double PowerScaling { get; set; }

        /// <summary>
        /// This property is used to set wave form alignment.
        /// </summary>
        /// <value>
        /// Possible values are
        /// Alignment.TrailingZeros - Data is placed beginning with the LSB. (Default value) 
        /// Alignment.LeadingZeros - Data is placed beginning with the MSB. 
        /// All unused LSBs will be written as zeros.
        /// </value>
        [DispId(1361051656)]
        Alignment Alignment { get; set; }

        #endregion
    }
}
