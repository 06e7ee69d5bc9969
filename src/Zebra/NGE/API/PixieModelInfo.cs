/*
 * Plain holder for serial number, model name, antenna count, revision and model info.
 */
using System;

namespace Zebra.NGE.API
{
	public class PixieModelInfo
    {
        public string SerialNumber;
        public string ModelName;
        public UInt32 NumOfAntennas;
        public string RevStr;
        public string ModelInfo;
    }
}
