// Replacement of the maker's N5103 marker library (Agilent.BasebandStudio.N5103.Marker).
using System;
using Agilent.BasebandStudio.N5103.Hardware;

namespace Agilent.BasebandStudio.N5103.Marker
{
    /// <summary>The two marker outputs; offsets are in unit intervals of the line.</summary>
    public class MarkerController
    {
        private readonly Link.LinkController _link;

        internal MarkerController(Link.LinkController link)
        {
            _link = link;
        }

        public MarkerModeType Marker1Mode { get; set; }

        public MarkerModeType Marker2Mode { get; set; }

        public MarkerEventType Marker1Event { get; set; }

        public MarkerEventType Marker2Event { get; set; }

        public uint Marker1Offset { get; set; }

        public uint Marker2Offset { get; set; }

        public PolarityType Marker1Polarity { get; set; }

        public PolarityType Marker2Polarity { get; set; }

        /// <summary>One line word (W bits, 10 line bits for 8 data bits): W * 10 / 8 UI.</summary>
        public uint GetOffsetUncertainty(int marker)
        {
            return (uint)(10 * _link.RateFactor);
        }

        /// <summary>The unit intervals in the period of the marker's event, less one.</summary>
        public uint GetMaxLimitOffset(int marker)
        {
            uint basicFrame = (uint)(160 * _link.RateFactor);
            switch (marker == 0 ? Marker1Event : Marker2Event)
            {
                case MarkerEventType.DLBasicFrame:
                case MarkerEventType.ULBasicFrame:
                    return basicFrame - 1;
                case MarkerEventType.DLNodeBFrame:
                case MarkerEventType.ULNodeBFrame:
                case MarkerEventType.RFPulseDetect:
                    return 150 * 256 * basicFrame - 1;
                case MarkerEventType.RefClock:
                    return (uint)(20 * _link.RateFactor) - 1;
                default:
                    return 256 * basicFrame - 1;
            }
        }
    }
}
