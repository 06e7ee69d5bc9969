/*
 * Data holder for a custom select challenge. Message starts as a 512-byte buffer, and Length is
 * stored apart from it.
 */
using System;

namespace Zebra.NGE.API
{
public class SelectChallenges
{
    public Byte Enable;
    public Byte IncRespLen;
    public Byte Immediate;
    public Byte CSI;
    public UInt16 Length;                      
    public Byte[] Message = new Byte[512] ;	
}
}
