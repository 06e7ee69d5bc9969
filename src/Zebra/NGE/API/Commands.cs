/*
 * Sends commands to a reader device and reads back its replies over a caller-supplied
 * BinaryTX/BinaryRX pair. Most commands follow one pattern: clear the synchronous receive queue,
 * transmit, dequeue the next reply and check it with NGEUtil.checkACK, throwing
 * OperationFailureException with an NGE_API_STATUS when a step fails. Parameter traffic goes
 * through four private converters keyed by a 16-bit parameter ID. formatParamToPayload and
 * formatNVMParamToPayload build outgoing bytes, and formatPayloadToParam and
 * formatPayloadToNVMParam fill the caller's object from a response. Replies are matched to
 * commands only by their order in the shared sync queue, so one command must finish before the
 * next one starts. Inventory start and stop raise StatusNotify, and the .dat firmware path reports
 * through the update events.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Zebra.NGE.API
{
    /// <summary>
    /// Holds no connection of its own. Every command uses the rx and tx objects given to the
    /// constructor, and the firmware path also passes on tx.Connection, so the transport must be
    /// usable before the first call.
    /// </summary>
    public class Commands : INGEApisCommands
   {
      /// <summary>
      /// One helper serves the ACK checks and all multi-byte field reads and writes. The readIn…
      /// calls take the payload index by ref, so consecutive calls read consecutive fields without
      /// the caller tracking offsets.
      /// </summary>
      private NGEUtil nUtil;
      private BinaryTX tx;
      private BinaryRX rx;
      /// <summary>
      /// This is a static field, so setting IsLoggingEnabled through NGE_setAPIInterfaceLogging or
      /// NGE_GetTemperature affects every Commands instance, not only the one making the call.
      /// </summary>
      private static readonly ILogger logger = LogManager.GetLogger(typeof(NGEApi));
      private DateTime startTime;
      private IBinaryPacketLogger mBinaryPacketLogger = new BinaryPacketLogger();
      private object csLock = new object();

      /// <summary>
      /// These four constants are the version that NGE_getAPIVerNum reports without touching the
      /// device. The device's own version arrives through the get-param path and is parsed by the
      /// ReleaseVersion case of formatPayloadToParam.
      /// </summary>
      private const int API_MAJOR_NO = 2;
      private const int API_MINOR_NO = 2;
      private const int API_BUILD_NO = 8;
      private const int API_FLAG = 12;

      /// <summary>
      /// Invoked with a null sender, synchronously on the thread that called NGE_start or NGE_stop.
      /// A slow handler therefore delays that command's return.
      /// </summary>
      public event EventHandler<StatusEventArgs> StatusNotify;

      /// <summary>
      /// Passed as a delegate into DatFileFwUpdate when a .dat update begins. Delegates are
      /// immutable, so handlers added after that point are not seen by the running update.
      /// </summary>
      public event EventHandler<double> UpdateProgressNotify;

      public event EventHandler<string> UpdateMessagesNotify;

      /// <summary>
      /// Raised once at the end of NGE_fwUpdateDatFile, whichever way the update went.
      /// </summary>
      public event EventHandler<byte> UpdateStatusNotify;

      /// <summary>
      /// Stores the transport pair without checking it. A null rx or tx first shows up as a
      /// NullReferenceException inside whichever command runs first.
      /// </summary>
      public Commands(BinaryRX rx, BinaryTX tx)
      {
         this.nUtil = new NGEUtil();
         this.tx = tx;
         this.rx = rx;
      }

      /// <summary>
      /// An OperationFailureException from the packet logger is logged and swallowed, so this
      /// method returns normally even when capture could not be enabled. The filename is logged in
      /// both cases.
      /// </summary>
      public void NGE_enablePacketLogging(string filename)
      {
         logger.Info("Begin - NGE_enablePacketLogging");
         try
         {
            mBinaryPacketLogger.EnableLogging(filename);
         }
         catch (OperationFailureException e)
         {
            logger.Info("NGE_enablePacketLogging - Faild with exception:" + e.ToString());
         }
         logger.Info("NGE_enablePacketLogging: filename " + filename);
         logger.Info("End - NGE_enablePacketLogging");
      }

      /// <summary>
      /// Always returns success. DisableLogging is not wrapped in a try, so any exception it throws
      /// goes straight to the caller.
      /// </summary>
      public NGE_API_STATUS NGE_disablePacketLogging()
      {
         logger.Info("Begin - NGE_disablePacketLogging");


         mBinaryPacketLogger.DisableLogging();
         logger.Info("End - NGE_disablePacketLogging");

         return NGE_API_STATUS.NGE_API_STATUS_SUCCESS;
      }

      /// <summary>
      /// Sets the flag on the shared static logger. NGE_GetTemperature overrides it while it runs
      /// and afterwards restores the value it found on entry.
      /// </summary>
      public NGE_API_STATUS NGE_setAPIInterfaceLogging(bool IsAPIInterfaceLoggingEnabled)
      {
         logger.IsLoggingEnabled = IsAPIInterfaceLoggingEnabled;

         return NGE_API_STATUS.NGE_API_STATUS_SUCCESS;
      }
      /// <summary>
      /// Writes one runtime parameter. The payload is formatted first, then sent with txSetCMD, and
      /// exactly one reply is expected, which must pass checkACK with code 1. A format failure such
      /// as an unsupported ID throws before anything is sent. Returning normally means the device
      /// acknowledged the set.
      /// </summary>
      public void NGE_setParam(UInt16 paramID, Object paramValue)
      {
         logger.Info("Begin - NGE_setParam : paramID " + paramID.ToString());
         NGE_API_STATUS retVal = NGE_API_STATUS.NGE_API_STATUS_SUCCESS;

         NGE_packet_s packet = new NGE_packet_s();
         List<byte> payload = new List<byte>();
         startTime = DateTime.Now;

         // Clearing first makes sure the single DequeueNextSyncPacket below sees the reply to this
         // command rather than a packet left over from an earlier exchange.
         rx.ClearSyncQueue();

         //Format param payload for the set command
         retVal = formatParamToPayload(payload, paramID, paramValue);

         //If format payload successful, transmit set command
         if (retVal == NGE_API_STATUS.NGE_API_STATUS_SUCCESS)
         {
            retVal = tx.txSetCMD(payload);

            logger.Info("NGE_setParam : txSetCmd : retVal ", retVal.ToString());
         }
         else
         {
            logger.Error("NGE_setParam : Failed to format parameter payload: retVal ", retVal.ToString());
            throw new OperationFailureException("SetParam - Failed to format parameter payload.", retVal);
         }

         //If payload format and transmit steps are successful, get response packet corresponding to set command transmitted
         if (retVal == NGE_API_STATUS.NGE_API_STATUS_SUCCESS)
         {
            //Get response packet to calling command out of the RX sync Queue. 
            //Since this is the only command that caller would have transmitted earlier, resposne packet should be in the front of the sync queue. Just dequeue
            packet = rx.DequeueNextSyncPacket(DateTime.Now);

            // A null packet is treated as no response and reported as NGE_API_ERROR_GET_ERROR. A
            // non-null packet that fails the ACK check throws with the status checkACK returned.
            if (packet != null)
            {
               //Check response packet to see if its ACK. 
               retVal = nUtil.checkACK(1, packet);

               logger.Info("NGE_setParam : rx.DequeueNextSyncPacket : retVal ", retVal.ToString());

               if (retVal != NGE_API_STATUS.NGE_API_STATUS_SUCCESS)
               {
                  throw new OperationFailureException("ACK Error.", retVal);
               }
            }
            else
            {
               retVal = NGE_API_STATUS.NGE_API_ERROR_GET_ERROR;

               logger.Error("NGE_setParam : Failed to get response: retVal ", retVal.ToString());
               throw new OperationFailureException("SetParam - Failed to get response.", retVal);
            }
         }
         else
         {
            logger.Error("NGE_setParam : Failed to transmit set param command: retVal ", retVal.ToString());
            throw new OperationFailureException("SetParam - Failed to transmit set param command.", retVal);
         }

         logger.Info("End - NGE_setParam");
      }

    /// <summary>
    /// Public flag that is true from the start of NGE_GetTemperature until the method either
    /// completes or reaches its catch block.
    /// </summary>
    public bool isTemperatureCall = false;
      /// <summary>
      /// Reads a sensor value while one packet type's reporting is switched off. It disables that
      /// type through NGE_setParam, stops the device, reads with NGE_getParam, restarts and clears
      /// the queue. The finally block re-enables reporting on success and failure alike. If that
      /// re-enable throws, its exception replaces whatever the try or catch was throwing.
      /// </summary>
      public void NGE_GetTemperature(Zebra.NGE.API.Sensor sensor)
      {

         isTemperatureCall = true;
         rx.ClearSyncQueue();

         //isAPIInterfaceLoggingEnabled will stores log level for API Interface logging
         bool isAPIInterfaceLoggingEnabled = logger.IsLoggingEnabled;

         //API Interface logging is disabled while the temperature is read
         logger.IsLoggingEnabled = false;

         try
         {

            // The packet type code and parameter ID here must match the ones in the finally block,
            // or the type switched off here is never switched back on.
            PacketTypeEnable reportingOff = new PacketTypeEnable();
            reportingOff.enable = 0x00;
            reportingOff.packetRespType = 657;

            UInt16 paramID = CMDParams.PACKET_TYPE_ENABLE;
            this.NGE_setParam(paramID, reportingOff);

            // Neither the status of txStopCmd nor an ACK for it is checked here, unlike in
            // NGE_stop. The fixed 50 ms sleep is the only wait between the stop and the parameter
            // read.
            tx.txStopCmd();
            Thread.Sleep(50);


            // NGE_getParam clears the sync queue itself and throws on any failed step, which sends
            // control to the catch below. The sensor object is filled by formatPayloadToParam.
            this.NGE_getParam(Parameters.BIN_PARAM_SENSOR_PATEMP, sensor);

            // The restart status is also unchecked. After the 50 ms pause the queue is cleared, so
            // packets that arrived around the restart are discarded before the finally block sends
            // its own set command.
            tx.txStartCmd();
            Thread.Sleep(50);

            rx.ClearSyncQueue();
         }
         catch (Exception)
         {
            // Every failure, including an OperationFailureException that carries a status, leaves
            // this method as a plain Exception with a fixed message and no inner exception. The
            // device is restarted before the throw, and the finally block still runs afterwards.
            isTemperatureCall = false;
            logger.IsLoggingEnabled = isAPIInterfaceLoggingEnabled;
            tx.txStartCmd();
            throw new Exception("Failed to get temperature");
         }
         finally
         {
            // Runs after the catch too, so a failed read still tries to restore reporting. Its
            // NGE_setParam call can throw and mask the earlier exception.
            PacketTypeEnable reportingOn = new PacketTypeEnable();
            reportingOn.enable = 0x01;
            reportingOn.packetRespType = 657;

            UInt16 paramID = CMDParams.PACKET_TYPE_ENABLE;
            this.NGE_setParam(paramID, reportingOn);
         }

         // Reached only when no exception escapes. On a failed read, the catch above restores the
         // flag and the logging level.
         isTemperatureCall = false;
         logger.IsLoggingEnabled = isAPIInterfaceLoggingEnabled;

      }

      /// <summary>
      /// Reads one runtime parameter into paramValue. That object must already exist and be of the
      /// type formatPayloadToParam casts to for this ID. The device answers with two packets in
      /// order: a type-2065 response whose payload starts with the echoed ID, then an ACK checked
      /// with code 2.
      /// </summary>
      public void NGE_getParam(UInt16 paramID, Object paramValue)
      {
         startTime = DateTime.Now;
         NGE_API_STATUS retVal = NGE_API_STATUS.NGE_API_STATUS_SUCCESS,
                    responseStatus = NGE_API_STATUS.NGE_API_STATUS_SUCCESS;
         logger.Info("Begin - NGE_getParam : paramID ", paramID);

         rx.ClearSyncQueue();

         retVal = tx.txGetCMD(paramID);
         logger.Info("NGE_getParam : txGetCmd : retVal ", retVal);

         if (retVal == NGE_API_STATUS.NGE_API_STATUS_SUCCESS)
         {
            //Dequeue response
            NGE_packet_s packet = rx.DequeueNextSyncPacket(DateTime.Now);

            logger.Info("NGE_getParam : GetNextPacket : retVal ", retVal);
            if (packet != null)
            {
               // If the packet at the head of the queue has any other type, it is rejected as a
               // wrong response and nothing more is dequeued.
               if (packet.type == 2065)
               {
                  int byteIndex = 0;
                  // The echoed ID is big-endian. For 4349 (0x10FD) the payload begins 0x10, 0xFD,
                  // and 256 * 16 + 253 = 4349. The local index ends at 2, which is also where
                  // formatPayloadToParam starts reading on its own.
                  if ((UInt16)((256 * (packet.payload[byteIndex++]) + packet.payload[byteIndex++])) == paramID)
                  {
                     // Parsing happens before the ACK is dequeued. A parse that throws, from a
                     // wrong paramValue type or a payload that is too short, leaves this method
                     // unlogged. A parse that returns an error status is only acted on once an ACK
                     // packet is present.
                     responseStatus = formatPayloadToParam(packet, paramID, paramValue);
                     logger.Info("NGE_getParam : formatPayloadToParam : retVal  ", retVal);

                     //check for Ack from HAMXP
                     NGE_packet_s ackPacket = rx.DequeueNextSyncPacket(DateTime.Now);

                     logger.Info("NGE_getParam : GetNextPacket2nd : retVal  ", retVal);

                     // When no ACK packet arrives, this branch throws GET_ERROR whatever the parse
                     // returned, so the parse status is not reported in that case.
                     if (ackPacket != null)
                     {
                        logger.Info("NGE_getParam : Got packet after get param response. Check if this is an ACK.. ");

                        // The ACK is checked only when parsing succeeded. In every throwing
                        // branch, paramValue may already be partly filled.
                        if (responseStatus == NGE_API_STATUS.NGE_API_STATUS_SUCCESS)
                        {
                           responseStatus = nUtil.checkACK(2, ackPacket);
                           logger.Info("End - NGE_getParam. Param", paramID);
                           if (responseStatus != NGE_API_STATUS.NGE_API_STATUS_SUCCESS)
                           {
                              throw new OperationFailureException("GetParam - ACK Error.", responseStatus);
                           }
                        }
                        else
                        {
                           logger.Error("NGE_getParam : Error parsing parameter from response payload.:", responseStatus);
                           throw new OperationFailureException("GetParam - Error parsing parameter from response payload.", responseStatus);
                        }
                     }
                     else
                     {
                        logger.Error("NGE_getParam : Failed to get ACK. retVal  ", NGE_API_STATUS.NGE_API_ERROR_GET_ERROR);
                        throw new OperationFailureException("GetParam - Failed to get ACK", NGE_API_STATUS.NGE_API_ERROR_GET_ERROR);
                     }
                  }
                  else
                  {
                     logger.Error("NGE_getParam : Param ID mismatch. retVal  ", NGE_API_STATUS.NGE_API_ERROR_GET_ERROR);
                     throw new OperationFailureException("GetParam - Param ID mismatch.", NGE_API_STATUS.NGE_API_ERROR_GET_ERROR);
                  }
               }
               else
               {
                  logger.Error("NGE_getParam : Wrong response. retVal  ", NGE_API_STATUS.NGE_API_ERROR_GET_ERROR);
                  throw new OperationFailureException("GetParam - Wrong response.", NGE_API_STATUS.NGE_API_ERROR_GET_ERROR);
               }

            }

            else
            {
               logger.Error("NGE_getParam failed to get response for getParam: retVal  ", NGE_API_STATUS.NGE_API_ERROR_GET_ERROR);
               throw new OperationFailureException("GetParam - Failed to get response.", NGE_API_STATUS.NGE_API_ERROR_GET_ERROR);
            }
         }
         else
         {
            logger.Error("NGE_getParam failed to transmit getParam: retVal  ", retVal);
            throw new OperationFailureException("GetParam - Failed to transmit getParam.", retVal);
         }

         logger.Error("End - NGE_getParam");
      }

      /// <summary>
      /// Returns the transmit status of the reboot command directly. No reply is dequeued or
      /// checked, and this method throws nothing of its own for a failed send.
      /// </summary>
      public NGE_API_STATUS NGE_reboot()
      {
         logger.Info("Begin - NGE_reboot");

         rx.ClearSyncQueue();

         return tx.txRebootCmd();
      }

      /// <summary>
      /// The status returned by txResetdbCmd is discarded, and no reply is awaited.
      /// </summary>
      public void NGE_Resetdb()
      {
         tx.txResetdbCmd();
      }

      /// <summary>
      /// Fills the caller's ReleaseVersion from the constants (2.2.8, flag 12) without device
      /// traffic. A null argument raises NullReferenceException on the first assignment, which the
      /// catch wraps as OperationFailureException with NGE_API_ERROR.
      /// </summary>
      public void NGE_getAPIVerNum(ReleaseVersion releaseVersion)
      {
         logger.Info("Begin - NGE_getAPIVerNum");

         try
         {
            releaseVersion.major = API_MAJOR_NO;
            releaseVersion.minor = API_MINOR_NO;
            releaseVersion.build = API_BUILD_NO;
            releaseVersion.flag = API_FLAG;
         }
         catch (Exception e)
         {
            logger.Error("NGE_getAPIVerNum failed with Error: ", e.Message);
            throw new OperationFailureException("NGE_getAPIVerNum - Failed With Error :" + e.Message, NGE_API_STATUS.NGE_API_ERROR);
         }

         logger.Info("End - NGE_getAPIVerNum");
      }

      /// <summary>
      /// Starts inventory. Both queues are flushed, the start command is sent, and
      /// INVENTORY_START_EVENT is raised when the send reports success. No ACK is read. A
      /// non-success transmit status returns without an event and without an exception.
      /// </summary>
      public void NGE_start()
      {
         logger.Info("Begin - NGE_start");
         NGE_API_STATUS txstatus;

         try
         {
            // Both queues are emptied, not only the sync queue, so asynchronous packets left over
            // from an earlier run are dropped before new ones arrive.
            rx.ClearSyncQueue(); rx.ClearASyncQueue();//flushout rx Q
            //Transmit NGE_start to HAMXP
            txstatus = tx.txStartCmd();

            logger.Info("NGE_start : transmitted.");

            //Trigger event for start notification
            if (NGE_API_STATUS.NGE_API_STATUS_SUCCESS == txstatus)
            {
               StatusEventArgs args = new StatusEventArgs(STATUS_EVENT_TYPE.INVENTORY_START_EVENT);

               if (StatusNotify != null)
               {
                  // The handler runs inside the try. An exception thrown by a subscriber is
                  // therefore reported as a failure to transmit start, even though the command was
                  // already sent.
                  StatusNotify(null, args);
               }
               logger.Info("COMMANDS : INVENTORY_START_EVENT");
            }
         }
         catch (Exception e)
         {
            logger.Info("End - NGE_start : Failed to transmit NGE start:" + e.Message);
            throw new OperationFailureException("Failed to transmit NGE start:" + e.Message,
                           NGE_API_STATUS.NGE_API_ERROR);
         }

         logger.Info("End - NGE_start");
      }

      /// <summary>
      /// Stops inventory and waits for its ACK, checked with code 8. On success the method sleeps
      /// 10 ms, raises INVENTORY_STOP_EVENT, then sleeps a further 400 ms. A successful call
      /// therefore blocks for at least 410 ms on top of the round trip.
      /// </summary>
      public void NGE_stop()
      {
         logger.Info("Begin - NGE_stop");

         NGE_packet_s packet = new NGE_packet_s();

         rx.ClearSyncQueue();  // Clear Packet Queue

         //transmit Stop command to HAMXP
         NGE_API_STATUS retVal = tx.txStopCmd();

         logger.Info("NGE_stop txStopCmd: retVal ", retVal);

         if (retVal == NGE_API_STATUS.NGE_API_STATUS_SUCCESS)
         {
            //Get response packet to calling command out of the RX sync Queue. 
            packet = rx.DequeueNextSyncPacket(DateTime.Now);

            logger.Info("NGE_stop rx.DequeueNextSyncPacket: retVal ", retVal);

            if (packet != null)
            {
               //Check response packet to see if its ACK.
               retVal = nUtil.checkACK(8, packet);

               logger.Info("NGE_stop checkACK: retVal ", retVal);
               if (retVal == NGE_API_STATUS.NGE_API_STATUS_SUCCESS)
               {
                  StatusEventArgs args = new StatusEventArgs(STATUS_EVENT_TYPE.INVENTORY_STOP_EVENT);
                  System.Threading.Thread.Sleep(10); // Give time for any buffered tags to be handled before raising inventory stop
                  //Notify Stop subscribers
                  if (StatusNotify != null)
                  {
                     StatusNotify(null, args);
                  }

                  logger.Info("NGE_stop : INVENTORY_STOP_EVENT");
                  // This wait comes after subscribers have been notified, so handlers see the stop
                  // event before the caller regains control and can send its next command.
                  Thread.Sleep(400);
               }
               else
               {
                  throw new OperationFailureException("ACK Error.", retVal);
               }
            }
            else
            {
               logger.Error("NGE_stop Failed to get response for command: retVal ", NGE_API_STATUS.NGE_API_ERROR_GET_ERROR);
               throw new OperationFailureException("NGE Stop - Failed to get response.", NGE_API_STATUS.NGE_API_ERROR_GET_ERROR);
            }

         }
         else
         {
            logger.Error("NGE_stop - Failed to transmit: retVal ", retVal);
            throw new OperationFailureException("NGE Stop - Failed to transmit.", retVal);
         }

         logger.Info("End - NGE_stop");
      }

      /// <summary>
      /// Uses the same send, dequeue and ACK sequence as NGE_stop, but with ACK code 6 and without
      /// an event or any delay. Success is signalled only by returning without an exception.
      /// </summary>
      public void NGE_pause()
      {
         NGE_packet_s packet = new NGE_packet_s();

         logger.Info("Begin - NGE_pause");

         rx.ClearSyncQueue();  //Clear Packet Queue

         //transmit pause command to HAMXP
         NGE_API_STATUS retVal = tx.txPauseCmd();

         logger.Info("NGE_pause txStopCmd: retVal ", retVal);

         if (retVal == NGE_API_STATUS.NGE_API_STATUS_SUCCESS)
         {
            //Get response packet to calling command out of the RX sync Queue. 
            packet = rx.DequeueNextSyncPacket(DateTime.Now);

            logger.Info("NGE_pause rx.DequeueNextSyncPacket: retVal ", retVal);

            if (packet != null)
            {
               //Check response packet to see if its ACK.
               retVal = nUtil.checkACK(6, packet);

               logger.Info("NGE_pause checkACK: retVal ", retVal);
               if (retVal != NGE_API_STATUS.NGE_API_STATUS_SUCCESS)
               {
                  throw new OperationFailureException("NGE Pause - ACK Error.", retVal);
               }
            }
            else
            {
               retVal = NGE_API_STATUS.NGE_API_ERROR_RECEIVE_TIMEOUT;
               logger.Error("NGE_pause Failed to get response for command: retVal ", NGE_API_STATUS.NGE_API_ERROR_GET_ERROR);
               throw new OperationFailureException("NGE Pause - Failed to get response.", NGE_API_STATUS.NGE_API_ERROR_GET_ERROR);
            }
         }
         else
         {
            logger.Error("NGE_pause Failed to transmit: retVal ", retVal);
            throw new OperationFailureException("NGE Pause - Failed to transmit.", retVal);
         }
         logger.Info("End - NGE_pause");
      }

      /// <summary>
      /// Mirrors NGE_pause, using txResumeCmd and ACK code 7. No status event is raised.
      /// </summary>
      public void NGE_resume()
      {
         NGE_packet_s packet = new NGE_packet_s();
         logger.Info("Begin - NGE_resume");

         rx.ClearSyncQueue();  // Clear Packet Queue

         //transmit Resume command to HAMXP
         NGE_API_STATUS retVal = tx.txResumeCmd();

         logger.Info("NGE_resume txStopCmd: retVal ", retVal);

         if (retVal == NGE_API_STATUS.NGE_API_STATUS_SUCCESS)
         {
            //Get response packet to calling command out of the RX sync Queue. 
            packet = rx.DequeueNextSyncPacket(DateTime.Now);

            logger.Info("NGE_resume rx.DequeueNextSyncPacket: retVal ", retVal);

            if (packet != null)
            {
               //Check response packet to see if its ACK.
               retVal = nUtil.checkACK(7, packet);

               logger.Info("NGE resume - checkACK: retVal ", retVal);
               if (retVal != NGE_API_STATUS.NGE_API_STATUS_SUCCESS)
               {
                  throw new OperationFailureException("NGE resume - ACK Error.", retVal);
               }
            }
            else
            {
               logger.Error("NGE_resume Failed to get response for command: retVal ", NGE_API_STATUS.NGE_API_ERROR_GET_ERROR);
               throw new OperationFailureException("NGE resume - Failed to get response.", NGE_API_STATUS.NGE_API_ERROR_GET_ERROR);
            }
         }
         else
         {
            logger.Error("NGE_resume Failed to get response for command: retVal ", retVal);
            throw new OperationFailureException("NGE Resume - Failed to transmit command.", retVal);
         }
         logger.Info("End - NGE_resume");
      }

      /// <summary>
      /// Writes a non-volatile parameter. formatNVMParamToPayload builds the bytes, txSetNVMCmd
      /// sends them, and the single reply must pass checkACK with code 3. Formatting runs before
      /// the queue is cleared, and the queue is cleared even when formatting fails and the method
      /// then throws.
      /// </summary>
      public void NGE_setNVMParam(UInt16 paramID, Object paramValue)
      {
         NGE_API_STATUS retVal = NGE_API_STATUS.NGE_API_STATUS_SUCCESS;

         NGE_packet_s packet = new NGE_packet_s();
         List<byte> payload = new List<byte>();
         logger.Info("Begin - NGE_setNVMParam : paramID " + paramID.ToString());

         retVal = formatNVMParamToPayload(payload, paramID, paramValue);

         logger.Info("NGE_setNVMParam formatNVMParamToPayload : retVal  ", retVal);

         rx.ClearSyncQueue();//Clear out any lingering stuff

         if (retVal == NGE_API_STATUS.NGE_API_STATUS_SUCCESS)
         {
            retVal = tx.txSetNVMCmd(payload);

            logger.Info("NGE_setNVMParam txSetNVMCmd : retVal  ", retVal);
         }
         else
         {
            logger.Error("NGE_setNVMParam. Failed to format parameter payload. Status  ", retVal);
            throw new OperationFailureException("SetNVMParam - Failed to format parameter payload.", retVal);
         }

         //If we didn't already return from the above error, capture response here
         if (retVal == NGE_API_STATUS.NGE_API_STATUS_SUCCESS)
         {
            packet = rx.DequeueNextSyncPacket(DateTime.Now);

            if (packet != null)
            {
               //Validate packet to ensure its an ACK
               retVal = nUtil.checkACK(3, packet);
               logger.Info("NGE_setNVMParam checkACK : retVal", retVal);
               if (retVal != NGE_API_STATUS.NGE_API_STATUS_SUCCESS)
               {
                  throw new OperationFailureException("SetNVMParam - ACK Error.", retVal);
               }
            }
            else
            {
               logger.Info("NGE_setNVMParam - Failed to get response.: retVal", NGE_API_STATUS.NGE_API_ERROR_GET_ERROR);
               throw new OperationFailureException("SetNVMParam - Failed to get response.", NGE_API_STATUS.NGE_API_ERROR_GET_ERROR);
            }
         }
         else
         {
            logger.Error("NGE_setNVMParam : Failed to transmit set param command: retVal ", retVal.ToString());
            throw new OperationFailureException("SetNVMParam - Failed to transmit command", retVal);
         }
         logger.Info("End - NGE_setNVMParam: retVal  ", retVal);
      }

      /// <summary>
      /// Reads a non-volatile parameter with the same two-packet exchange as NGE_getParam. A
      /// type-2065 response echoing the ID is parsed by formatPayloadToNVMParam, then an ACK is
      /// checked with code 4.
      /// </summary>
      public void NGE_getNVMParam(UInt16 paramID, Object paramValue)
      {
         NGE_API_STATUS retVal = NGE_API_STATUS.NGE_API_STATUS_SUCCESS;

         logger.Info("Begin - NGE_getNVMParam : paramID ", paramID);

         retVal = tx.txGetNVMCmd(paramID);

         logger.Info("NGE_getNVMParam : after txGetNVMCmd : retVal ", retVal);

         if (retVal == NGE_API_STATUS.NGE_API_STATUS_SUCCESS)
         {
            //Dequeue response
            NGE_packet_s packet = rx.DequeueNextSyncPacket(DateTime.Now);
            // A missing response throws here, before the type check. The remaining checks run in
            // the same order as in NGE_getParam.
            if (packet == null)
            {
               logger.Error("GE_getNVMParam : Failed to get response for command. Status ", NGE_API_STATUS.NGE_API_ERROR_GET_ERROR);
               throw new OperationFailureException("GetNVMParam - Failed to get response.", NGE_API_STATUS.NGE_API_ERROR_GET_ERROR);
            }
            //Check response to see if its getNVMParam response
            if (packet.type == 2065)
            {
               //Check if param ID recived matches the param ID transmitted
               int byteIndex = 0;
               // The echoed ID is big-endian, as in NGE_getParam. 1025 arrives as 0x04, 0x01, and
               // 256 * 4 + 1 = 1025.
               if ((UInt16)((256 * (packet.payload[byteIndex++]) + packet.payload[byteIndex++])) == paramID)
               {
                  // formatPayloadToNVMParam returns success on every path. Bad input from it
                  // therefore shows up as an exception from a cast or a payload index, not as a
                  // status for the branch below.
                  retVal = formatPayloadToNVMParam(packet, paramID, paramValue);

                  logger.Info("NGE_getNVMParam : after formatPayloadToNVMParam retVal  ", retVal);

                  //check for Ack from HAMXP
                  NGE_packet_s ackPacket = rx.DequeueNextSyncPacket(DateTime.Now);

                  logger.Info("NGE_getNVMParam : after GetNextSyncPacket retVal  ", retVal);

                  if (ackPacket != null)
                  {
                     if (retVal == NGE_API_STATUS.NGE_API_STATUS_SUCCESS)
                     {
                        retVal = nUtil.checkACK(4, ackPacket);
                        logger.Info("End - NGE_getNVMParam : after checkACK retVal  ", retVal);
                        if (retVal != NGE_API_STATUS.NGE_API_STATUS_SUCCESS)
                        {
                           throw new OperationFailureException("GetNVMParam - ACK Error.", retVal);
                        }
                     }
                     else
                     {
                        logger.Error("NGE_getNVMParam :  Error parsing parameter from response payload.:", retVal);
                        throw new OperationFailureException("GetNVMParam - Error parsing parameter from response payload.", retVal);
                     }
                  }
                  else
                  {
                     logger.Info("NGE_getNVMParam :  Failed to get ACK :" + retVal);
                     throw new OperationFailureException("GetNVMParam - Failed to get ACK", NGE_API_STATUS.NGE_API_ERROR_GET_ERROR);
                  }
               }
               else
               {
                  logger.Error("NGE_getNVMParam : Unexpected parameter. Status  ", NGE_API_STATUS.NGE_API_ERROR_GET_ERROR);
                  throw new OperationFailureException("GetNVMParam - Param ID mismatch.", NGE_API_STATUS.NGE_API_ERROR_GET_ERROR);
               }

            }
            else
            {
               logger.Error("NGE_getNVMParam : Unexpected response. Status  ", NGE_API_STATUS.NGE_API_ERROR_GET_ERROR);
               throw new OperationFailureException("GetNVMParam - Wrong response.", NGE_API_STATUS.NGE_API_ERROR_GET_ERROR);
            }
         }
         else
         {
            logger.Error("NGE_getNVMParam : Failed to get response for command. Status  ", retVal);
            throw new OperationFailureException("GetNVMParam - Failed to transmit command.", retVal);
         }
      }
     
      /// <summary>
      /// Runs NGE_fwLoadBegin and only logs the status it returns. Nothing is thrown or raised when
      /// the begin fails.
      /// </summary>
      public void NGE_fwUpdate_fast(string filename)
      {
         logger.Info("Begin - NGE_fwUpdate_fast : paramID ");

         NGE_API_STATUS retVal = NGE_fwLoadBegin();
         logger.Info("NGE_fwUpdate_fast NGE_fwLoadBegin: retVal(%d)", retVal);

         if (retVal == NGE_API_STATUS.NGE_API_STATUS_SUCCESS)
         {

            logger.Info("NGE_fwUpdate_fast fwLoadCont_kickoff: retVal(%d)", retVal);
         }


         logger.Info("End - NGE_fwUpdate_fast: retVal(%d)", retVal);
      }
      /// <summary>
      /// UpdateStatusNotify receives a status on both paths: Update_Begin_Failure if begin fails,
      /// otherwise the result of DatFileFwUpdate.Start.
      /// </summary>
      public void NGE_fwUpdateDatFile(string filename)
      {
         byte status = 0;
         //Call fwLoadBegin prior to fwLoadCont
         NGE_API_STATUS retVal = NGE_fwLoadBegin();
         logger.Info("Begin - NGE_fwUpdate");

         //NGE_fwLoadBegin is not successful then assign Update-Begin-failure to status
         if (retVal != NGE_API_STATUS.NGE_API_STATUS_SUCCESS)
         {
            status = (byte)FWUpdateAPIStatus.Update_Begin_Failure;
            logger.Error("NGE_fwUpdate Failed to Begin update: Status(%d)", retVal);
         }
         else//NGE_fwLoadBegin is successful and fwLoadCont will try to complete the end to end update
         {
            // The update object receives the same rx/tx pair, the transport's Connection, and the
            // progress and message delegates as they stand now. This method does not continue
            // until Start has returned the status byte raised below.
            DatFileFwUpdate datFileUpdate = new DatFileFwUpdate(this.rx, this.tx, tx.Connection, filename, UpdateProgressNotify, UpdateMessagesNotify);
            status = datFileUpdate.Start();
         }

         if (UpdateStatusNotify != null)
         {
            UpdateStatusNotify(null, status);
         }
      }

      /// <summary>
      /// Same behaviour as NGE_fwUpdate_fast: only the begin step runs, and its status is logged.
      /// </summary>
      public void NGE_fwUpdate(string filename)
      {
         NGE_API_STATUS retVal = NGE_fwLoadBegin();


         logger.Info("Begin - NGE_fwUpdate");

         if (retVal == NGE_API_STATUS.NGE_API_STATUS_SUCCESS)
         {

            logger.Info("NGE_fwUpdate fwLoadCont_kickoff: retVal(%d)", retVal);
         }


         logger.Info("End - NGE_fwUpdate: retVal(%d)", retVal);
      }

      /// <summary>
      /// First step shared by the firmware update methods. Both queues are flushed, command code
      /// 2064 is sent with no payload, and the single reply is checked with ACK code 16. Unlike the
      /// public commands, this method does not throw for these failures. It returns the status, and
      /// NGE_API_ERROR_GET_ERROR stands for a missing reply.
      /// </summary>
      private NGE_API_STATUS NGE_fwLoadBegin()
      {
         logger.Info("Begin - NGE_fwLoadBegin");

         rx.ClearASyncQueue();
         rx.ClearSyncQueue();

         //transmit UPDATE BEGIN XCMD to HAMXP
         NGE_API_STATUS retVal = tx.WriteCmd(2064, null);

         logger.Info("NGE_fwLoadBegin txCmd: retVal(%d)", retVal);

         if (retVal == NGE_API_STATUS.NGE_API_STATUS_SUCCESS)
         {
            //Dequeue response
            NGE_packet_s packet = rx.DequeueNextSyncPacket(DateTime.Now);

            logger.Info("NGE_fwLoadBegin DequeueNextSyncPacket: retVal :" + retVal.ToString());
            if (packet == null)
            {
               logger.Error("NGE_fwLoadBegin : Failed to get response for command. Status : ", NGE_API_STATUS.NGE_API_ERROR_GET_ERROR);
               retVal = NGE_API_STATUS.NGE_API_ERROR_GET_ERROR;
            }

            logger.Info("NGE_fwLoadBegin : after DequeueNextSyncPacket retVal  ", retVal);

            if (packet != null)
            {
               retVal = nUtil.checkACK(16, packet);
               logger.Info("End - NGE_fwLoadBegin : after checkACK retVal  ", retVal);

            }
         }
         else
         {
            logger.Error("NGE_fwLoadBegin: Failed to transmit command. Status:" + retVal.ToString());
         }

         logger.Error("End - NGE_fwLoadBegin: retVal :" + retVal.ToString());
         return retVal;
      }

      /// <summary>
      /// Fills paramValue from an NVM get response, reading from payload index 2. The ID sets both
      /// the byte layout and the runtime type paramValue must have, and a mismatched type throws
      /// InvalidCastException. An unknown ID falls to default and leaves paramValue untouched.
      /// </summary>
      private NGE_API_STATUS formatPayloadToNVMParam(NGE_packet_s packet, UInt16 paramID, Object paramValue)
     {
        int byteIndex = 2; //Discard param ID and err code

        switch (paramID)
        {
          case (CMDNVMParams.REGULATOR_REGION):
            // regionIdx is two bytes wide. The single-byte IDs below read payload[2] without
            // advancing the index, because no field follows them.
            RegulatorRegion temp = (RegulatorRegion)paramValue;
            temp.regionIdx = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
            break;

          // These numbered IDs and the named single-byte cases below all share one layout: one
          // byte at index 2 stored in Value.value. A change to that layout has to be repeated in
          // each label group.
          case 1025:
          case 1034:
          case 1035:
            ((Value)paramValue).value = packet.payload[byteIndex];
            break;
          case (CMDNVMParams.REGULATOR_REGION_ENABLE):
            ((Value)paramValue).value = packet.payload[byteIndex];
            break;
          case (CMDNVMParams.PERFORMANCE_LEVEL):
            ((Value)paramValue).value = packet.payload[byteIndex];
            break;
          case (CMDNVMParams.DHIP):
            ((Value)paramValue).value = packet.payload[byteIndex];
            break;
          case (CMDNVMParams.DIP_FWD):
            ((Value)paramValue).value = packet.payload[byteIndex];
            break;
          case (CMDNVMParams.DIP_REV):
            ((Value)paramValue).value = packet.payload[byteIndex];
            break;
          case (CMDNVMParams.PWR_LOSS_CABLE):
            ((Value)paramValue).value = packet.payload[byteIndex];
            break;

          //4 byte params
          case 1038:
          // The IDs in this group read a 32-bit value into ValueObject.Uint32Value.
          // formatNVMParamToPayload has no case for them, so NGE_setNVMParam rejects them with
          // UNSUPPORTED_PARAMID.
          case 1039:
          case 1040:
          case 1041:
          case 1043:
          case 1044:
            ((ValueObject)paramValue).Uint32Value = nUtil.readIn32BitValue(packet.payload, ref byteIndex);
            break;
          // Two bytes are read and stored widened into Uint32Value. The set path for these IDs
          // expects a boxed UInt16 instead of a ValueObject.
          case (CMDNVMParams.DIL_CPLD_VERSION):
          case (CMDNVMParams.HAMXP_BOARD_TYPE):
            ((ValueObject)paramValue).Uint32Value = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
            break;

          // Reads 32 bits into UserNVM.value. The set path for the same ID takes a boxed UInt32,
          // so get and set need different argument types.
          case CMDNVMParams.REGULATOR_PARMS:
            ((UserNVM)paramValue).value = nUtil.readIn32BitValue(packet.payload, ref byteIndex);
            break;

          // Two bytes widened into Uint32Value. The matching set case takes a boxed UInt16 and
          // writes it high byte first.
          case 1280:
          case 1281:
          case 1282:
          case 1283:
            ((ValueObject)paramValue).Uint32Value = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
            break;

          // The GPIO layouts match those of the same IDs in formatPayloadToParam. GPIO_START is a
          // mask byte followed by two 16-bit hold times, five bytes in all.
          case GPIOParams.GPIO_DIR:
            ((GpioDir)paramValue).gpioDir = packet.payload[byteIndex++];
            break;
          case GPIOParams.GPIO_READ_WRITE:
            ((GpioReadWrite)paramValue).GpioRdWrt = packet.payload[byteIndex++];
            break;
          case GPIOParams.GPIO_START:
            GPIOStart gpioStart = (GPIOStart)paramValue;
            gpioStart.GpioBitMask = packet.payload[byteIndex++];
            gpioStart.Gpio1HoldTime = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
            gpioStart.Gpio2HoldTime = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
            break;

          // An unknown ID reads nothing and still returns success. The caller cannot distinguish
          // it from a parsed value.
          default:
            break;
        }

        return NGE_API_STATUS.NGE_API_STATUS_SUCCESS;
     }

      /// <summary>
      /// Fills paramValue from a get response, starting at payload index 2, with the layout chosen
      /// by paramID. Case labels are matched first. Any other ID goes to default, where a chain of
      /// ranges picks a structure, and IDs outside every range are copied raw into a byte array.
      /// paramValue must have the runtime type its branch casts to. A payload that is too short
      /// throws rather than returning a status. Four length guards return GET_ERROR, and every
      /// other path returns success.
      /// </summary>
      private NGE_API_STATUS formatPayloadToParam(NGE_packet_s packet, UInt16 paramID, Object paramValue)
      {
         int byteIndex = 2; //Discard param ID and err code

         switch (paramID)
         {
            case 1:
               ReleaseVersion releaseVersion = (ReleaseVersion)paramValue;
               // Four single bytes, in the order major, minor, build, flag.
               releaseVersion.major = packet.payload[byteIndex++];
               releaseVersion.minor = packet.payload[byteIndex++];
               releaseVersion.build = packet.payload[byteIndex++];
               releaseVersion.flag = packet.payload[byteIndex++];
               break;
            case 19:
               string serialNumber = "";
               PixieModelInfo serialInfo = (PixieModelInfo)paramValue;
               // Text IDs 19, 14, 13 and 15 take every byte from index 2 to the end of the
               // payload, one char per byte via Convert.ToChar. The string length is therefore the
               // payload length minus 2, and any padding bytes become characters in the string.
               for (int i = 2; i < packet.payload.Length; i++)
               {
                  serialNumber = serialNumber + Convert.ToChar(packet.payload[i]).ToString();
               }
               serialInfo.SerialNumber = serialNumber;
               break;
            // Reads a 32-bit value. The set case for 17 takes a boxed UInt32 and writes it by
            // hand, high byte first.
            case 17:
               ((PixieModelInfo)paramValue).NumOfAntennas = nUtil.readIn32BitValue(packet.payload, ref byteIndex);
               break;
            case 14:
               string modelName = "";
               PixieModelInfo modelNameInfo = (PixieModelInfo)paramValue;
               for (int i = 2; i < packet.payload.Length; i++)
               {
                  modelName = modelName + Convert.ToChar(packet.payload[i]).ToString();
               }
               modelNameInfo.ModelName = modelName;
               break;
            case 13:
               string modelInfoText = "";
               PixieModelInfo modelInfo = (PixieModelInfo)paramValue;
               for (int i = 2; i < packet.payload.Length; i++)
               {
                  modelInfoText = modelInfoText + Convert.ToChar(packet.payload[i]).ToString();
               }
               modelInfo.ModelInfo = modelInfoText;
               break;
            case 15:
               string revStr = "";
               PixieModelInfo revInfo = (PixieModelInfo)paramValue;
               for (int i = 2; i < packet.payload.Length; i++)
               {
                  revStr = revStr + Convert.ToChar(packet.payload[i]).ToString();
               }
               revInfo.RevStr = revStr;
               break;
            // Three single bytes, the same order formatParamToPayload writes for 4349.
            case 4349:
               ReportFilterRssi rssiFilter = (ReportFilterRssi)paramValue;
               rssiFilter.Enable = packet.payload[byteIndex++];
               rssiFilter.RSSI_thresholdA = packet.payload[byteIndex++];
               rssiFilter.RSSI_thresholdB = packet.payload[byteIndex++];
               break;
            case 2:
               byte[] rawBytes = (byte[])paramValue;
               // Copies packet.length bytes starting after the echoed ID. rawBytes must hold at
               // least packet.length elements, and the payload at least packet.length + 2.
               for (int i = 0; i < packet.length; i++)
               {
                  rawBytes[i] = packet.payload[byteIndex++];
               }
               break;
            case 3:
               ((ValueObject)paramValue).Uint64Value = nUtil.readIn64BitValue(packet.payload, ref byteIndex);
               break;
            case 5:
               // Thirteen bytes: a 4-byte time, 2-byte loops, 2-byte tag count, 1-byte GPIO mask
               // and two 2-byte hold times. This is the order formatParamToPayload writes for ID
               // 5.
               PerRadioStop perRadioStop = (PerRadioStop)paramValue;
               perRadioStop.time = nUtil.readIn32BitValue(packet.payload, ref byteIndex);
               perRadioStop.olioLoops = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
               perRadioStop.tagCount = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
               perRadioStop.gpioBitMask = packet.payload[byteIndex++];
               perRadioStop.gpio1HoldTime = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
               perRadioStop.gpio2HoldTime = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
               break;
            // All six IDs read a 32-bit value. On the set side only 9 has its own case, and 51201
            // to 51205 fall outside every set range, so they come back UNSUPPORTED_PARAMID.
            case 9:
            case 51201:
            case 51202:
            case 51203:
            case 51204:
            case 51205:
               ((ValueObject)paramValue).Uint32Value = nUtil.readIn32BitValue(packet.payload, ref byteIndex);
               break;
            // This group and the next have the same one-byte body. On the set side, all of these
            // IDs share one case that unboxes a byte.
            case 4331:
            case 4332:
            case 4333:
            case 4336:
            case 4348:
               ((ValueObject)paramValue).ByteValue = packet.payload[byteIndex++];
               break;
            case 10:
            case 2182:
            case 2183:
            case 4343:
            case 4344:
            case 4347:
            case 57344:
               ((ValueObject)paramValue).ByteValue = packet.payload[byteIndex++];
               break;
            // Cases 6 and 7 each read a 16-bit value into their own wrapper type. Neither ID has a
            // set case.
            case 6:
               ((RFVersion)paramValue).rfv = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
               break;
            case 7:
               ((DigBoardV)paramValue).Dbv = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
               break;
            // Two bytes widened into Uint32Value.
            case 8:
               ((ValueObject)paramValue).Uint32Value = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
               break;
            // Six bytes: enable, global-or-per-olio flag and a 32-bit duration, matching the set
            // layout for 4351.
            case 4351:
               ReportFilterLastReport lastReport = (ReportFilterLastReport)paramValue;
               lastReport.Enable = packet.payload[byteIndex++];
               lastReport.GlobalOrPerOlio = packet.payload[byteIndex++];
               lastReport.Duration = nUtil.readIn32BitValue(packet.payload, ref byteIndex);
               break;
            case GPIOParams.GPIO_DIR:
               ((GpioDir)paramValue).gpioDir = packet.payload[byteIndex++];
               break;
            case GPIOParams.GPIO_READ_WRITE:
               ((GpioReadWrite)paramValue).GpioRdWrt = packet.payload[byteIndex++];
               break;
            case GPIOParams.GPIO_START:
               GPIOStart temp = (GPIOStart)paramValue;
               temp.GpioBitMask = packet.payload[byteIndex++];
               temp.Gpio1HoldTime = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
               temp.Gpio2HoldTime = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
               break;
            // 57345 is matched here before the default range 57346–58369, which fills only
            // EntriesUsed. This case also reads EntriesRemaining.
            case 57345:
               DBState dbState = (DBState)paramValue;
               dbState.EntriesUsed = nUtil.readIn32BitValue(packet.payload, ref byteIndex);
               dbState.EntriesRemaining = nUtil.readIn32BitValue(packet.payload, ref byteIndex);
               break;
            // Two 16-bit values in the same order the set path writes them.
            case 2179:
               RegOnOff regOnOff = (RegOnOff)paramValue;
               regOnOff.MsMaxOnTime = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
               regOnOff.MsMinOffTime = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
               break;
            // The threshold is signed. A raw 0xFFB0 (65456) becomes -80 through the short cast,
            // and the set path casts it back to ushort, which sends the same two bytes.
            case 2180:
               RegLBT regLBT = (RegLBT)paramValue;
               regLBT.typeLBT = packet.payload[byteIndex++];
               regLBT.thrshldLBT = (short)nUtil.readIn16BitValue(packet.payload, ref byteIndex);
               regLBT.filterBWIdx = packet.payload[byteIndex++];
               regLBT.measurementTime_ms = packet.payload[byteIndex++];
               break;
            case 2181:
               ((HopLogic)paramValue).Hoplogic = packet.payload[byteIndex++];
               break;
            // A 16-bit sample count followed by two single bytes, four bytes in all, mirroring the
            // set layout.
            case 61442:
               SpecAN specAN = (SpecAN)paramValue;
               specAN.num_RSSI_samp = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
               specAN.num_meas_iter = packet.payload[byteIndex++];
               specAN.filterBWIdx = packet.payload[byteIndex++];
               break;
            // Two bytes then a 16-bit power value, as written by the set case for 4342.
            case 4342:
               DynamicPwrOPT dynamicPwr = (DynamicPwrOPT)paramValue;
               dynamicPwr.enable = packet.payload[byteIndex++];
               dynamicPwr.session = packet.payload[byteIndex++];
               dynamicPwr.txPwr = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
               break;
            // Three single bytes, as written by the set case for 4346.
            case 4346:
               DetectThresh detectThresh = (DetectThresh)paramValue;
               detectThresh.noAutoChange = packet.payload[byteIndex++];
               detectThresh.scaleFactor = packet.payload[byteIndex++];
               detectThresh.scaleRShift = packet.payload[byteIndex++];
               break;
            // Two bytes widened into Uint32Value. The set case for these IDs takes a boxed ushort.
            case 4339:
            case 4340:
               ((ValueObject)paramValue).Uint32Value = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
               break;
            // Read as a signed 16-bit value, while the set case for 4345 unboxes a byte and writes
            // it widened. A round trip only preserves values from 0 to 255.
            case 4345:
               ((Value)paramValue).value = (short)nUtil.readIn16BitValue(packet.payload, ref byteIndex);
               break;
            case 8194:
               ((DutyCycle)paramValue).Percentage = packet.payload[byteIndex++];
               break;
            // Sensor readings are signed 16-bit, so 0xFF38 reads as -200.
            case 8448:
            case 8449:
            case 8456:
            case 8457:
               ((Sensor)paramValue).Measurement = (short)nUtil.readIn16BitValue(packet.payload, ref byteIndex);
               break;
            // Roll first, then pitch, each signed 16-bit.
            case 8464:
               SensorAcc sensorAcc = (SensorAcc)paramValue;
               sensorAcc.roll_measurement = (short)nUtil.readIn16BitValue(packet.payload, ref byteIndex);
               sensorAcc.pitch_measurement = (short)nUtil.readIn16BitValue(packet.payload, ref byteIndex);
               break;
            case 8705:
               ((MuxTest)paramValue).passfail = packet.payload[byteIndex++];
               break;
            // A pass/fail byte taken as a char, then three signed 16-bit power values, seven bytes
            // in all.
            case 8706:
               EchoTestData echoTest = (EchoTestData)paramValue;
               echoTest.Passfail = Convert.ToChar(packet.payload[byteIndex++]);
               echoTest.EcholessRevPwrTenths = (short)nUtil.readIn16BitValue(packet.payload, ref byteIndex);
               echoTest.MinEchoRevPwrTenths = (short)nUtil.readIn16BitValue(packet.payload, ref byteIndex);
               echoTest.MaxEchoRevPwrTenths = (short)nUtil.readIn16BitValue(packet.payload, ref byteIndex);
               break;
            case 8707:
               ((IntrfrTest)paramValue).present = Convert.ToChar(packet.payload[byteIndex++]);
               break;
            default:
               // The ranges are tested in this order and the first match wins. They do not overlap
               // one another, and an ID that has a case label above never reaches them.
               if (paramID > 1024 && paramID <= 2047)
               {
                  // Twenty-five bytes: enabled, tx and rx antennas, stop-condition type and value,
                  // tx power, a 32-bit select mask, inventory parameter index, a 64-bit access
                  // mask and a 16-bit index. This is the order formatParamToPayload writes them.
                  Olio olio = (Olio)paramValue;
                  olio.enabled = packet.payload[byteIndex++];
                  olio.virtTxAnt = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
                  olio.virtRxAnt = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
                  olio.stopCondType = packet.payload[byteIndex++];
                  olio.stopCondValue = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
                  olio.txPwr = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
                  olio.selectOpsBitMask = nUtil.readIn32BitValue(packet.payload, ref byteIndex);
                  olio.invParamIdx = packet.payload[byteIndex++];
                  olio.accessOpsBitMask = nUtil.readIn64BitValue(packet.payload, ref byteIndex);
                  olio.LPIdx = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
               }
               else if (paramID > 512 && paramID <= 544)
               {
                  // Only protocols 1 and 3 carry extra fields. For any other protocol only the two
                  // leading bytes are read. For protocol 3 the data words are stored by index, so
                  // accessOpBlockWrite.data must already be sized for wordCount entries.
                  InventoryOperation inventoryOp = (InventoryOperation)paramValue;
                  inventoryOp.enable = packet.payload[byteIndex++];
                  inventoryOp.protocol = packet.payload[byteIndex++];
                  if (inventoryOp.protocol == 1)
                  {
                     inventoryOp.configInfo.sel = packet.payload[byteIndex++];
                     inventoryOp.configInfo.session = packet.payload[byteIndex++];
                     inventoryOp.configInfo.target = packet.payload[byteIndex++];
                     inventoryOp.configInfo.initQ = packet.payload[byteIndex++];
                  }
                  else if (inventoryOp.protocol == 3)
                  {
                     inventoryOp.accessOpBlockWrite.membank = packet.payload[byteIndex++];
                     inventoryOp.accessOpBlockWrite.wordPointer = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
                     inventoryOp.accessOpBlockWrite.wordCount = packet.payload[byteIndex++];
                     for (int i = 0; i < inventoryOp.accessOpBlockWrite.wordCount; i++)
                     {
                        inventoryOp.accessOpBlockWrite.data[i] = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
                     }
                  }
               }
               else if (paramID >= 32 && paramID <= 95)
               {
                  ((PacketTypeBitMasks)paramValue).bitmask = nUtil.readIn32BitValue(packet.payload, ref byteIndex);
               }
               else if (paramID > 256 && paramID <= 288)
               {
                  // The first byte selects the structure. It is peeked without advancing the
                  // index, then read again as that structure's Enable. paramValue must match it:
                  // SelectOPs for 0 or 1, SelectChallenges for 2, SelectNxpBrandIds for 3. Any
                  // other first byte leaves paramValue untouched.
                  if (packet.payload[byteIndex] == 1)
                  {
                     SelectOPs selectOp = (SelectOPs)paramValue;
                     selectOp.Enable = packet.payload[byteIndex++];
                     selectOp.Target = packet.payload[byteIndex++];
                     selectOp.Action = packet.payload[byteIndex++];
                     selectOp.Membank = packet.payload[byteIndex++];
                     selectOp.Pointer = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
                     selectOp.Length = packet.payload[byteIndex++];
                     // Length is in bits and is rounded up to whole bytes. 12 bits gives 12 / 8 +
                     // 1 = 2 bytes, 16 bits gives exactly 2, and 0 gives none.
                     ushort maskLength = selectOp.Length;
                     if (maskLength % 8 != 0)
                     {
                        maskLength = (ushort)(maskLength / 8 + 1);
                     }
                     else
                     {
                        maskLength /= 8;
                     }
                     for (int i = 0; i < maskLength; i++)
                     {
                        // Add appends, so bytes already in Mask stay in front of the ones read
                        // here.
                        selectOp.Mask.Add(packet.payload[byteIndex++]);
                     }
                     selectOp.Truncate = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
                  }
                  else if (packet.payload[byteIndex] == 2)
                  {
                     SelectChallenges challenges = (SelectChallenges)paramValue;
                     challenges.Enable = packet.payload[byteIndex++];
                     challenges.IncRespLen = packet.payload[byteIndex++];
                     challenges.Immediate = packet.payload[byteIndex++];
                     challenges.CSI = packet.payload[byteIndex++];
                     challenges.Length = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
                     // The bit length is rounded up to bytes as for the select mask. Message is
                     // written by index, so it must already hold that many bytes.
                     ushort messageLength = challenges.Length;
                     if (messageLength % 8 != 0)
                     {
                        messageLength = (ushort)(messageLength / 8 + 1);
                     }
                     else
                     {
                        messageLength /= 8;
                     }
                     for (int i = 0; i < messageLength; i++)
                     {
                        challenges.Message[i] = packet.payload[byteIndex++];
                     }
                  }
                  else if (packet.payload[byteIndex] == 3)
                  {
                     SelectNxpBrandIds brandIds = (SelectNxpBrandIds)paramValue;
                     brandIds.Enable = packet.payload[byteIndex++];
                     brandIds.BrandID = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
                  }
                  else if (packet.payload[byteIndex] == 0)
                  {
                     ((SelectOPs)paramValue).Enable = packet.payload[byteIndex++];
                  }
               }
               else if (paramID >= 768 && paramID <= 832)
               {
                  // The layout is Enabled, the type, a type-specific body, then a one-byte
                  // criteria index and a 16-bit stop count. The trailer is read for every type,
                  // including 9, 10 and 50, which have no body, and types with no case.
                  AccessOperations accessOp = (AccessOperations)paramValue;
                  accessOp.Enabled = packet.payload[byteIndex++];
                  accessOp.AccessOpType = packet.payload[byteIndex++];
                  switch (accessOp.AccessOpType)
                  {
                     case 1:
                        accessOp.ReadStruct.membank = packet.payload[byteIndex++];
                        accessOp.ReadStruct.wordPointer = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
                        accessOp.ReadStruct.wordCount = packet.payload[byteIndex++];
                        accessOp.ReadStruct.wordCountExpected = packet.payload[byteIndex++];
                        break;
                     case 2:
                        accessOp.writeStruct.membank = packet.payload[byteIndex++];
                        accessOp.writeStruct.wordPointer = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
                        accessOp.writeStruct.data = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
                        break;
                     case 3:
                        accessOp.killStruct.password = nUtil.readIn32BitValue(packet.payload, ref byteIndex);
                        accessOp.killStruct.recom = packet.payload[byteIndex++];
                        break;
                     case 4:
                        accessOp.lockStruct.maskAction = nUtil.readIn32BitValue(packet.payload, ref byteIndex);
                        break;
                     case 5:
                        accessOp.accessStruct.password = nUtil.readIn32BitValue(packet.payload, ref byteIndex);
                        break;
                     case 6:
                        accessOp.blockWriteStruct.membank = packet.payload[byteIndex++];
                        accessOp.blockWriteStruct.wordPointer = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
                        accessOp.blockWriteStruct.wordCount = packet.payload[byteIndex++];
                        // The words are appended to data, after any values already held there.
                        for (int i = 0; i < accessOp.blockWriteStruct.wordCount; i++)
                        {
                           accessOp.blockWriteStruct.data.Add(nUtil.readIn16BitValue(packet.payload, ref byteIndex));
                        }
                        break;
                     case 11:
                        accessOp.multiWordWriteStruct.membank = packet.payload[byteIndex++];
                        accessOp.multiWordWriteStruct.wordPointer = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
                        accessOp.multiWordWriteStruct.wordCount = packet.payload[byteIndex++];
                        for (int i = 0; i < accessOp.multiWordWriteStruct.wordCount; i++)
                        {
                           accessOp.multiWordWriteStruct.data.Add(nUtil.readIn16BitValue(packet.payload, ref byteIndex));
                        }
                        break;
                     case 7:
                        accessOp.blockEraseStruct.membank = packet.payload[byteIndex++];
                        accessOp.blockEraseStruct.wordPointer = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
                        accessOp.blockEraseStruct.wordCount = packet.payload[byteIndex++];
                        break;
                     case 8:
                        accessOp.blockPermaLockStruct.readLock = packet.payload[byteIndex++];
                        accessOp.blockPermaLockStruct.membank = packet.payload[byteIndex++];
                        accessOp.blockPermaLockStruct.blockPointer = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
                        accessOp.blockPermaLockStruct.blockRange = packet.payload[byteIndex++];
                        // The mask words are stored by index, so mask must already hold blockRange
                        // entries.
                        for (int i = 0; i < accessOp.blockPermaLockStruct.blockRange; i++)
                        {
                           accessOp.blockPermaLockStruct.mask[i] = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
                        }
                        break;
                     case 12:
                        accessOp.authenticateStruct.senResp = packet.payload[byteIndex++];
                        accessOp.authenticateStruct.incRespLen = packet.payload[byteIndex++];
                        accessOp.authenticateStruct.respLength = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
                        accessOp.authenticateStruct.CSI = packet.payload[byteIndex++];
                        accessOp.authenticateStruct.length = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
                        // length is in bits and read in 32-bit words. For 80: 80 / 32 = 2 full
                        // words, and since 80 % 32 = 16 one more follows, 12 bytes in all. message
                        // needs length / 32 + 1 entries, 128 at the 4095 limit. A longer length
                        // returns GET_ERROR after the header fields are already stored.
                        if (accessOp.authenticateStruct.length > 4095)
                        {
                           return NGE_API_STATUS.NGE_API_ERROR_GET_ERROR;
                        }
                        for (int i = 0; i < accessOp.authenticateStruct.length / 32; i++)
                        {
                           accessOp.authenticateStruct.message[i] = nUtil.readIn32BitValue(packet.payload, ref byteIndex);
                        }
                        if (accessOp.authenticateStruct.length % 32 != 0)
                        {
                           accessOp.authenticateStruct.message[accessOp.authenticateStruct.length / 32] = nUtil.readIn32BitValue(packet.payload, ref byteIndex);
                        }
                        break;
                     case 13:
                        accessOp.readBufferStruct.wordPtr = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
                        accessOp.readBufferStruct.bitCount = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
                        break;
                     case 14:
                        accessOp.untraceableStruct.UserFlag = packet.payload[byteIndex++];
                        accessOp.untraceableStruct.EPC = packet.payload[byteIndex++];
                        accessOp.untraceableStruct.TID = packet.payload[byteIndex++];
                        accessOp.untraceableStruct.user = packet.payload[byteIndex++];
                        accessOp.untraceableStruct.range = packet.payload[byteIndex++];
                        break;
                     case 15:
                        // The body is a key ID, three 32-bit challenge words, two bytes, a 16-bit
                        // offset and two more bytes, 19 bytes in all.
                        accessOp.crypto10Struct.keyID = packet.payload[byteIndex++];
                        accessOp.crypto10Struct.iChallenge[0] = nUtil.readIn32BitValue(packet.payload, ref byteIndex);
                        accessOp.crypto10Struct.iChallenge[1] = nUtil.readIn32BitValue(packet.payload, ref byteIndex);
                        accessOp.crypto10Struct.iChallenge[2] = nUtil.readIn32BitValue(packet.payload, ref byteIndex);
                        accessOp.crypto10Struct.customData = packet.payload[byteIndex++];
                        accessOp.crypto10Struct.profile = packet.payload[byteIndex++];
                        accessOp.crypto10Struct.offset = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
                        accessOp.crypto10Struct.blockCount = packet.payload[byteIndex++];
                        accessOp.crypto10Struct.protMode = packet.payload[byteIndex++];
                        break;
                     case 49:
                        accessOp.NXPChangeConfigStruct.configBits = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
                        break;
                     case 51:
                        accessOp.NXPResetReadProtectStruct.password = nUtil.readIn32BitValue(packet.payload, ref byteIndex);
                        break;
                     case 52:
                        accessOp.NXPChangeEASStruct.setReset = packet.payload[byteIndex++];
                        break;
                     case 65:
                        accessOp.ImpinjQTStruct.readWrite = packet.payload[byteIndex++];
                        accessOp.ImpinjQTStruct.persistence = packet.payload[byteIndex++];
                        accessOp.ImpinjQTStruct.qtControl = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
                        break;
                     // These types have no body, so only the common trailer below is read for
                     // them.
                     case 9:
                     case 10:
                     case 50:
                        break;
                  }
                  accessOp.AccessCriteriaIdx = packet.payload[byteIndex++];
                  accessOp.AccessStopCount = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
               }
               else if (paramID > 896 && paramID <= 928)
               {
                  // Both filters are replaced with new CriteriaFilter objects, so any filters the
                  // caller set up are discarded. Each filter is a membank byte, a 16-bit pointer,
                  // a word count, WordCount mask words, WordCount pattern words and a match byte.
                  AccessCriteria criteria = (AccessCriteria)paramValue;
                  criteria.Enabled = packet.payload[byteIndex++];
                  criteria.Filter1 = new CriteriaFilter();
                  criteria.Filter1.Membank = packet.payload[byteIndex++];
                  criteria.Filter1.WordPointer = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
                  criteria.Filter1.WordCount = packet.payload[byteIndex++];
                  // The running size is 11 plus 4 per word, since each word brings a 2-byte mask
                  // and a 2-byte pattern. Filter1 with 2 words gives 19, and Filter2 with 3 more
                  // words gives 31. Going over 4096 returns GET_ERROR with the criteria partly
                  // filled.
                  int criteriaLength = 11 + 4 * criteria.Filter1.WordCount;
                  if (criteriaLength > 4096)
                  {
                     return NGE_API_STATUS.NGE_API_ERROR_GET_ERROR;
                  }
                  for (int i = 0; i < criteria.Filter1.WordCount; i++)
                  {
                     criteria.Filter1.Mask.Add(nUtil.readIn16BitValue(packet.payload, ref byteIndex));
                  }
                  for (int i = 0; i < criteria.Filter1.WordCount; i++)
                  {
                     criteria.Filter1.BitPattern.Add(nUtil.readIn16BitValue(packet.payload, ref byteIndex));
                  }
                  criteria.Filter1.Match_NonMatch = packet.payload[byteIndex++];
                  criteria.Filter2 = new CriteriaFilter();
                  criteria.Filter2.Membank = packet.payload[byteIndex++];
                  criteria.Filter2.WordPointer = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
                  criteria.Filter2.WordCount = packet.payload[byteIndex++];
                  criteriaLength += 4 * criteria.Filter2.WordCount;
                  if (criteriaLength > 4096)
                  {
                     return NGE_API_STATUS.NGE_API_ERROR_GET_ERROR;
                  }
                  for (int i = 0; i < criteria.Filter2.WordCount; i++)
                  {
                     criteria.Filter2.Mask.Add(nUtil.readIn16BitValue(packet.payload, ref byteIndex));
                  }
                  for (int i = 0; i < criteria.Filter2.WordCount; i++)
                  {
                     criteria.Filter2.BitPattern.Add(nUtil.readIn16BitValue(packet.payload, ref byteIndex));
                  }
                  criteria.Filter2.Match_NonMatch = packet.payload[byteIndex++];
               }
               else if (paramID >= 2049 && paramID <= 2175)
               {
                  // Seven bytes: an enable byte, a 32-bit frequency and a 16-bit maximum power.
                  Channel channel = (Channel)paramValue;
                  channel.Enable = packet.payload[byteIndex++];
                  channel.FreqkHz = nUtil.readIn32BitValue(packet.payload, ref byteIndex);
                  channel.MaxPwrValue = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
               }
               else if (paramID > 4096 && paramID <= 4106)
               {
                  ReportFilterID reportFilter = (ReportFilterID)paramValue;
                  reportFilter.Enable = packet.payload[byteIndex++];
                  reportFilter.StartIdx = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
                  reportFilter.LengthBits = nUtil.readIn16BitValue(packet.payload, ref byteIndex);
                  // LengthBits is rounded up to whole mask bytes as in the select case, and the
                  // bytes are appended to Mask.
                  ushort filterMaskLength = reportFilter.LengthBits;
                  if (filterMaskLength % 8 != 0)
                  {
                     filterMaskLength = (ushort)(filterMaskLength / 8 + 1);
                  }
                  else
                  {
                     filterMaskLength /= 8;
                  }
                  for (int i = 0; i < filterMaskLength; i++)
                  {
                     reportFilter.Mask.Add(packet.payload[byteIndex++]);
                  }
               }
               else if (paramID >= 57346 && paramID <= 58369)
               {
                  ((DBState)paramValue).EntriesUsed = nUtil.readIn32BitValue(packet.payload, ref byteIndex);
               }
               else if (paramID == 58624)
               {
                  ((ValueObject)paramValue).Uint32Value = nUtil.readIn32BitValue(packet.payload, ref byteIndex);
               }
               else if (paramID >= 4352 && paramID < 4608)
               {
                  // The list must start empty, because the count is read back as values[0]. A
                  // response with count 3 leaves [3, a, b, c]. A count above 161 returns GET_ERROR
                  // after the count has been added. The set path takes a ushort[] of the same
                  // count-first shape instead of a list.
                  List<ushort> values = (List<ushort>)paramValue;
                  values.Add(nUtil.readIn16BitValue(packet.payload, ref byteIndex));
                  if (values[0] > 161)
                  {
                     return NGE_API_STATUS.NGE_API_ERROR_GET_ERROR;
                  }
                  for (int i = 1; i < values[0] + 1; i++)
                  {
                     values.Add(nUtil.readIn16BitValue(packet.payload, ref byteIndex));
                  }
               }
               else if (paramID >= 8960 && paramID < 9087)
               {
                  // Fourteen 8-byte records (port, three signed 16-bit powers and a performance
                  // level) followed by a 32-bit frequency, 116 bytes after the ID. Each list gains
                  // 14 entries, appended after any it already held.
                  AAREchoResults echoResults = (AAREchoResults)paramValue;
                  for (int i = 0; i < 14; i++)
                  {
                     echoResults.port.Add(packet.payload[byteIndex++]);
                     echoResults.Ptx.Add((short)nUtil.readIn16BitValue(packet.payload, ref byteIndex));
                     echoResults.PrxBeforeEcho.Add((short)nUtil.readIn16BitValue(packet.payload, ref byteIndex));
                     echoResults.PrxAfterEcho.Add((short)nUtil.readIn16BitValue(packet.payload, ref byteIndex));
                     echoResults.performanceLevel.Add(packet.payload[byteIndex++]);
                  }
                  echoResults.freq = nUtil.readIn32BitValue(packet.payload, ref byteIndex);
               }
               else if (paramID >= 49168 && paramID < 49312)
               {
                  ((ValueObject)paramValue).Uint32Value = nUtil.readIn32BitValue(packet.payload, ref byteIndex);
               }
               else
               {
                  // The fallback for IDs outside every range. It copies packet.length bytes from
                  // index 2, like case 2, so paramValue must be a byte[] at least that long.
                  byte[] rawData = (byte[])paramValue;
                  for (int i = 0; i < packet.length; i++)
                  {
                     rawData[i] = packet.payload[i + 2];
                  }
               }
               break;
         }

         return NGE_API_STATUS.NGE_API_STATUS_SUCCESS;
      }

      /// <summary>
      /// Builds the payload for NGE_setNVMParam: two bytes of paramID, high byte first, then the
      /// value. Any ID without a case returns NGE_API_ERROR_UNSUPPORTED_PARAMID, and
      /// NGE_setNVMParam turns that into an exception before transmitting.
      /// </summary>
      private NGE_API_STATUS formatNVMParamToPayload(List<byte> payload, UInt16 paramID, Object paramValue)
     {
        NGE_API_STATUS retVal = NGE_API_STATUS.NGE_API_STATUS_SUCCESS;

        switch (paramID)
        {
          //1 byte
          case 1025:
          case 1034:
          case 1035:
          case 1037:
            // This is an unboxing cast, so paramValue must be a boxed ushort exactly; a boxed int
            // or byte throws InvalidCastException. The named cases below use Convert.ToUInt16,
            // which accepts any convertible number. Only the low byte is sent, so 300 (0x12C) goes
            // out as 0x2C, which is 44.
            ushort byteParam = (ushort)paramValue;

            // 1025 is 0x0401, so the header is 0x04 then 0x01.
            payload.Add((byte)((paramID & 0xFF00) >> 8));
            payload.Add((byte)(paramID & 0xFF));
            payload.Add((byte)(byteParam & 0xFF));
            break;

         case CMDNVMParams.REGULATOR_REGION:
            RegulatorRegion tempR = (RegulatorRegion)paramValue;

            payload.Add((byte)((paramID & 0xFF00) >> 8));
            payload.Add((byte)(paramID & 0xFF));
            // The cast to byte drops the upper bits, so the shifted high byte needs no mask.
            payload.Add((byte)(tempR.regionIdx >> 8));
            payload.Add((byte)(tempR.regionIdx & 0xFF));
            break;

          case CMDNVMParams.REGULATOR_REGION_ENABLE:
            // Convert.ToUInt16 throws OverflowException for values below 0 or above 65535, even
            // though only the low byte is sent.
            ushort regEna = Convert.ToUInt16(paramValue);

            payload.Add((byte)((paramID & 0xFF00) >> 8));
            payload.Add((byte)(paramID & 0xFF));
            payload.Add((byte)(regEna & 0xFF));
            break;
          case CMDNVMParams.PERFORMANCE_LEVEL:
            ushort perfLevel = Convert.ToUInt16(paramValue);

            payload.Add((byte)((paramID & 0xFF00) >> 8));
            payload.Add((byte)(paramID & 0xFF));
            payload.Add((byte)(perfLevel & 0xFF));
            break;
          case CMDNVMParams.DHIP:
            ushort dhip = Convert.ToUInt16(paramValue);

            payload.Add((byte)((paramID & 0xFF00) >> 8));
            payload.Add((byte)(paramID & 0xFF));
            payload.Add((byte)(dhip & 0xFF));
            break;
          case CMDNVMParams.DIP_FWD:
            ushort dipFwd = Convert.ToUInt16(paramValue);

            payload.Add((byte)((paramID & 0xFF00) >> 8));
            payload.Add((byte)(paramID & 0xFF));
            payload.Add((byte)(dipFwd & 0xFF));
            break;
          case CMDNVMParams.DIP_REV:
            ushort dipRev = Convert.ToUInt16(paramValue);

            payload.Add((byte)((paramID & 0xFF00) >> 8));
            payload.Add((byte)(paramID & 0xFF));
            payload.Add((byte)(dipRev & 0xFF));
            break;

          case CMDNVMParams.PWR_LOSS_CABLE:
         
            ushort pwrCable = Convert.ToUInt16(paramValue);

            payload.Add((byte)((paramID & 0xFF00) >> 8));
            payload.Add((byte)(paramID & 0xFF));
            payload.Add((byte)(pwrCable & 0xFF));
            break;

          //2 byte
          case CMDNVMParams.DIL_CPLD_VERSION:
          case CMDNVMParams.HAMXP_BOARD_TYPE:
            // Requires a boxed UInt16. Both bytes are sent high first, so 0x1234 goes out as 0x12,
            // 0x34.
            UInt16 dilCpldVersion = (UInt16)paramValue;

            payload.Add((byte)((paramID & 0xFF00) >> 8));
            payload.Add((byte)(paramID & 0xFF));
            payload.Add((byte)((dilCpldVersion >> 8) & 0xFF));
            payload.Add((byte)(dilCpldVersion & 0xFF));
            break;

          case 1280:
          case 1281:
          case 1282:
          case 1283:
            // Same two-byte layout and boxed UInt16 requirement as the case above.
            UInt16 wordValue = (UInt16)paramValue;

            payload.Add((byte)((paramID & 0xFF00) >> 8));
            payload.Add((byte)(paramID & 0xFF));
            payload.Add((byte)((wordValue >> 8) & 0xFF));
            payload.Add((byte)(wordValue & 0xFF));
            break;

            //4 byte
          case CMDNVMParams.REGULATOR_PARMS:
            // Requires a boxed UInt32, written big-endian, so 0x01020304 goes out as 01 02 03 04
            // after the ID.
            UInt32 dwWordValue = (UInt32)paramValue;

            payload.Add((byte)((paramID & 0xFF00) >> 8));
            payload.Add((byte)(paramID & 0xFF));
            payload.Add((byte)((dwWordValue & 0xFF000000) >> 24));
            payload.Add((byte)((dwWordValue & 0x00FF0000) >> 16));
            payload.Add((byte)((dwWordValue & 0x0000FF00) >> 8));
            payload.Add((byte)(dwWordValue & 0xFF));

            break;

          // Also covers IDs that formatPayloadToNVMParam can read, which makes them read-only
          // here.
          default:
            retVal = NGE_API_STATUS.NGE_API_ERROR_UNSUPPORTED_PARAMID;
            break;
        }


        return retVal;
     }

      /// <summary>
      /// Builds the payload for NGE_setParam. Every non-empty layout starts with the 16-bit
      /// paramID, followed by fields in a fixed order for that ID. Case labels win, and other IDs
      /// go through the range chain in default. An ID outside every range returns
      /// UNSUPPORTED_PARAMID, so NGE_setParam throws before sending. paramValue must have the
      /// runtime type each branch casts to.
      /// </summary>
      private NGE_API_STATUS formatParamToPayload(List<byte> payload, UInt16 paramID, Object paramValue)
      {
         NGE_API_STATUS retVal = NGE_API_STATUS.NGE_API_STATUS_SUCCESS;

         switch (paramID)
         {
            case 4:
               // The ID, an enable byte and a 16-bit response type. This is the only branch that
               // accepts a PacketTypeEnable, and it has no matching case in formatPayloadToParam.
               PacketTypeEnable packetTypeEnable = (PacketTypeEnable)paramValue;
               nUtil.writeIn16BitValue(paramID, payload);
               payload.Add(packetTypeEnable.enable);
               nUtil.writeIn16BitValue(packetTypeEnable.packetRespType, payload);
               break;
            case 17:
               // Requires a boxed UInt32, written high byte first, six bytes with the ID.
               UInt32 dwWordValue = (UInt32)paramValue;

               payload.Add((byte)((paramID & 0xFF00) >> 8));
               payload.Add((byte)(paramID & 0xFF));
               payload.Add((byte)((dwWordValue & 0xFF000000) >> 24));
               payload.Add((byte)((dwWordValue & 0x00FF0000) >> 16));
               payload.Add((byte)((dwWordValue & 0x0000FF00) >> 8));
               payload.Add((byte)(dwWordValue & 0xFF));
               break;
            case 5:
               // Fifteen bytes with the ID, in the same field order formatPayloadToParam reads
               // back for ID 5.
               PerRadioStop perRadioStop = (PerRadioStop)paramValue;
               nUtil.writeIn16BitValue(paramID, payload);
               nUtil.writeIn32BitValue(perRadioStop.time, payload);
               nUtil.writeIn16BitValue(perRadioStop.olioLoops, payload);
               nUtil.writeIn16BitValue(perRadioStop.tagCount, payload);
               payload.Add(perRadioStop.gpioBitMask);
               nUtil.writeIn16BitValue(perRadioStop.gpio1HoldTime, payload);
               nUtil.writeIn16BitValue(perRadioStop.gpio2HoldTime, payload);
               break;
            case 9:
               UInt32 uintValue = (UInt32)paramValue;
               nUtil.writeIn16BitValue(paramID, payload);
               nUtil.writeIn32BitValue(uintValue, payload);
               break;
            case 10:
            case 2182:
            case 2183:
            case 4331:
            case 4332:
            case 4333:
            case 4336:
            case 4343:
            case 4344:
            case 4347:
            case 4348:
            case 57344:
               // Unboxes a byte, so the caller must pass a boxed byte. An int such as a plain
               // literal 1 throws InvalidCastException.
               byte byteValue = (byte)paramValue;
               nUtil.writeIn16BitValue(paramID, payload);
               payload.Add(byteValue);
               break;
            case 4349:
               ReportFilterRssi rssiFilter = (ReportFilterRssi)paramValue;
               nUtil.writeIn16BitValue(paramID, payload);
               payload.Add(rssiFilter.Enable);
               payload.Add(rssiFilter.RSSI_thresholdA);
               payload.Add(rssiFilter.RSSI_thresholdB);
               break;
            case 4351:
               ReportFilterLastReport lastReport = (ReportFilterLastReport)paramValue;
               nUtil.writeIn16BitValue(paramID, payload);
               payload.Add(lastReport.Enable);
               payload.Add(lastReport.GlobalOrPerOlio);
               nUtil.writeIn32BitValue(lastReport.Duration, payload);
               break;
            case GPIOParams.GPIO_DIR:
               // Takes a boxed byte, while the get path fills a GpioDir object for the same ID.
               byte gpioDir = (byte)paramValue;

               payload.Add((byte)((paramID & 0xFF00) >> 8));
               payload.Add((byte)(paramID & 0xFF));
               payload.Add(gpioDir);
               break;
            case GPIOParams.GPIO_READ_WRITE:
               GpioReadWrite temp = (GpioReadWrite)paramValue;

               payload.Add((byte)((paramID & 0xFF00) >> 8));
               payload.Add((byte)(paramID & 0xFF));
               payload.Add(temp.GpioRdWrt);
               break;
            // Both hold times are written high byte first, seven bytes in all with the ID.
            case GPIOParams.GPIO_START:
               GPIOStart gpioStart = (GPIOStart)paramValue;

               payload.Add((byte)((paramID & 0xFF00) >> 8));
               payload.Add((byte)(paramID & 0xFF));
               payload.Add(gpioStart.GpioBitMask);
               payload.Add((byte)((gpioStart.Gpio1HoldTime >> 8) & 0xFF));
               payload.Add((byte)(gpioStart.Gpio1HoldTime & 0xFF));
               payload.Add((byte)((gpioStart.Gpio2HoldTime >> 8) & 0xFF));
               payload.Add((byte)(gpioStart.Gpio2HoldTime & 0xFF));
               break;
            case 2179:
               RegOnOff regOnOff = (RegOnOff)paramValue;
               nUtil.writeIn16BitValue(paramID, payload);
               nUtil.writeIn16BitValue(regOnOff.MsMaxOnTime, payload);
               nUtil.writeIn16BitValue(regOnOff.MsMinOffTime, payload);
               break;
            case 2180:
               RegLBT regLBT = (RegLBT)paramValue;
               nUtil.writeIn16BitValue(paramID, payload);
               payload.Add(regLBT.typeLBT);
               // The cast to ushort keeps the two's-complement bits, so -80 is sent as 0xFF, 0xB0.
               nUtil.writeIn16BitValue((ushort)regLBT.thrshldLBT, payload);
               payload.Add(regLBT.filterBWIdx);
               payload.Add(regLBT.measurementTime_ms);
               break;
            case 2181:
               HopLogic hopLogic = (HopLogic)paramValue;
               nUtil.writeIn16BitValue(paramID, payload);
               payload.Add(hopLogic.Hoplogic);
               break;
            case 61442:
               SpecAN specAN = (SpecAN)paramValue;
               nUtil.writeIn16BitValue(paramID, payload);
               nUtil.writeIn16BitValue(specAN.num_RSSI_samp, payload);
               payload.Add(specAN.num_meas_iter);
               payload.Add(specAN.filterBWIdx);
               break;
            case 4342:
               DynamicPwrOPT dynamicPwr = (DynamicPwrOPT)paramValue;
               nUtil.writeIn16BitValue(paramID, payload);
               payload.Add(dynamicPwr.enable);
               payload.Add(dynamicPwr.session);
               nUtil.writeIn16BitValue(dynamicPwr.txPwr, payload);
               break;
            case 4346:
               DetectThresh detectThresh = (DetectThresh)paramValue;
               nUtil.writeIn16BitValue(paramID, payload);
               payload.Add(detectThresh.noAutoChange);
               payload.Add(detectThresh.scaleFactor);
               payload.Add(detectThresh.scaleRShift);
               break;
            case 4339:
            case 4340:
               // Requires a boxed ushort.
               ushort wordValue = (ushort)paramValue;
               nUtil.writeIn16BitValue(paramID, payload);
               nUtil.writeIn16BitValue(wordValue, payload);
               break;
            case 4345:
               // Requires a boxed byte, widened to a 16-bit field, so only 0 to 255 can be sent.
               byte byteWordValue = (byte)paramValue;
               nUtil.writeIn16BitValue(paramID, payload);
               nUtil.writeIn16BitValue(byteWordValue, payload);
               break;
            case 8194:
               DutyCycle dutyCycle = (DutyCycle)paramValue;
               nUtil.writeIn16BitValue(paramID, payload);
               payload.Add(dutyCycle.Percentage);
               break;
            // ID 0 adds nothing and returns success, so NGE_setParam sends an empty payload for
            // it.
            case 0:
               break;
            default:
               // enabled, stopCondType and invParamIdx are cast to byte, so only their low 8 bits
               // are sent.
               if (paramID >= 1024 && paramID <= 2047)
               {
                  Olio olio = (Olio)paramValue;
                  nUtil.writeIn16BitValue(paramID, payload);
                  payload.Add((byte)olio.enabled);
                  nUtil.writeIn16BitValue(olio.virtTxAnt, payload);
                  nUtil.writeIn16BitValue(olio.virtRxAnt, payload);
                  payload.Add((byte)olio.stopCondType);
                  nUtil.writeIn16BitValue(olio.stopCondValue, payload);
                  nUtil.writeIn16BitValue(olio.txPwr, payload);
                  nUtil.writeIn32BitValue(olio.selectOpsBitMask, payload);
                  payload.Add((byte)olio.invParamIdx);
                  nUtil.writeIn64BitValue(olio.accessOpsBitMask, payload);
                  nUtil.writeIn16BitValue(olio.LPIdx, payload);
               }
               else if (paramID >= 512 && paramID <= 544)
               {
                  // Protocols 1 and 3 add their fields after the two leading bytes. For protocol
                  // 3, data must hold at least wordCount words.
                  InventoryOperation inventoryOp = (InventoryOperation)paramValue;
                  nUtil.writeIn16BitValue(paramID, payload);
                  payload.Add(inventoryOp.enable);
                  payload.Add(inventoryOp.protocol);
                  if (inventoryOp.protocol == 1)
                  {
                     payload.Add(inventoryOp.configInfo.sel);
                     payload.Add(inventoryOp.configInfo.session);
                     payload.Add(inventoryOp.configInfo.target);
                     payload.Add(inventoryOp.configInfo.initQ);
                  }
                  else if (inventoryOp.protocol == 3)
                  {
                     AccessOpBlockWrite blockWrite = inventoryOp.accessOpBlockWrite;
                     payload.Add(blockWrite.membank);
                     nUtil.writeIn16BitValue(blockWrite.wordPointer, payload);
                     payload.Add(blockWrite.wordCount);
                     for (int i = 0; i < blockWrite.wordCount; i++)
                     {
                        nUtil.writeIn16BitValue(blockWrite.data[i], payload);
                     }
                  }
               }
               else if (paramID >= 32 && paramID <= 95)
               {
                  // The ID followed by a 32-bit mask, six bytes.
                  PacketTypeBitMasks bitMasks = (PacketTypeBitMasks)paramValue;
                  nUtil.writeIn16BitValue(paramID, payload);
                  nUtil.writeIn32BitValue(bitMasks.bitmask, payload);
               }
               else if (paramID >= 256 && paramID <= 288)
               {
                  // The ID is written before the branch is chosen. An object that matches no
                  // branch below still yields a 2-byte payload and a success status.
                  nUtil.writeIn16BitValue(paramID, payload);
                  if (paramValue is SelectNxpBrandIds)
                  {
                     SelectNxpBrandIds brandIds = (SelectNxpBrandIds)paramValue;
                     // Brand IDs are written only when Enable is 3. Any other value leaves just
                     // the ID.
                     if (brandIds.Enable == 3)
                     {
                        payload.Add(brandIds.Enable);
                        nUtil.writeIn16BitValue(brandIds.BrandID, payload);
                     }
                  }
                  else
                  {
                     SelectOPs selectOp = (SelectOPs)paramValue;
                     // Enable values 0 and 1 share the full layout, so disabling still sends
                     // target, action, bank, pointer, mask and truncate.
                     if (selectOp.Enable == 1 || selectOp.Enable == 0)
                     {
                        payload.Add(selectOp.Enable);
                        payload.Add(selectOp.Target);
                        payload.Add(selectOp.Action);
                        payload.Add(selectOp.Membank);
                        nUtil.writeIn16BitValue(selectOp.Pointer, payload);
                        payload.Add(selectOp.Length);
                        // The bit length is rounded up to bytes (12 bits gives 2), and Mask must
                        // hold at least that many entries.
                        uint maskBytes = selectOp.Length;
                        if (maskBytes % 8 != 0)
                        {
                           maskBytes = maskBytes / 8 + 1;
                        }
                        else
                        {
                           maskBytes /= 8;
                        }
                        for (int i = 0; i < maskBytes; i++)
                        {
                           payload.Add(selectOp.Mask[i]);
                        }
                        nUtil.writeIn16BitValue(selectOp.Truncate, payload);
                     }
                     else if (selectOp.Enable == 2)
                     {
                        // The same object is cast first to SelectOPs and then to SelectChallenges,
                        // so both casts must succeed on it. An Enable outside 0 to 2 writes only
                        // the ID.
                        SelectChallenges challenges = (SelectChallenges)paramValue;
                        payload.Add(challenges.Enable);
                        payload.Add(challenges.IncRespLen);
                        payload.Add(challenges.Immediate);
                        payload.Add(challenges.CSI);
                        nUtil.writeIn16BitValue(challenges.Length, payload);
                        uint messageBytes = challenges.Length;
                        if (messageBytes % 8 != 0)
                        {
                           messageBytes = messageBytes / 8 + 1;
                        }
                        else
                        {
                           messageBytes /= 8;
                        }
                        for (int i = 0; i < messageBytes; i++)
                        {
                           payload.Add(challenges.Message[i]);
                        }
                     }
                  }
               }
               else if (paramID >= 768 && paramID <= 832)
               {
                  // An AccessOpType with no case sets UNSUPPORTED_ACCESS, but the trailer is still
                  // appended. NGE_setParam sees the error status and throws without sending.
                  AccessOperations accessOp = (AccessOperations)paramValue;
                  nUtil.writeIn16BitValue(paramID, payload);
                  payload.Add(accessOp.Enabled);
                  payload.Add(accessOp.AccessOpType);
                  switch (accessOp.AccessOpType)
                  {
                     case 1:
                        payload.Add(accessOp.ReadStruct.membank);
                        nUtil.writeIn16BitValue(accessOp.ReadStruct.wordPointer, payload);
                        payload.Add(accessOp.ReadStruct.wordCount);
                        payload.Add(accessOp.ReadStruct.wordCountExpected);
                        break;
                     case 2:
                        payload.Add(accessOp.writeStruct.membank);
                        nUtil.writeIn16BitValue(accessOp.writeStruct.wordPointer, payload);
                        nUtil.writeIn16BitValue(accessOp.writeStruct.data, payload);
                        break;
                     case 3:
                        nUtil.writeIn32BitValue(accessOp.killStruct.password, payload);
                        payload.Add(accessOp.killStruct.recom);
                        break;
                     case 4:
                        nUtil.writeIn32BitValue(accessOp.lockStruct.maskAction, payload);
                        break;
                     case 5:
                        nUtil.writeIn32BitValue(accessOp.accessStruct.password, payload);
                        break;
                     case 6:
                        payload.Add(accessOp.blockWriteStruct.membank);
                        nUtil.writeIn16BitValue(accessOp.blockWriteStruct.wordPointer, payload);
                        payload.Add(accessOp.blockWriteStruct.wordCount);
                        for (int i = 0; i < accessOp.blockWriteStruct.wordCount; i++)
                        {
                           nUtil.writeIn16BitValue(accessOp.blockWriteStruct.data[i], payload);
                        }
                        break;
                     case 11:
                        payload.Add(accessOp.multiWordWriteStruct.membank);
                        nUtil.writeIn16BitValue(accessOp.multiWordWriteStruct.wordPointer, payload);
                        payload.Add(accessOp.multiWordWriteStruct.wordCount);
                        for (int i = 0; i < accessOp.multiWordWriteStruct.wordCount; i++)
                        {
                           nUtil.writeIn16BitValue(accessOp.multiWordWriteStruct.data[i], payload);
                        }
                        break;
                     case 12:
                        payload.Add(accessOp.authenticateStruct.senResp);
                        payload.Add(accessOp.authenticateStruct.incRespLen);
                        nUtil.writeIn16BitValue(accessOp.authenticateStruct.respLength, payload);
                        payload.Add(accessOp.authenticateStruct.CSI);
                        nUtil.writeIn16BitValue(accessOp.authenticateStruct.length, payload);
                        // The length is appended before the check. Over 4095 returns
                        // SET_LENGTH_TOO_LONG with a partial payload, which the caller discards
                        // when it throws. 80 bits writes 80 / 32 = 2 words plus one for the
                        // remainder.
                        if (accessOp.authenticateStruct.length > 4095)
                        {
                           return NGE_API_STATUS.NGE_API_ERROR_SET_LENGTH_TOO_LONG;
                        }
                        for (int i = 0; i < accessOp.authenticateStruct.length / 32; i++)
                        {
                           nUtil.writeIn32BitValue(accessOp.authenticateStruct.message[i], payload);
                        }
                        if (accessOp.authenticateStruct.length % 32 != 0)
                        {
                           nUtil.writeIn32BitValue(accessOp.authenticateStruct.message[accessOp.authenticateStruct.length / 32], payload);
                        }
                        break;
                     case 13:
                        nUtil.writeIn16BitValue(accessOp.readBufferStruct.wordPtr, payload);
                        nUtil.writeIn16BitValue(accessOp.readBufferStruct.bitCount, payload);
                        break;
                     case 14:
                        payload.Add(accessOp.untraceableStruct.UserFlag);
                        payload.Add(accessOp.untraceableStruct.EPC);
                        payload.Add(accessOp.untraceableStruct.TID);
                        payload.Add(accessOp.untraceableStruct.user);
                        payload.Add(accessOp.untraceableStruct.range);
                        break;
                     case 15:
                        payload.Add(accessOp.crypto10Struct.keyID);
                        nUtil.writeIn32BitValue(accessOp.crypto10Struct.iChallenge[0], payload);
                        nUtil.writeIn32BitValue(accessOp.crypto10Struct.iChallenge[1], payload);
                        nUtil.writeIn32BitValue(accessOp.crypto10Struct.iChallenge[2], payload);
                        payload.Add(accessOp.crypto10Struct.customData);
                        payload.Add(accessOp.crypto10Struct.profile);
                        nUtil.writeIn16BitValue(accessOp.crypto10Struct.offset, payload);
                        payload.Add(accessOp.crypto10Struct.blockCount);
                        payload.Add(accessOp.crypto10Struct.protMode);
                        break;
                     case 7:
                        payload.Add(accessOp.blockEraseStruct.membank);
                        nUtil.writeIn16BitValue(accessOp.blockEraseStruct.wordPointer, payload);
                        payload.Add(accessOp.blockEraseStruct.wordCount);
                        break;
                     case 8:
                        payload.Add(accessOp.blockPermaLockStruct.readLock);
                        payload.Add(accessOp.blockPermaLockStruct.membank);
                        nUtil.writeIn16BitValue(accessOp.blockPermaLockStruct.blockPointer, payload);
                        payload.Add(accessOp.blockPermaLockStruct.blockRange);
                        for (int i = 0; i < accessOp.blockPermaLockStruct.blockRange; i++)
                        {
                           nUtil.writeIn16BitValue(accessOp.blockPermaLockStruct.mask[i], payload);
                        }
                        break;
                     case 49:
                        nUtil.writeIn16BitValue(accessOp.NXPChangeConfigStruct.configBits, payload);
                        break;
                     case 51:
                        nUtil.writeIn32BitValue(accessOp.NXPResetReadProtectStruct.password, payload);
                        break;
                     case 52:
                        payload.Add(accessOp.NXPChangeEASStruct.setReset);
                        break;
                     case 65:
                        payload.Add(accessOp.ImpinjQTStruct.readWrite);
                        payload.Add(accessOp.ImpinjQTStruct.persistence);
                        nUtil.writeIn16BitValue(accessOp.ImpinjQTStruct.qtControl, payload);
                        break;
                     // Types 81 to 86 are write-only here; formatPayloadToParam has no case for
                     // them.
                     case 81:
                        payload.Add(accessOp.FujitsuChgWordLockStruct.membank);
                        nUtil.writeIn16BitValue(accessOp.FujitsuChgWordLockStruct.wordPtr, payload);
                        payload.Add(accessOp.FujitsuChgWordLockStruct.payload);
                        nUtil.writeIn32BitValue(accessOp.FujitsuChgWordLockStruct.password, payload);
                        break;
                     case 82:
                        payload.Add(accessOp.FujitsuChgBlockLockStruct.blkGrpPtr);
                        nUtil.writeIn32BitValue(accessOp.FujitsuChgBlockLockStruct.payload, payload);
                        nUtil.writeIn32BitValue(accessOp.FujitsuChgBlockLockStruct.password, payload);
                        break;
                     case 83:
                        payload.Add(accessOp.FujitsuReadBlockLockStruct.blkGrpPtr);
                        break;
                     case 84:
                        payload.Add(accessOp.FujitsuChgBlockGrpPwdStruct.blkGrpPtr);
                        nUtil.writeIn32BitValue(accessOp.FujitsuChgBlockGrpPwdStruct.data, payload);
                        nUtil.writeIn32BitValue(accessOp.FujitsuChgBlockGrpPwdStruct.password, payload);
                        break;
                     case 85:
                        payload.Add(accessOp.FujitsuBurstWriteStruct.membank);
                        nUtil.writeIn16BitValue(accessOp.FujitsuBurstWriteStruct.wordPtr, payload);
                        payload.Add(accessOp.FujitsuBurstWriteStruct.wordCount);
                        for (int i = 0; i < accessOp.FujitsuBurstWriteStruct.wordCount; i++)
                        {
                           nUtil.writeIn16BitValue(accessOp.FujitsuBurstWriteStruct.data[i], payload);
                        }
                        break;
                     case 86:
                        payload.Add(accessOp.FujitsuBurstEraseStruct.membank);
                        nUtil.writeIn16BitValue(accessOp.FujitsuBurstEraseStruct.wordPtr, payload);
                        payload.Add(accessOp.FujitsuBurstEraseStruct.wordCount);
                        break;
                     // These types have no body; only the common trailer below follows.
                     case 0:
                     case 50:
                        break;
                     default:
                        retVal = NGE_API_STATUS.NGE_API_ERROR_UNSUPPORTED_ACCESS;
                        break;
                  }
                  payload.Add(accessOp.AccessCriteriaIdx);
                  nUtil.writeIn16BitValue(accessOp.AccessStopCount, payload);
               }
               else if (paramID >= 896 && paramID <= 928)
               {
                  // A null filter contributes no bytes at all, not even its membank or word count.
                  AccessCriteria criteria = (AccessCriteria)paramValue;
                  nUtil.writeIn16BitValue(paramID, payload);
                  payload.Add(criteria.Enabled);
                  int criteriaLength = 0;
                  if (criteria.Filter1 != null)
                  {
                     payload.Add(criteria.Filter1.Membank);
                     nUtil.writeIn16BitValue(criteria.Filter1.WordPointer, payload);
                     payload.Add(criteria.Filter1.WordCount);
                     // Four bytes per word: a 2-byte mask and a 2-byte pattern. A Filter1 with 2
                     // words gives 13 + 8 = 21.
                     criteriaLength = 13 + 4 * criteria.Filter1.WordCount;
                     if (criteriaLength > 4096)
                     {
                        return NGE_API_STATUS.NGE_API_ERROR_SET_LENGTH_TOO_LONG;
                     }
                     for (int i = 0; i < criteria.Filter1.WordCount; i++)
                     {
                        nUtil.writeIn16BitValue(criteria.Filter1.Mask[i], payload);
                     }
                     for (int i = 0; i < criteria.Filter1.WordCount; i++)
                     {
                        nUtil.writeIn16BitValue(criteria.Filter1.BitPattern[i], payload);
                     }
                     payload.Add(criteria.Filter1.Match_NonMatch);
                  }
                  criteriaLength = 0;
                  if (criteria.Filter2 != null)
                  {
                     payload.Add(criteria.Filter2.Membank);
                     nUtil.writeIn16BitValue(criteria.Filter2.WordPointer, payload);
                     payload.Add(criteria.Filter2.WordCount);
                     criteriaLength += 4 * criteria.Filter2.WordCount;
                     if (criteriaLength > 4096)
                     {
                        return NGE_API_STATUS.NGE_API_ERROR_SET_LENGTH_TOO_LONG;
                     }
                     for (int i = 0; i < criteria.Filter2.WordCount; i++)
                     {
                        nUtil.writeIn16BitValue(criteria.Filter2.Mask[i], payload);
                     }
                     for (int i = 0; i < criteria.Filter2.WordCount; i++)
                     {
                        nUtil.writeIn16BitValue(criteria.Filter2.BitPattern[i], payload);
                     }
                     payload.Add(criteria.Filter2.Match_NonMatch);
                  }
               }
               else if (paramID >= 2049 && paramID <= 2175)
               {
                  // Seven bytes after the ID: enable, a 32-bit frequency and a 16-bit maximum
                  // power.
                  Channel channel = (Channel)paramValue;
                  nUtil.writeIn16BitValue(paramID, payload);
                  payload.Add(channel.Enable);
                  nUtil.writeIn32BitValue(channel.FreqkHz, payload);
                  nUtil.writeIn16BitValue(channel.MaxPwrValue, payload);
               }
               else if (paramID >= 4096 && paramID <= 4106)
               {
                  ReportFilterID reportFilter = (ReportFilterID)paramValue;
                  nUtil.writeIn16BitValue(paramID, payload);
                  payload.Add(reportFilter.Enable);
                  nUtil.writeIn16BitValue(reportFilter.StartIdx, payload);
                  nUtil.writeIn16BitValue(reportFilter.LengthBits, payload);
                  // Rounded up to whole bytes as for select masks. Mask must hold that many bytes.
                  ushort filterMaskLength = reportFilter.LengthBits;
                  if (filterMaskLength % 8 != 0)
                  {
                     filterMaskLength = (ushort)(filterMaskLength / 8 + 1);
                  }
                  else
                  {
                     filterMaskLength /= 8;
                  }
                  for (int i = 0; i < filterMaskLength; i++)
                  {
                     payload.Add(reportFilter.Mask[i]);
                  }
               }
               else if (paramID >= 4352 && paramID < 4608)
               {
                  // Count-first array: [2, 10, 20] writes three words. The array must hold
                  // values[0] + 1 elements.
                  ushort[] values = (ushort[])paramValue;
                  nUtil.writeIn16BitValue(paramID, payload);
                  for (int i = 0; i < values[0] + 1; i++)
                  {
                     nUtil.writeIn16BitValue(values[i], payload);
                  }
               }
               else if (paramID >= 49152 && paramID < 49312)
               {
                  // Requires a boxed UInt32, written after the ID.
                  UInt32 rangeValue = (UInt32)paramValue;
                  nUtil.writeIn16BitValue(paramID, payload);
                  nUtil.writeIn32BitValue(rangeValue, payload);
               }
               else
               {
                  // UNSUPPORTED_PARAMID makes NGE_setParam throw before anything is transmitted.
                  retVal = NGE_API_STATUS.NGE_API_ERROR_UNSUPPORTED_PARAMID;
               }
               break;
         }

         return retVal;
      }
   }
}
