/*
 * Builds and sends device command packets for display prompts, menu password, power options,
 * generic settings, culture, date type, duplicate-card timeout, time and version queries, and
 * reports whether the device connection is up. Each Protocol* method allocates a buffer, lets
 * UDP_Add_Header write the header and return its length, appends a command-specific payload,
 * patches the payload length into the last two header bytes, sends header plus payload, resets
 * prvWaitHandle and returns what BlockingCheck yields. The wrappers without the Protocol prefix
 * set the shared GlobalRetryCount and repeat the Protocol call on RC_Timeout or RC_GeneralFail.
 * The getters copy class fields into their out or ref parameters only on RC_Success.
 */
using System;
using System.Threading;
using System.Net.Sockets;



namespace VelteVia
{
    public partial class CUDP
    {
        /* -------------------------------------------------------- */
        //
        //	CUDP functions...
        //
        /* -------------------------------------------------------- */

        public ResultCode ProtocolPressKey(KeyCode Key)
        {
            // iLength is the header size returned by UDP_Add_Header; i starts there and acts as
            // the write cursor for the payload.
            int iLength;
            byte[] UDPSend = new byte[300];

            iLength = UDP_Add_Header(ref UDPSend, Convert.ToInt32(Command.cmPressKey), 0, 0);
            int i = iLength;

            // The whole payload is the key code as a single byte.
            UDPSend[i++] = Convert.ToByte(Key);

            // Turning i back into the payload length lets it be written into the two length bytes
            // at the end of the header, high byte first; with one key byte i is 1, so the bytes
            // become 0 and 1.
            i -= iLength;
            UDPSend[iLength - 2] = Convert.ToByte(i / 256);
            UDPSend[iLength - 1] = Convert.ToByte(i % 256);
            // Only iLength + i bytes go out, not the whole 300-byte buffer.
            Send(UDPSend, iLength + i);

            // The wait handle is reset after Send and before BlockingCheck, which then blocks
            // until it produces a ResultCode.
            prvWaitHandle.Reset();

            return BlockingCheck();
        }

        public ResultCode ProtocolShowChoice(byte[] Message, int timeout)
        {
            int iLength;
            byte[] UDPSend = new byte[150];

            iLength = UDP_Add_Header(ref UDPSend, Convert.ToInt32(Command.cmShowChoice), timeout, 0);
            int i = iLength;

            // A zero byte is inserted after every 15 message bytes; a 20-byte message becomes
            // bytes 0 to 14, a zero, bytes 15 to 19, then the closing zero, giving a 22-byte
            // payload.
            for (byte j = 0; j < Message.Length; j++)
            {
                UDPSend[i++] = Message[j];
                if ((j % 15) == 14) UDPSend[i++] = Convert.ToByte(0);
            }
            // The closing zero ends the message, and it is counted in the length written below.
            UDPSend[i++] = Convert.ToByte(0);

            i -= iLength;
            UDPSend[iLength - 2] = Convert.ToByte(i / 256);
            UDPSend[iLength - 1] = Convert.ToByte(i % 256);
            Send(UDPSend, iLength + i);

            prvWaitHandle.Reset();
            return BlockingCheck();
        }

        /// <summary>
        /// Retry wrapper around ProtocolShowDatabaseIcon; only RC_Timeout and RC_GeneralFail cause
        /// another attempt, while any other code is returned at once.
        /// </summary>
        public ResultCode ShowDatabaseIcon(byte timeout)
        {
            GlobalRetryCount = 10;
            ResultCode returnValue = ProtocolShowDatabaseIcon(timeout);
            // The counter is decremented only when the result calls for a retry, because of the
            // short-circuit &&; starting at 10, the test passes for 10 down to 1, so there are at
            // most 10 retries and 11 attempts in total.
            while ((returnValue == ResultCode.RC_Timeout || returnValue == ResultCode.RC_GeneralFail) && (GlobalRetryCount-- > 0))
            {
                returnValue = ProtocolShowDatabaseIcon(timeout);
            }

            return returnValue;
        }

