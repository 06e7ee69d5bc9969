using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Threading;

namespace Zebra.NGE.API
{
    /// <summary>
    /// Parses the image file: an 8-byte ASCII header, length-prefixed records, then a zero length
    /// followed by a 2-byte CRC over everything before it.
    /// </summary>
    class DatFileParser
    {
        private FileStream fs;
        private readonly BinaryReader firmWareFile;
        private int fileLength;
        private readonly List<byte> FileContent = new List<byte>();
        public List<RSM_Command> Packets;
        public int numPackets;

        private static readonly ReaderWriterLockSlim _readWriteLock = new ReaderWriterLockSlim();
        private readonly Object balanceLock = new Object();

        public string ProductId;
        public string ReleaseLevel;
        public int fileChecksum;

        public DatFileParser(string fileName)
        {
            if (File.Exists(fileName))
            {
                fs = System.IO.File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                firmWareFile = new BinaryReader(fs);

                Packets = FinalRecords();
                fs.Close();
            }
            else
            {
                // A missing file throws here, before any device traffic.
                throw new FileNotFoundException("This file was not found.");
            }
        }

        private List<List<byte>> ParseRecords()
        {
            List<List<byte>> Records = new List<List<byte>>();

            fileLength = (int)firmWareFile.BaseStream.Length;
            // The first 8 bytes comprise the 'header'
            // The first 4 bytes are the asci representation of the 'product id'
            byte[] productID = firmWareFile.ReadBytes(4);
            for (int i = 0; i < productID.Length; i++)
            {
                FileContent.Add(productID[i]);
            }
            ProductId = System.Text.Encoding.ASCII.GetString(productID);

            // the last 4 bytes are the asci representation of 'release level'
            byte[] releaseLevel = firmWareFile.ReadBytes(4);
            for (int i = 0; i < releaseLevel.Length; i++)
            {
                FileContent.Add(releaseLevel[i]);
            }

            ReleaseLevel = System.Text.Encoding.ASCII.GetString(releaseLevel);

            // The rest of the file is a continuous string of records, the 'end' of the parser loop
            // is detected by the 'length' value being '0', otherwise the loop continues to the end of the file.
            // The loop iterates over the records, extracts single records and appends them 
            //to the firmware 'raw' file string, useful for the sake of verifying the CRC found in the last two bytes
            //of the file.

            for (int i = 8; i < fileLength; i++)
            {
                byte length = firmWareFile.ReadByte();
                FileContent.Add(length);
                if (length != 0)
                {
                    // not sure why but even thouth the record length is one byte, 4 bytes need to read before we can get to the
                    // next record length value.
                    firmWareFile.ReadBytes(3);
                    for (int ii = 0; ii < 3; ii++)
                    {
                        // The three skipped bytes go into the checksum as zeros, whatever their
                        // real values in the file.
                        FileContent.Add(0x00);
                    }

                    byte[] data = firmWareFile.ReadBytes(length);
                    List<byte> record = new List<byte>();

                    for (int ii = 0; ii < data.Length; ii++)
                    {
                        FileContent.Add(data[ii]);
                        record.Add(data[ii]);
                    }

                    Records.Add(record);
                }
                else
                {
                    // The 2-byte CRC is read big-endian through a hex string. For example, 0x12
                    // 0x34 becomes 0x1234.
                    string crc_hex_string = ByteArrayToString(firmWareFile.ReadBytes(2));
                    fileChecksum = int.Parse(crc_hex_string, NumberStyles.HexNumber);

                    break;
                }
            }

            DatUtil checksum = new DatUtil();
            int computedChecksum = checksum.ComputeChecksum(FileContent);
            // A file with no zero-length marker leaves fileChecksum at 0, so it almost always fails here
            // with an exception.
            if (fileChecksum != computedChecksum)
            {
                throw new Exception("CRC values do not match: File:" + fileChecksum + " Calculated: " + computedChecksum);
            }

            return Records;
        }

        private static string ByteArrayToString(byte[] ba)
        {
            System.Text.StringBuilder hex = new System.Text.StringBuilder(ba.Length * 2);
            foreach (byte b in ba)
                hex.AppendFormat("{0:x2}", b);
            return hex.ToString();
        }

        private List<RSM_Command> FinalRecords()
        {
            List<RSM_Command> Packets = new List<RSM_Command>();

            List<List<byte>> records = ParseRecords();

            foreach (List<byte> record in records)
            {
                // Throws if a record is shorter than five bytes.
                byte opcode = record[4];

                RSM_Command packet = new RSM_Command(record);

                Packets.Add(packet);
            }
            numPackets = Packets.Count;
            return Packets;
        }
    }
}
