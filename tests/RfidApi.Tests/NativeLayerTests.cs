/*
 * Builds native report structures in unmanaged memory, passes a pointer to them to
 * RfidNativeMethods.FillTagData and checks the managed TagData it fills. Each Put overload
 * allocates a block, adds it to the test's owned list and returns its address. The finally block
 * then frees every block, but only after FillTagData has read them and the assertions have run.
 */
using System.Runtime.InteropServices;
using rfid.api;
using Xunit;

public class NativeLayerTests
{
    static IntPtr Put(byte[] bytes, List<IntPtr> owned)
    {
        IntPtr p = Marshal.AllocHGlobal(bytes.Length);
        Marshal.Copy(bytes, 0, p, bytes.Length);
        owned.Add(p);
        return p;
    }

    /// <summary>
    /// StructureToPtr gets false because the block was just allocated and holds no earlier
    /// structure whose fields would need freeing first.
    /// </summary>
    static IntPtr Put<T>(T value, List<IntPtr> owned) where T : notnull
    {
        IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf<T>());
        Marshal.StructureToPtr(value, p, false);
        owned.Add(p);
        return p;
    }

    [Fact]
    public void FilledTagReportBecomesTagDataWithAccessResultLocationAndZone()
    {
        var owned = new List<IntPtr>();
        try
        {
            // The access result and the location are passed by pointer. The opCode set below
            // decides which result field the test reads back, here the block-lock status 0x0F0F.
            var result = new AccessOperationResultNative();
            result.value.ReadBlockLockResult.blockLockStatus = 0x0F0F;
            var location = new LocationInfoNative();
            location.value.info.relativeDistance = 42;
            var report = new TagReport
            {
                pTagID = Put(new byte[] { 0xE2, 0x00, 0x11, 0x22, 0x33, 0x44, 0x55, 0x66, 0x77, 0x88, 0x99, 0xAA }, owned),
                tagIDLength = 12,
                antennaID = 2,
                peakRSSI = -55,
                opCode = ACCESS_OPERATION_CODE.ACCESS_OPERATION_FUJITSU_READ_BLOCKLOCK,
                memoryBank = MEMORY_BANK.MEMORY_BANK_USER,
                pMemoryBankData = Put(new byte[] { 0x12, 0x34, 0xAB, 0xCD }, owned),
                memoryBankDataLength = 4,
                lpAccessOperationResult = Put(result, owned),
                lpLocation = Put(location, owned),
                lpZoneInformation = Put(new TagZoneInfoNative { zoneID = 3, zoneName = "dock" }, owned),
                transmitPort = 1,
                receivePort = 2,
            };
            report.seenTime.upTime.firstSeenTimeStamp = 1000;
            report.seenTime.upTime.lastSeenTimeStamp = 2000;
            var tag = new TagData();

            // This test passes false and reads the uptime stamps; the next test passes true and
            // reads the UTC times.
            RfidNativeMethods.FillTagData(Put(report, owned), tag, false);

            // The 12 tag ID bytes come back as 24 uppercase hex digits, and the 4 memory bank
            // bytes come back as 1234ABCD.
            Assert.Equal("E200112233445566778899AA", tag.TagID);
            Assert.Equal("1234ABCD", tag.MemoryBankData);
            Assert.Equal((ushort)2, tag.AntennaID);
            Assert.Equal((sbyte)-55, tag.PeakRSSI);
            Assert.Equal(1000UL, tag.SeenTime.UpTime.FirstSeenTimeStamp);
            Assert.Equal(2000UL, tag.SeenTime.UpTime.LastSeenTimeStamp);
            Assert.Equal((ushort)0x0F0F, tag.AccessOperationResult.FujitsuReadBlockLockResult.BlockLockStatus);
            Assert.True(tag.ContainsLocationInfo);
            Assert.Equal((short)42, tag.LocationInfo.RelativeDistance);
            Assert.Equal((ushort)3, tag.TagZoneInfo.ZoneID);
            Assert.Equal("dock", tag.TagZoneInfo.ZoneName);
            Assert.Equal((ushort)2, tag.AntennaPortInfo.ReceivePort);
        }
        finally
        {
            // Frees each block Put allocated, even when an assertion has failed.
            owned.ForEach(Marshal.FreeHGlobal);
        }
    }

    [Fact]
    public void UtcTimesAreTakenOnlyWhenTheDateIsSet()
    {
        var owned = new List<IntPtr>();
        try
        {
            // Only the first-seen UTC time and the event time stamp get a date. The last-seen UTC
            // time keeps its default value.
            var report = new TagReport { tagEventTimeStamp = new SystemTime(new DateTime(2024, 5, 6, 7, 8, 9, 10)) };
            report.seenTime.utcTime.firstSeenTimeStamp = new SystemTime(new DateTime(2024, 5, 6, 7, 8, 0));
            var tag = new TagData();

            RfidNativeMethods.FillTagData(Put(report, owned), tag, true);

            Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 0), tag.SeenTime.UTCTime.FirstSeenTimeStamp);
            // The unset last-seen time comes back as default(DateTime), not as a converted time.
            Assert.Equal(default(DateTime), tag.SeenTime.UTCTime.LastSeenTimeStamp);
            Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9, 10), tag.TagEventTimeStamp);
            // The tag ID, result and location pointers are left null here. The tag ID then comes
            // back empty, AccessOperationResult null and ContainsLocationInfo false.
            Assert.Equal(string.Empty, tag.TagID);
            Assert.Null(tag.AccessOperationResult);
            Assert.False(tag.ContainsLocationInfo);
        }
        finally
        {
            owned.ForEach(Marshal.FreeHGlobal);
        }
    }
}
