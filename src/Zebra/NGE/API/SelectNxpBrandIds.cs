/*
 * Data holder for the NXP brand ID select: an enable flag and a 16-bit brand ID.
 */
using System;

namespace Zebra.NGE.API
{
public class SelectNxpBrandIds
{
    public Byte Enable;
    public UInt16 BrandID;                     
}
}
