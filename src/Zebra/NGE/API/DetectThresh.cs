using System;

namespace Zebra.NGE.API
{
	/// <summary>
	/// Detection threshold setting at BIN_PARAM_DETECT_THRESHOLD.
	/// </summary>
	public class DetectThresh
    {
        public Byte noAutoChange;
        public Byte scaleFactor;
        public Byte scaleRShift;
    }
}