        public ResultCode ProtocolShowDatabaseIcon(byte timeout)
        {
            int iLength;
            byte[] UDPSend = new byte[22];

            iLength = UDP_Add_Header(ref UDPSend, Convert.ToInt32(Command.cmShowDatabaseIcon), 0, 0);
            int i = iLength;

            // The timeout byte is the only payload, and the header timeout argument stays 0.
            UDPSend[i++] = Convert.ToByte(timeout);

            i -= iLength;
            UDPSend[iLength - 2] = Convert.ToByte(i / 256);
            UDPSend[iLength - 1] = Convert.ToByte(i % 256);
            Send(UDPSend, iLength + i);

            prvWaitHandle.Reset();
            return BlockingCheck();
        }

        /// <summary>
        /// Same retry pattern as ShowDatabaseIcon, with pass forwarded unchanged on every attempt.
        /// </summary>
        public ResultCode SetMenuPassword(string pass)
        {
            GlobalRetryCount = 10;
            ResultCode returnValue = ProtocolSetMenuPassword(pass);
            while ((returnValue == ResultCode.RC_Timeout || returnValue == ResultCode.RC_GeneralFail) && (GlobalRetryCount-- > 0))
            {
                returnValue = ProtocolSetMenuPassword(pass);
            }
            return returnValue;
        }

        public ResultCode SetPowerOption(int Timeout, bool Active, bool Backlight, bool Reader, bool Camera)
        {
            GlobalRetryCount = 10;
            ResultCode returnValue = ProtocolSetPowerOption(Timeout, Active, Backlight, Reader, Camera);
            while ((returnValue == ResultCode.RC_Timeout || returnValue == ResultCode.RC_GeneralFail) && (GlobalRetryCount-- > 0))
            {
                returnValue = ProtocolSetPowerOption(Timeout, Active, Backlight, Reader, Camera);
            }
            return returnValue;
        }

        /// <summary>
        /// The five ref parameters are left untouched unless the final result is RC_Success.
        /// </summary>
        public ResultCode GetPowerOption(ref int Timeout, ref bool Active, ref bool Backlight, ref bool Reader, ref bool Camera)
        {
            GlobalRetryCount = 10;
            ResultCode returnValue = ProtocolGetPowerOption();
            while ((returnValue == ResultCode.RC_Timeout || returnValue == ResultCode.RC_GeneralFail) && (GlobalRetryCount-- > 0))
            {
                returnValue = ProtocolGetPowerOption();
            }
            if (returnValue == ResultCode.RC_Success)
            {
                // PowerOptionTimeout and PowerOptionStatus are class fields read once the retry
                // loop has ended, so they reflect the last attempt.
                Timeout = PowerOptionTimeout;
                // Flags are the top four bits of the status byte, matching ProtocolSetPowerOption;
                // a status of 0xA0 gives Active and Reader true, Backlight and Camera false.
                Active = (PowerOptionStatus & 0x80) != 0;
                Backlight = (PowerOptionStatus & 0x40) != 0;
                Reader = (PowerOptionStatus & 0x20) != 0;
                Camera = (PowerOptionStatus & 0x10) != 0;
            }
            return returnValue;
        }

        public ResultCode ProtocolSetMenuPassword(string pass)
        {
            int iLength;
            // The password is sent as a length byte followed by one byte per character.
            char[] temp = pass.ToCharArray();
            byte[] UDPSend = new byte[30];

            iLength = UDP_Add_Header(ref UDPSend, Convert.ToInt32(Command.cmSetMenuPassword), 0, 0);
            int i = iLength;

            UDPSend[i++] = Convert.ToByte(temp.Length);
            // Each character has '0' subtracted, so digit characters become the values 0 to 9;
            // "1234" becomes the payload 4, 1, 2, 3, 4.
            for (byte j = 0; j < temp.Length; j++) UDPSend[i++] = (byte)(temp[j] - '0');

            i -= iLength;
            UDPSend[iLength - 2] = Convert.ToByte(i / 256);
            UDPSend[iLength - 1] = Convert.ToByte(i % 256);
            Send(UDPSend, iLength + i);

            prvWaitHandle.Reset();
            return BlockingCheck();
        }

