/*
 * Data holder for the last-report filter: enable flag, global-or-per-olio byte and duration.
 */
using System;

namespace Zebra.NGE.API
{
public class ReportFilterLastReport
{
    public Byte Enable;
    public Byte GlobalOrPerOlio;
    public UInt32 Duration;  // in us
}
}
