/*
 * Data holder for one report ID filter: enable flag, bit length, start index and a mask list that
 * starts empty.
 */
using System;
using System.Collections.Generic;

namespace Zebra.NGE.API
{
public class ReportFilterID
{
    public Byte Enable;
    public UInt16 LengthBits;
    public UInt16 StartIdx;
    public List<byte> Mask = new List<byte>();
}
}