        public ResultCode ProtocolSetPowerOption(int Timeout, bool Active, bool Backlight, bool Reader, bool Camera)
        {
            int iLength;
            byte bTemp = 0;
            byte[] UDPSend = new byte[30];

            iLength = UDP_Add_Header(ref UDPSend, Convert.ToInt32(Command.cmSetPowerOption), 0, 0);
            int i = iLength;

            // Timeout goes out as two bytes, high byte first; 300 becomes 1 and 44. Convert.ToByte
            // throws OverflowException when Timeout is negative or above 65535.
            UDPSend[i++] = Convert.ToByte(Timeout / 256);
            UDPSend[i++] = Convert.ToByte(Timeout % 256);
            // The flags are packed into one byte whose low four bits stay zero.
            if (Active) bTemp |= 0x80;
            if (Backlight) bTemp |= 0x40;
            if (Reader) bTemp |= 0x20;
            if (Camera) bTemp |= 0x10;
            UDPSend[i++] = Convert.ToByte(bTemp);

            i -= iLength;
            UDPSend[iLength - 2] = Convert.ToByte(i / 256);
            UDPSend[iLength - 1] = Convert.ToByte(i % 256);
            Send(UDPSend, iLength + i);

            prvWaitHandle.Reset();
            return BlockingCheck();
        }

        /// <summary>
        /// GetPowerOption retries this request and reads the result fields afterward.
        /// </summary>
        public ResultCode ProtocolGetPowerOption()
        {
            int iLength;
            byte[] UDPSend = new byte[30];

            iLength = UDP_Add_Header(ref UDPSend, Convert.ToInt32(Command.cmGetPowerOption), 0, 0);
            int i = iLength;

            // No payload is written, so i drops to 0 and both length bytes are 0.
            i -= iLength;
            UDPSend[iLength - 2] = Convert.ToByte(i / 256);
            UDPSend[iLength - 1] = Convert.ToByte(i % 256);
            Send(UDPSend, iLength + i);

            prvWaitHandle.Reset();
            return BlockingCheck();
        }

        /// <summary>
        /// Same retry pattern, with DateType forwarded unchanged.
        /// </summary>
        public ResultCode SetDateType(byte DateType)
        {
            GlobalRetryCount = 10;
            ResultCode returnValue = ProtocolSetDateType(DateType);
            while ((returnValue == ResultCode.RC_Timeout || returnValue == ResultCode.RC_GeneralFail) && (GlobalRetryCount-- > 0))
            {
                returnValue = ProtocolSetDateType(DateType);
            }
            return returnValue;
        }
        public ResultCode ProtocolSetDateType(byte DateType)
        {
            int iLength;
            byte[] UDPSend = new byte[21];

            iLength = UDP_Add_Header(ref UDPSend, Convert.ToInt32(Command.cmSetDateType), 0, 0);
            int i = iLength;

            // Only the lowest bit is kept, so 0 and 1 pass through unchanged and 3 is sent as 1.
            UDPSend[i++] = Convert.ToByte(DateType % 2);

            i -= iLength;
            UDPSend[iLength - 2] = Convert.ToByte(i / 256);
            UDPSend[iLength - 1] = Convert.ToByte(i % 256);
            Send(UDPSend, iLength + i);

            prvWaitHandle.Reset();
            return BlockingCheck();
        }

        /// <summary>
        /// Data is passed unchanged to every attempt; a null Data throws in ProtocolSetSetting when
        /// the buffer is sized.
        /// </summary>
        public ResultCode SetSetting(SystemVariable SystemVariable, byte[] Data)
        {
            GlobalRetryCount = 10;
            ResultCode returnValue = ProtocolSetSetting(SystemVariable, Data);
            while ((returnValue == ResultCode.RC_Timeout || returnValue == ResultCode.RC_GeneralFail) && (GlobalRetryCount-- > 0))
            {
                returnValue = ProtocolSetSetting(SystemVariable, Data);
            }
            return returnValue;
        }

        public ResultCode GetSetting(SystemVariable SystemVariable, out byte[] Data)
        {
            GlobalRetryCount = 10;
            // Data gets a one-byte array first so the out parameter is assigned even when all
            // attempts fail.
            Data = new byte[1];
            ResultCode returnValue = ProtocolGetSetting(SystemVariable);
            while ((returnValue == ResultCode.RC_Timeout || returnValue == ResultCode.RC_GeneralFail) && (GlobalRetryCount-- > 0))
            {
                returnValue = ProtocolGetSetting(SystemVariable);
            }

            if (returnValue == ResultCode.RC_Success)
                Data = SettingData;
            return returnValue;
        }

