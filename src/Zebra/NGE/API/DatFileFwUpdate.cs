/*
 * Runs a firmware update over an IPort in a fixed order. Start parses the DAT file into packets,
 * sets the port to 9600 baud, sends wake-up bytes, stops the background packet reader and sends a
 * fixed flash command. It then clears the input queue and asks the device to move to the fastest
 * baud rate it accepts. After that, every parsed packet is sent in turn through TransferCommand,
 * which writes the bytes and reads one reply frame from Rx.Processor. Progress goes out through
 * ProgressNotify and text through MessageNotify, both passed in by the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Zebra.NGE.API;

namespace Zebra.NGE.API
{
    class DatFileFwUpdate
    {
        /// <summary>
        /// Status that UploadDatFile sets itself, without asking the device, when a parsed packet's
        /// rsmOpcode is not 0x64.
        /// </summary>
        private const byte STATUS_NON_FLASH_RECORD = 21;

        private BinaryRX Rx;
        private BinaryTX Tx;
        private IPort Connection;

        private string Filename;
        private EventHandler<double> ProgressNotify;
        private EventHandler<string> MessageNotify;

        public event EventHandler<byte> UpdateCompleteNotify;

        public DatFileFwUpdate(BinaryRX rx, BinaryTX tx, IPort connection, string filename, EventHandler<double> progressNotify, EventHandler<string> messageNotify)
        {
            Rx = rx;
            Tx = tx;
            Connection = connection;
            Filename = filename;
            ProgressNotify = progressNotify;
            MessageNotify = messageNotify;
        }

        /// <summary>
        /// Sends 25 single zero bytes 2 ms apart and then waits another 5 ms, so it takes about 55
        /// ms in all.
        /// </summary>
        private void WakeUp()
        {
            int i = 25;
            byte[] WakeUpByte = new byte[1];
            WakeUpByte[0] = 0x00;
            for (; i > 0; i--)
            {
                Connection.Write(WakeUpByte, 0, 1);
                System.Threading.Thread.Sleep(2);
            }
            System.Threading.Thread.Sleep(5);
        }

        private void ClearBuffer()
        {
            Connection.ClearQueue();
        }

        /// <summary>
        /// The worker must stop so it does not take the reply bytes that ReadFrameBytes reads.
        /// The 2 s wait gives its loop time to exit.
        /// </summary>
        private void StopPacketReader()
        {
            Console.WriteLine("Stopping packet formater thread");
            Rx.Processor.RequestStop();
            System.Threading.Thread.Sleep(2000);
        }

        /// <summary>
        /// Writes a fixed 8-byte frame, waits 1 s and reads whatever has arrived. It returns true
        /// only when the bytes read equal the 6 expected bytes exactly, so extra or missing bytes
        /// give false. Start does not check this result; the baud negotiation that follows decides
        /// whether the update goes on.
        /// </summary>
        private bool SendFlashProgram()
        {
            Console.WriteLine("Sending FLASH PROGRAM");
            List<byte> FlashCommand = new List<byte>();
            FlashCommand.Add((byte)0x06);//SOF_MSB
            FlashCommand.Add((byte)0xEE);//SOF_LSB
            FlashCommand.Add((byte)0x04);//LEN
            FlashCommand.Add((byte)0x00);//CODE
            FlashCommand.Add((byte)0x46);//Desitation
            FlashCommand.Add((byte)0x44);//Source
            FlashCommand.Add((byte)0xFE);//CRC_MSB
            FlashCommand.Add((byte)0x7E);//CRC_LSB
            Connection.Write(FlashCommand.ToArray(), 0, FlashCommand.Count);
            Thread.Sleep(1000);
            byte[] readbytes = Connection.Read();
            // The port is reconnected after the read if the device dropped the connection.
            if (!Connection.IsConnected)
            {
                Connection.Connect();
            }
            List<byte> expectedResponse = new List<byte>();
            expectedResponse.Add((byte)0x04); 
            expectedResponse.Add((byte)0xD0);
            expectedResponse.Add((byte)0x00);
            expectedResponse.Add((byte)0x00);
            expectedResponse.Add((byte)0xFF);
            expectedResponse.Add((byte)0x2C);

            List<Byte> dataList = Enumerable.ToList(readbytes);
            // This extra 1.5 s wait happens whether or not the reply matched.
            Thread.Sleep(1500);
            return expectedResponse.SequenceEqual(dataList);
        }

        /// <summary>
        /// Tries the rates fastest first and stops at the first one the device answers with status
        /// 0. The host port is then reprogrammed to that same rate, followed by a 500 ms pause. For
        /// example, if 921600 fails and 460800 returns 0, the port is set to 460800. A nonzero
        /// return means every rate in the list was refused.
        /// </summary>
        private byte NegotiateBaudRate()
        {
            MessageNotify?.Invoke(null, "Negotiating Baudrate");
            byte status = 0;

            // The two lists are paired by index, so baudRates[i] must be the rate that
            // baudCodes[i] asks for.
            List<int> baudRates = new List<int>() { 921600, 460800, 256000, 230400, 153600, 128000, 115200, 76800, 57600, 38400, 19200, 9600 };
            List<byte> baudCodes = new List<byte>() { (byte)BaudCodes.BaudRate921600, (byte)BaudCodes.BaudRate460800, (byte)BaudCodes.BaudRate256000, (byte)BaudCodes.BaudRate230400, (byte)BaudCodes.BaudRate153600, (byte)BaudCodes.BaudRate128000, (byte)BaudCodes.BaudRate115200, (byte)BaudCodes.BaudRate76800, (byte)BaudCodes.BaudRate57600, (byte)BaudCodes.BaudRate38400, (byte)BaudCodes.BaudRate19200, (byte)BaudCodes.BaudRate9600 };
            List<byte> setBaudRatePayload = new List<byte>() { 0x00, 0x06, 0x64, 0x00, 0x07, 0x00 };

            for (int i = 0; i < baudRates.Count; i++)
            {
                // Only the last byte of the payload template changes between attempts.
                setBaudRatePayload[5] = baudCodes[i];
                RSM_Command setBaudRateCmd = new RSM_Command(setBaudRatePayload);
                status = TransferCommand(setBaudRateCmd);
                if (status == 0)
                {
                    Connection.ProgramPort(baudRates[i]);
                    string msg = $"Negotiate Baudrate Successfully, Changing system Baudrate to {baudRates[i]}";
                    MessageNotify?.Invoke(null, msg);
                    System.Threading.Thread.Sleep(500);
                    break;
                }
                else
                {
                    MessageNotify?.Invoke(null, "Error: BaudRate Negotiation Failed");
                }
            }
            return status;
        }

        /// <summary>
        /// Returns the status byte from the reply, which is parsed with the command's flashOpcode.
        /// Any exception from the write, from ReadFrameBytes or from RSM_Response is logged with
        /// the command bytes in hex and returned as DAT_FILE_NOT_FOUND instead of being thrown.
        /// </summary>
        private byte TransferCommand(RSM_Command cmd_packet)
        {
            byte status = 0;
            byte[] txPacket = cmd_packet.TxPacket;

            try
            {
                Connection.Write(txPacket, 0, txPacket.Length);
                RSM_Response rsm = new RSM_Response(Rx.Processor.ReadFrameBytes(), cmd_packet.flashOpcode);
                status = rsm.status;
            }
            catch (Exception e)
            {
                string commandHex = BitConverter.ToString(txPacket);
                Console.WriteLine("command: {0}", commandHex);
                Console.WriteLine("<<< catch : " + e.ToString());
                status = (byte)DAT_Status.DAT_FILE_NOT_FOUND;
            }

            return status;
        }
        /// <summary>
        /// Takes a 19-byte part number from offset 24 and a 19-byte release level from offset 43 of
        /// the packet, and the config byte from offset 7. Only the part number reaches
        /// MessageNotify. A packet shorter than 62 bytes makes GetString throw.
        /// </summary>
        private void ReportSoftwareComponent(RSM_Command Packet, int sc_num)
        {
            byte[] PacketData = Packet.TxPacket;
            string sc_pn = System.Text.Encoding.UTF8.GetString(PacketData, 24, 19);
            string sc_rl = System.Text.Encoding.UTF8.GetString(PacketData, 43, 19);
            byte sc_config = PacketData[7];
            bool is_dual = ((sc_config & (byte)SC_CONFIG_BITS.DUAL_BANK) > 0);
            bool is_fw_img = ((sc_config & (byte)SC_CONFIG_BITS.IS_FW_IMAGE) > 0);
            bool is_res = ((sc_config & (byte)SC_CONFIG_BITS.RESIDENT) > 0);
            string msg = string.Format("Updating " + sc_pn, new object[]{ });

            MessageNotify?.Invoke(null, msg);
        }

        /// <summary>
        /// Sends the packets in order and returns the last status. Status 0 moves on to the next
        /// packet. Status 1 to 0x0F is a warning: it sets skip_section, and the packets that follow
        /// are not sent until one with flashOpcode 0x06 arrives, which is sent and clears the flag.
        /// Any higher status stops the upload. If packets are still being skipped at the end, the
        /// warning status is what gets returned.
        /// </summary>
        private byte UploadDatFile(DatFileParser DatFile)
        {
            byte status = 0;
            bool skip_section = false;
            int i = 0;
            double LastReportedProgress = 0;

            int sc_num = 0;

            foreach (RSM_Command Packet in DatFile.Packets)
            {
                i++;
                // Progress is rounded to a whole percent and reported only at multiples of 5 above
                // the last value reported. With 40 packets, packet 2 gives 5, packet 3 gives 8 and
                // is not reported, and packet 40 gives 100, which is sent as 99.
                double progress = (double)i / DatFile.numPackets;
                progress = Math.Round(progress * 100);
                if (progress % 5 == 0 && progress > LastReportedProgress)
                {
                    if (progress == 100)
                    {
                        progress = 99;
                    }
                    ProgressNotify?.Invoke(null, progress);
                    LastReportedProgress = progress;
                }

                if (Packet.rsmOpcode != 0x64)
                {
                    MessageNotify?.Invoke(null, "Error: Attempted to send non FLASH_RECORD cmd during FW update");
                    status = STATUS_NON_FLASH_RECORD;
                    break;
                }

                if (Packet.flashOpcode == 0x04)
                {
                    sc_num++;
                    ReportSoftwareComponent(Packet, sc_num);
                }

                // The 0x06 packet clears skipping before the send check below, so it is always
                // sent.
                if (Packet.flashOpcode == 0x06)
                {
                    MessageNotify?.Invoke(null, "DL END");
                    skip_section = false;
                }

                if (skip_section == false)
                {
                    status = TransferCommand(Packet);
                    if (status == 0)
                    {
                        continue;
                    }

                    if (status > 0 && status <= 0x0F)
                    {
                        if (status == (byte)DAT_Status.DAT_SC_RESIDENT)
                        {
                            MessageNotify?.Invoke(null, "   - SC is resident so skipping");
                        }
                        else if (status == (byte)DAT_Status.DAT_SC_UNKNOWN)
                        {
                            Console.WriteLine("   - SC is 'unknown' so skipping");
                        }
                        else if (status == (byte)DAT_Status.RESERVED)
                        {
                            MessageNotify?.Invoke(null, "   - SC is not allowed so skipping");
                        }
                        else
                        {
                            MessageNotify?.Invoke(null, "   - Unknown warning, skipping. Try using latest DAT-Server");
                        }

                        skip_section = true;
                        continue;
                    }

                    string msg = string.Format("Error: Firmware update failed with status: {0}, Reboot the device manually and try again", status);
                    MessageNotify?.Invoke(null, msg);
                    break;
                }
            }
            if (status == 0)
            {
                MessageNotify?.Invoke(null, "Firmware Update Successful, Waiting for device to reboot.");
                // On success the method blocks for 8 s before returning.
                System.Threading.Thread.Sleep(8000);
            }
            else if (status == (byte)DAT_Status.DAT_FILE_ALREADY_APPLIED)
            {
                MessageNotify?.Invoke(null, "Error: Firmware image already up-to-date, Waiting for device to reboot.");
            }

            return status;
        }


        /// <summary>
        /// The call order matters: the reader is stopped before any command expects a reply from
        /// ReadFrameBytes, and the queue is cleared after the flash command so stale bytes are not
        /// read as the baud reply. A missing file or a checksum mismatch throws from the
        /// DatFileParser constructor before anything is sent to the port.
        /// </summary>
        public byte Start()
        {
            byte status;

            DatFileParser DatFile = new DatFileParser(Filename);

            Connection.ProgramPort(9600);
            WakeUp();
            StopPacketReader();
            SendFlashProgram();
            ClearBuffer();

            status = NegotiateBaudRate();
            if (status != (byte)DAT_Status.DAT_STATUS_OK)
            {
                // Assume device still in host serial port mode
                return status;
            }

            status = UploadDatFile(DatFile);

            return status;
        }
    }
}