        public ResultCode ProtocolGetSetting(SystemVariable SystemVariable)
        {
            int iLength;
            byte[] UDPSend = new byte[22];

            iLength = UDP_Add_Header(ref UDPSend, Convert.ToInt32(Command.cmGetSetting), 0, 0);
            int i = iLength;

            // The setting identifier goes out as a 16-bit value, high byte first.
            UDPSend[i++] = Convert.ToByte((int)SystemVariable / 256);
            UDPSend[i++] = Convert.ToByte((int)SystemVariable % 256);

            i -= iLength;
            UDPSend[iLength - 2] = Convert.ToByte(i / 256);
            UDPSend[iLength - 1] = Convert.ToByte(i % 256);
            Send(UDPSend, iLength + i);

            prvWaitHandle.Reset();
            return BlockingCheck();
        }

        public ResultCode ProtocolSetSetting(SystemVariable SystemVariable, byte[] Data)
        {
            int iLength;
            // The buffer grows with Data so that the identifier and every data byte fit after the
            // header.
            byte[] UDPSend = new byte[22 + Data.Length];

            iLength = UDP_Add_Header(ref UDPSend, Convert.ToInt32(Command.cmSetSetting), 0, 0);
            int i = iLength;

            UDPSend[i++] = Convert.ToByte((int)SystemVariable / 256);
            UDPSend[i++] = Convert.ToByte((int)SystemVariable % 256);
            // Data is copied byte for byte after the two identifier bytes, so the length written
            // below is Data.Length + 2.
            for (int j = 0; j < Data.Length; j++) { UDPSend[i++] = Data[j]; }

            i -= iLength;
            UDPSend[iLength - 2] = Convert.ToByte(i / 256);
            UDPSend[iLength - 1] = Convert.ToByte(i % 256);
            Send(UDPSend, iLength + i);


            prvWaitHandle.Reset();
            return BlockingCheck();
        }

        /// <summary>
        /// Same retry pattern, with Culture forwarded unchanged.
        /// </summary>
        public ResultCode SetCulture(int Culture)
        {
            GlobalRetryCount = 10;
            ResultCode returnValue = ProtocolSetCulture(Culture);
            while ((returnValue == ResultCode.RC_Timeout || returnValue == ResultCode.RC_GeneralFail) && (GlobalRetryCount-- > 0))
            {
                returnValue = ProtocolSetCulture(Culture);
            }

            return returnValue;
        }

        public ResultCode ProtocolSetCulture(int Culture)
        {
            int iLength;
            byte[] UDPSend = new byte[22];

            iLength = UDP_Add_Header(ref UDPSend, Convert.ToInt32(Command.cmSetCulture), 0, 0);
            int i = iLength;

            // Culture is written as two bytes, high byte first; Convert.ToByte throws for negative
            // values or values above 65535.
            UDPSend[i++] = Convert.ToByte(Culture / 256);
            UDPSend[i++] = Convert.ToByte(Culture % 256);

            i -= iLength;
            UDPSend[iLength - 2] = Convert.ToByte(i / 256);
            UDPSend[iLength - 1] = Convert.ToByte(i % 256);
            Send(UDPSend, iLength + i);

            prvWaitHandle.Reset();
            return BlockingCheck();
        }

        /// <summary>
        /// Same retry pattern, with the single-byte value forwarded unchanged.
        /// </summary>
        public ResultCode SetRejectDuplicateCardIDTimeout(byte value)
        {
            GlobalRetryCount = 10;
            ResultCode returnValue = ProtocolSetRejectDuplicateCardIDTimeout(value);
            while ((returnValue == ResultCode.RC_Timeout || returnValue == ResultCode.RC_GeneralFail) && (GlobalRetryCount-- > 0))
            {
                returnValue = ProtocolSetRejectDuplicateCardIDTimeout(value);
            }
            return returnValue;
        }

        public ResultCode ProtocolSetRejectDuplicateCardIDTimeout(byte value)
        {
            int iLength;
            byte[] UDPSend = new byte[21];

            iLength = UDP_Add_Header(ref UDPSend, Convert.ToInt32(Command.cmSetRejectDuplicateCardIDTimeout), 0, 0);
            int i = iLength;

            // The byte is copied directly, so no range conversion is needed here.
            UDPSend[i++] = value;

            i -= iLength;
            UDPSend[iLength - 2] = Convert.ToByte(i / 256);
            UDPSend[iLength - 1] = Convert.ToByte(i % 256);
            Send(UDPSend, iLength + i);

            prvWaitHandle.Reset();

            return BlockingCheck();
        }

        /// <summary>
        /// GetDateType retries this request and copies byDateType on success.
        /// </summary>
        public ResultCode ProtocolGetDateType()
        {
            int iLength;
            byte[] UDPSend = new byte[21];

            iLength = UDP_Add_Header(ref UDPSend, Convert.ToInt32(Command.cmGetDateType), 0, 0);
            int i = iLength;

            // The request carries a single zero payload byte.
            UDPSend[i++] = 0;

            i -= iLength;
            UDPSend[iLength - 2] = Convert.ToByte(i / 256);
            UDPSend[iLength - 1] = Convert.ToByte(i % 256);
            Send(UDPSend, iLength + i);

            prvWaitHandle.Reset();
            return BlockingCheck();
        }

        public ResultCode ProtocolGetCulture()
        {
            int iLength;
            byte[] UDPSend = new byte[22];

            iLength = UDP_Add_Header(ref UDPSend, Convert.ToInt32(Command.cmGetCulture), 0, 0);
            int i = iLength;

            // Two zero payload bytes are sent, the same width as the culture value in
            // ProtocolSetCulture.
            UDPSend[i++] = 0;
            UDPSend[i++] = 0;

            i -= iLength;
            UDPSend[iLength - 2] = Convert.ToByte(i / 256);
            UDPSend[iLength - 1] = Convert.ToByte(i % 256);
            Send(UDPSend, iLength + i);

            prvWaitHandle.Reset();
            return BlockingCheck();
        }
        /// <summary>
        /// GetRejectDuplicateCardIDTimeout retries this request and copies
        /// byRejectDuplicateCardIDTimeout on success.
        /// </summary>
        public ResultCode ProtocolGetRejectDuplicateCardIDTimeout()
        {
            int iLength;
            byte[] UDPSend = new byte[21];

            iLength = UDP_Add_Header(ref UDPSend, Convert.ToInt32(Command.cmGetRejectDuplicateCardIDTimeout), 0, 0);
            int i = iLength;

            // A single zero payload byte, the same width as the value
            // ProtocolSetRejectDuplicateCardIDTimeout sends.
            UDPSend[i++] = 0;

            i -= iLength;
            UDPSend[iLength - 2] = Convert.ToByte(i / 256);
            UDPSend[iLength - 1] = Convert.ToByte(i % 256);
            Send(UDPSend, iLength + i);

            prvWaitHandle.Reset();

            return BlockingCheck();
        }

        /// <summary>
        /// DateType is written only on RC_Success and otherwise keeps the caller's value.
        /// </summary>
        public ResultCode GetDateType(ref byte DateType)
        {
            GlobalRetryCount = 10;
            ResultCode returnValue = ProtocolGetDateType();
            while ((returnValue == ResultCode.RC_Timeout || returnValue == ResultCode.RC_GeneralFail) && (GlobalRetryCount-- > 0))
            {
                returnValue = ProtocolGetDateType();
            }
            if (returnValue == ResultCode.RC_Success)
                DateType = byDateType;
            return returnValue;
        }

        public ResultCode GetCulture(ref int Culture)
        {
            GlobalRetryCount = 10;
            ResultCode returnValue = ProtocolGetCulture();
            while ((returnValue == ResultCode.RC_Timeout || returnValue == ResultCode.RC_GeneralFail) && (GlobalRetryCount-- > 0))
            {
                returnValue = ProtocolGetCulture();
            }
            // byCulture is copied into the int parameter only on success.
            if (returnValue == ResultCode.RC_Success)
                Culture = byCulture;
            return returnValue;
        }

        public ResultCode GetRejectDuplicateCardIDTimeout(ref byte RejectDuplicateCardIDTimeout)
        {
            GlobalRetryCount = 10;
            ResultCode returnValue = ProtocolGetRejectDuplicateCardIDTimeout();
            while ((returnValue == ResultCode.RC_Timeout || returnValue == ResultCode.RC_GeneralFail) && (GlobalRetryCount-- > 0))
            {
                returnValue = ProtocolGetRejectDuplicateCardIDTimeout();
            }
            // The ref parameter keeps its incoming value unless the last attempt returned
            // RC_Success.
            if (returnValue == ResultCode.RC_Success)
                RejectDuplicateCardIDTimeout = byRejectDuplicateCardIDTimeout;
            return returnValue;
        }

        /// <summary>
        /// Sends a request with three zero payload bytes, with no retry wrapper in this file.
        /// </summary>
        public ResultCode ProtocolGetTime()
        {
            int iLength;
            byte[] UDPSend = new byte[30];

            iLength = UDP_Add_Header(ref UDPSend, Convert.ToInt32(Command.cmGetTime), 0, 0);
            int i = iLength;

            UDPSend[i++] = Convert.ToByte(0);
            UDPSend[i++] = Convert.ToByte(0);
            UDPSend[i++] = Convert.ToByte(0);
            i -= iLength;
            UDPSend[iLength - 2] = Convert.ToByte(i / 256);
            UDPSend[iLength - 1] = Convert.ToByte(i % 256);
            Send(UDPSend, iLength + i);


            prvWaitHandle.Reset();
            return BlockingCheck();
        }

        /// <summary>
        /// The answer depends on the static CCommands.Protocol setting, and for TCP modes it also
        /// depends on this instance's DeviceIP.
        /// </summary>
        public Boolean ProtocolIsConnected()
        {
            // UDP has no connection state, so true is returned without contacting the device.
            if (CCommands.Protocol == ProtocolType.UDP)
            {
                return true;
            }
            else
            {
                if (CCommands.Protocol == ProtocolType.TCP)
                {
                    Socket temp_socket;
                    // When DeviceIP has no entry, TryGetValue leaves temp_socket null and the code
                    // falls through to return false.
                    CTCP.sockets_dic.TryGetValue(this.DeviceIP, out temp_socket);
                    try
                    {
                        if (temp_socket != null)
                        {
                            // Socket.Connected reflects the state as of the last I/O operation on
                            // the socket, not a fresh check of the device.
                            return temp_socket.Connected;
                        }
                    }
                    catch
                    {
                    }
                    
                }
                else if(CCommands.Protocol == ProtocolType.TCP_CLIENT)
                {
                    TcpClient temp_client;
                    // Same lookup as the TCP branch, but against the TcpClient dictionary kept by
                    // CTCP_Client.
                    CTCP_Client.tcp_client_dic.TryGetValue(this.DeviceIP, out temp_client);
                    try
                    {
                        if (temp_client != null)
                        {
                            // Any exception thrown while reading Connected is swallowed by the
                            // empty catch and ends up as false.
                            return temp_client.Connected;
                        }
                    }
                    catch
                    {
                    }
                }
                // Reached when no entry exists for DeviceIP, when the socket or client check
                // threw, or when the protocol is neither TCP nor TCP_CLIENT.
                return false;
            }

        }

        /// <summary>
        /// Sends three zero payload bytes, built the same way as ProtocolGetTime.
        /// </summary>
        public ResultCode ProtocolGetSoftwareVersion()
        {
            int iLength;
            byte[] UDPSend = new byte[30];

            iLength = UDP_Add_Header(ref UDPSend, Convert.ToInt32(Command.cmGetSoftwareVersion), 0, 0);
            int i = iLength;

            UDPSend[i++] = Convert.ToByte(0);
            UDPSend[i++] = Convert.ToByte(0);
            UDPSend[i++] = Convert.ToByte(0);
            i -= iLength;
            UDPSend[iLength - 2] = Convert.ToByte(i / 256);
            UDPSend[iLength - 1] = Convert.ToByte(i % 256);
            Send(UDPSend, iLength + i);

            prvWaitHandle.Reset();
            return BlockingCheck();
        }

        /// <summary>
        /// Sends four zero payload bytes, one more than the software version request.
        /// </summary>
        public ResultCode ProtocolGetFingerprintSensorVersion()
        {
            int iLength;
            byte[] UDPSend = new byte[30];

            iLength = UDP_Add_Header(ref UDPSend, Convert.ToInt32(Command.cmGetFingerprintSensorVersion), 0, 0);
            int i = iLength;

            UDPSend[i++] = Convert.ToByte(0);
            UDPSend[i++] = Convert.ToByte(0);
            UDPSend[i++] = Convert.ToByte(0);
            UDPSend[i++] = Convert.ToByte(0);
            i -= iLength;
            UDPSend[iLength - 2] = Convert.ToByte(i / 256);
            UDPSend[iLength - 1] = Convert.ToByte(i % 256);
            

            // Four payload bytes give the length bytes 0 and 4.
            Send(UDPSend, iLength + i);

            prvWaitHandle.Reset();
            return BlockingCheck();
        }
    }
}
