using System;
using System.Net.Sockets;
using System.Threading;

using System.Security.Cryptography;
using System.Collections.Generic;
using VelteVia;

namespace VelteVia
{
    /// <summary>
    /// VelteVia is a class library for connecting to SYRILIN connected hardware.
    /// </summary>
    public partial class CUDP
    {
        //Commands
        private int UDP_Add_Header(ref byte[] BA, int Command, int Param1, int Param2)
        {
            //  Static Section
            for (byte i = 0; i <= 8; i++)
                BA[i] = i;
            //  Command
            BA[9] = Convert.ToByte(Command);
            //  Last Sent Command
            LastSentCommand = Command;
            //  Sequence Number
            LastSequenceNumber++;
            //  Reply Section
            BA[10] = Convert.ToByte(CommandCounter / 256);
            // CommandCounter goes out big-endian in bytes 10 and 11; 300 becomes 0x01, 0x2C.
            // Convert.ToByte throws OverflowException if the high byte passes 255, so the counter
            // must stay below 65536.
            BA[11] = Convert.ToByte(CommandCounter % 256);
            // The sequence number fills both bytes 12 and 13. It is incremented before use and
            // must stay at or below 255, or Convert.ToByte throws.
            BA[12] = Convert.ToByte(LastSequenceNumber);
            BA[13] = Convert.ToByte(LastSequenceNumber);
            // Param1 and Param2 are written big-endian in the same way as the counter, and each
            // must be 0 to 65535.
            BA[14] = Convert.ToByte(Param1 / 256);
            BA[15] = Convert.ToByte(Param1 % 256);
            BA[16] = Convert.ToByte(Param2 / 256);
            BA[17] = Convert.ToByte(Param2 % 256);
            //  Reserved
            BA[18] = 0;
            // Bytes 18 and 19 are only placeholders here. Every caller overwrites them with the
            // body length once the body is written.
            BA[19] = 0;

            // The header is always 20 bytes long, so the body of every command starts at index 20.
            return 20;
        }
        /// <summary>
        /// Each public wrapper below makes one attempt, then retries only on RC_Timeout or
        /// RC_GeneralFail. The post-decrement test passes for 10 down to 1, so a count of 10 allows
        /// 10 retries, or 11 attempts in all. Any other result is returned at once.
        /// </summary>
        public ResultCode SendSerialNo(byte[] data)
        {
            ResultCode lRetValue;
            GlobalRetryCount = 10;
            lRetValue = ProtocolSendSerialNo(data, 1);
            while ((lRetValue == ResultCode.RC_Timeout || lRetValue == ResultCode.RC_GeneralFail) && GlobalRetryCount-- > 0)
                lRetValue = ProtocolSendSerialNo(data, 1);
            return lRetValue;
        }
        public ResultCode InvalidateFirmware()
        {
            ResultCode lRetValue;
            GlobalRetryCount = 10;
            lRetValue = ProtocolInvalidateFirmware(1);
            while ((lRetValue == ResultCode.RC_Timeout || lRetValue == ResultCode.RC_GeneralFail) && GlobalRetryCount-- > 0)
                lRetValue = ProtocolInvalidateFirmware(1);
            return lRetValue;
        }
        public ResultCode FirmwareUpdate(byte[] data, long offset)
        {
            ResultCode lRetValue;
            GlobalRetryCount = 10;
            lRetValue = ProtocolFirmwareUpdate(data, offset, 1);
            while ((lRetValue == ResultCode.RC_Timeout || lRetValue == ResultCode.RC_GeneralFail) && GlobalRetryCount-- > 0)
                lRetValue = ProtocolFirmwareUpdate(data, offset, 1);
            return lRetValue;
        }
        public ResultCode SendFirmwareValidation(byte CRC, long LastFlashAddress)
        {
            ResultCode lRetValue;
            GlobalRetryCount = 10;
            lRetValue = ProtocolSendFirmwareValidation(CRC, LastFlashAddress, 1);
            while ((lRetValue == ResultCode.RC_Timeout || lRetValue == ResultCode.RC_GeneralFail) && GlobalRetryCount-- > 0)
                lRetValue = ProtocolSendFirmwareValidation(CRC, LastFlashAddress, 1);
            return lRetValue;
        }
        public ResultCode ResetHardware()
        {
            ResultCode lRetValue;
            GlobalRetryCount = 10;
            lRetValue = ProtocolResetHardware(1);
            while ((lRetValue == ResultCode.RC_Timeout || lRetValue == ResultCode.RC_GeneralFail) && GlobalRetryCount-- > 0)
                lRetValue = ProtocolResetHardware(1);
            return lRetValue;
        }
        public ResultCode SetFingerPrintSensorAutoSense(byte AutoSense)
        {
            ResultCode lRetValue;
            GlobalRetryCount = 10;
            lRetValue = ProtocolSetFingerprintSensorAutoSense(AutoSense, 1);
            while ((lRetValue == ResultCode.RC_Timeout || lRetValue == ResultCode.RC_GeneralFail) && GlobalRetryCount-- > 0)
                lRetValue = ProtocolSetFingerprintSensorAutoSense(AutoSense, 1);
            return lRetValue;
        }
        public ResultCode GetFingerPrintList(out List<string> Data)
        {
            ResultCode lRetValue;
            GlobalRetryCount = 10;
            // Each stage resets its own local retry count, so a failed stage does not use up the
            // retries of the next one.
            int RetryCount = GlobalRetryCount;
            Data = new List<string>(); int i = 0;
            // This is a space-separated hex command string that the sensor write routine takes as
            // it stands. It has no placeholder, unlike the delete command below.
            string FP_CMD_Read_Template_Table = "02 7D 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 7F 00";

            RetryCount = GlobalRetryCount;
            lRetValue = ProtocolWriteToFingerPrintSensor(FP_CMD_Read_Template_Table, 1);
            while ((lRetValue == ResultCode.RC_Timeout || lRetValue == ResultCode.RC_GeneralFail) && RetryCount-- > 0)
                lRetValue = ProtocolWriteToFingerPrintSensor(FP_CMD_Read_Template_Table, 1);

            if (lRetValue != ResultCode.RC_Success) return lRetValue;

            // We need some delay for the data to be readable
            Thread.Sleep(1000);

            // Get Data Len
            GlobalRetryCount = 10;
            RetryCount = GlobalRetryCount;
            lRetValue = ProtocolGetTotalFingerPrintDataLen();
            while ((lRetValue == ResultCode.RC_Timeout || lRetValue == ResultCode.RC_GeneralFail) && RetryCount-- > 0)
                lRetValue = ProtocolGetTotalFingerPrintDataLen();
            if (lRetValue != ResultCode.RC_Success) return lRetValue;

            //  Get number of templates
            i = (FP_Total_Data_Len - 20) / 4;
            // A total below 20 would give a negative array size, so it is reported as a failure
            // here rather than left to throw.
            if (i < 0) return ResultCode.RC_GeneralFail;

            // Set total number of templates
            FingerPrintList = new long[i];

            // Ask for data from sensor till  we get all of it
            for (int k = 0; k < FP_Total_Data_Len; k += 900)
            {
                GlobalRetryCount = 10;
                // A pause before each chunk request and another after it give the sensor time
                // between windows.
                Thread.Sleep(300);
                RetryCount = GlobalRetryCount;
                lRetValue = ProtocolDownloadFingerPrintData(k, k + 900);
                while ((lRetValue == ResultCode.RC_Timeout || lRetValue == ResultCode.RC_GeneralFail) && RetryCount-- > 0)
                    lRetValue = ProtocolDownloadFingerPrintData(k, k + 900);
                if (lRetValue != ResultCode.RC_Success)
                {
                    return lRetValue;
                }
                // We need some delay for the data to be readable
                Thread.Sleep(300);
            }
            if (FP_Data_Len < 40) return ResultCode.RC_GeneralFail;
            // This confirms that every entry, at offsets 20 to 20 + 4n, lies inside the buffer
            // before any of it is read.
            if (20 + (long)FingerPrintList.Length * 4 > FingerPrint_Data.Length) return ResultCode.RC_GeneralFail;
            // Use fingerprint data
            for (i = 0; i < FingerPrintList.Length; i++)
            {
                // Each ID is read little-endian, highest byte first into the accumulator. Bytes 01
                // 02 03 04 give 0x04030201. The entries start at 0 from new long[i], so nothing
                // carries over.
                FingerPrintList[i] = FingerPrintList[i] * 256 + FingerPrint_Data[20 + i * 4 + 3];
                FingerPrintList[i] = FingerPrintList[i] * 256 + FingerPrint_Data[20 + i * 4 + 2];
                FingerPrintList[i] = FingerPrintList[i] * 256 + FingerPrint_Data[20 + i * 4 + 1];
                FingerPrintList[i] = FingerPrintList[i] * 256 + FingerPrint_Data[20 + i * 4 + 0];
                Data.Add(FingerPrintList[i].ToString());
            }

            return ResultCode.RC_Success;
        }
        private void AssembleFingerPrintData(byte[] data)
        {
            if (data == null || data.Length < 20) return;
            // The chunk offset sits in bytes 14 and 15 and is read big-endian, the same place
            // UDP_Add_Header puts Param1.
            int Current_Len = data[14] * 256 + data[15];
            int Total_Len = data[16] * 256 + data[17];
            // Packets that would write past FingerPrint_Data are dropped whole, with no partial
            // copy.
            if ((long)Current_Len + data.Length - 20 > FingerPrint_Data.Length) return;
            for (int i = 20; i < data.Length; i++)
            {
                // Payload byte i lands at offset Current_Len + (i - 20). The packet's own offset
                // field places each chunk, so chunks can arrive in any order.
                FingerPrint_Data[Current_Len - 20 + i] = data[i];
            }
            // FP_Data_Len records the size of the last packet, header included, not the total
            // assembled so far.
            FP_Data_Len = data.Length;
            // Only the chunk at offset 0 carries the sensor's total length, stored little-endian
            // in bytes 32 to 35; bytes 10, 00, 00, 00 mean 16.
            if (Current_Len == 0 && data.Length >= 36) FP_Total_Data_Len_From_Sensor_Packet = (data[35] * 256 * 256 * 256 + data[34] * 256 * 256 + data[33] * 256 + data[32]);
        }
        public ResultCode DeleteAllFingerPrints()
        {
            // Ask for delete all
            string FP_CMD_Delete_All_Fingerprints = "02 76 00 00 0 0 0 0 00 00 00 00 00 00 00 00 00 00 CHKSUM 00";
            int Checksum_Total = 0;
            int d = 0;
            // The checksum is the sum of every hex token before the CHKSUM placeholder. The tokens
            // "0" and "00" both add nothing.
            while (FP_CMD_Delete_All_Fingerprints.Split(' ')[d] != "CHKSUM")
            {
                Checksum_Total += System.Convert.ToInt16(FP_CMD_Delete_All_Fingerprints.Split(' ')[d], 16); d++;
            }
            // The sum 0x02 + 0x76 = 0x78 is kept modulo 256. It is then written as lowercase hex
            // with no padding, here "78", so a sum below 16 would give a single digit.
            Checksum_Total = Checksum_Total % 256;

            FP_CMD_Delete_All_Fingerprints = FP_CMD_Delete_All_Fingerprints.Replace("CHKSUM", System.Convert.ToString(Checksum_Total, 16));

            GlobalRetryCount = 10;
            ResultCode lRetValue = ProtocolWriteToFingerPrintSensor(FP_CMD_Delete_All_Fingerprints, 1);
            while ((lRetValue == ResultCode.RC_Timeout || lRetValue == ResultCode.RC_GeneralFail) && GlobalRetryCount-- > 0)
                lRetValue = ProtocolWriteToFingerPrintSensor(FP_CMD_Delete_All_Fingerprints, 1);

            return lRetValue;
        }
        /// <summary>
        /// Set the system internal clock for logging events time.
        /// </summary>
        /// <param name="Hour">Hour of day. 0 - 23.</param>
        /// <param name="Min">Minute. 0 - 59.</param>
        /// <param name="Sec">Second. 0 - 59.</param>
        /// <returns></returns>
        public ResultCode SetTime(int Hour/*0 - 23*/, int Min/*0 - 59*/, int Sec/*0 - 59*/)
        {
            ResultCode lRetValue;
            GlobalRetryCount = 10;
            lRetValue = ProtocolSetTime(Hour, Min, Sec);
            while ((lRetValue == ResultCode.RC_Timeout || lRetValue == ResultCode.RC_GeneralFail) && GlobalRetryCount-- > 0)
                lRetValue = ProtocolSetTime(Hour, Min, Sec);
            return lRetValue;
        }
        /// <summary>
        /// Set the system date for logging events date.
        /// </summary>
        /// <param name="Year">Last two digits of the year in BCD, such as 0x12 for 2012.</param>
        /// <param name="Month">Month of year in BCD. 0x01 - 0x12.</param>
        /// <param name="Day">Day of month in BCD. 0x01 - 0x31.</param>
        /// <param name="WeekDay">Week day.</param>
        /// <returns></returns>
        public ResultCode SetDate(int Year/*BCD year 0x00 - 0x99*/, int Month/*BCD month 0x01 - 0x12*/, int Day/*BCD day 0x01 - 0x31*/, int WeekDay)
        {
            ResultCode lRetValue;
            GlobalRetryCount = 10;
            lRetValue = ProtocolSetDate(Year, Month, Day, WeekDay);
            while ((lRetValue == ResultCode.RC_Timeout || lRetValue == ResultCode.RC_GeneralFail) && GlobalRetryCount-- > 0)
                lRetValue = ProtocolSetDate(Year, Month, Day, WeekDay);
            return lRetValue;
        }
        /// <summary>
        /// Set the state of the device keyboard.
        /// </summary>
        /// <param name="LockStatus">True to lock the keyboard, false to unlock it.</param>
        /// <returns></returns>
        public ResultCode SetKeyboardLock(bool LockStatus)
        {
            ResultCode lRetValue;
            GlobalRetryCount = 10;
            lRetValue = ProtocolSetKeyboardLock(LockStatus);
            while ((lRetValue == ResultCode.RC_Timeout || lRetValue == ResultCode.RC_GeneralFail) && GlobalRetryCount-- > 0)
                lRetValue = ProtocolSetKeyboardLock(LockStatus);
            return lRetValue;
        }
        public ResultCode SendVariablesToComputer(int page, ref byte[] BA)
        {
            ResultCode lRetValue;
            lRetValue = ProtocolSendVariablesToComputer(page);
            while ((lRetValue == ResultCode.RC_Timeout || lRetValue == ResultCode.RC_GeneralFail) && GlobalRetryCount-- > 0)
                lRetValue = ProtocolSendVariablesToComputer(page);
            if (lRetValue == ResultCode.RC_Success)
            {
                // BA must hold at least 256 bytes, because the whole FlashMemoryData page is
                // copied.
                for (int i = 0; i < 256; i++)
                    BA[i] = FlashMemoryData[i];
            }
            return lRetValue;
        }

        //Protocols
        /// <summary>
        /// Set the system internal clock for logging events time.
        /// </summary>
        /// <param name="Hour">Hour of day. 0 - 23.</param>
        /// <param name="Min">Minute. 0 - 59.</param>
        /// <param name="Sec">Second. 0 - 59.</param>
        /// <returns></returns>
        public ResultCode ProtocolSetTime(int Hour/*0 - 23*/, int Min/*0 - 59*/, int Sec/*0 - 59*/)
        {
            byte[] BA = new byte[30];
            int i, j, k;
            i = UDP_Add_Header(ref BA, 113, 0, 0);
            int hi = i;

            j = hi;
            // Convert.ToByte throws OverflowException on values outside 0 to 255, before anything
            // is sent.
            BA[j++] = Convert.ToByte(Hour);
            BA[j++] = Convert.ToByte(Min);
            BA[j++] = Convert.ToByte(Sec);

            j = j - hi;
            // The body length goes big-endian into header bytes 18 and 19. Three time bytes give
            // 0x00, 0x03.
            BA[i - 2] = Convert.ToByte(j / 256);
            BA[i - 1] = Convert.ToByte(j % 256);

            Send(BA, i + j);

            // The wait handle is cleared just before waiting, so BlockingCheck blocks until a
            // reply signals it.
            prvWaitHandle.Reset();

            return BlockingCheck();
        }
        /// <summary>
        /// Set the system date for logging events date.
        /// </summary>
        /// <param name="Year">Last two digits of the year in BCD, such as 0x12 for 2012.</param>
        /// <param name="Month">Month of year in BCD. 0x01 - 0x12.</param>
        /// <param name="Day">Day of month in BCD. 0x01 - 0x31.</param>
        /// <param name="WeekDay">Week day.</param>
        /// <returns></returns>
        public ResultCode ProtocolSetDate(int Year/*BCD year 0x00 - 0x99*/, int Month/*BCD month 0x01 - 0x12*/, int Day/*BCD day 0x01 - 0x31*/, int WeekDay)
        {
            byte[] BA = new byte[30];
            int i, j, k;
            i = UDP_Add_Header(ref BA, 115, 0, 0);
            int hi = i;

            //  body   
            j = hi;
            // Year goes through Convert.ToByte as well, so it must already be 0 to 255 here.
            BA[j++] = Convert.ToByte(Year);
            BA[j++] = Convert.ToByte(Month);
            BA[j++] = Convert.ToByte(Day);
            BA[j++] = Convert.ToByte(WeekDay);

            j = j - hi;
            BA[i - 2] = Convert.ToByte(j / 256);
            BA[i - 1] = Convert.ToByte(j % 256);

            Send(BA, i + j);

            prvWaitHandle.Reset();

            return BlockingCheck();
        }
        /// <summary>
        /// Set the state of the device keyboard.
        /// </summary>
        /// <param name="LockStatus">True to lock the keyboard, false to unlock it.</param>
        /// <returns></returns>
        public ResultCode ProtocolSetKeyboardLock(bool LockStatus)
        {
            byte[] BA = new byte[30];
            int i, j, k;
            i = UDP_Add_Header(ref BA, 173, 0, 0);
            int hi = i;

            j = hi;
            // Convert.ToByte(bool) gives 1 for locked and 0 for unlocked.
            BA[j++] = Convert.ToByte(LockStatus);

            j = j - hi;
            BA[i - 2] = Convert.ToByte(j / 256);
            BA[i - 1] = Convert.ToByte(j % 256);

            Send(BA, i + j);

            prvWaitHandle.Reset();

            return BlockingCheck();
        }
        public ResultCode MarkRecord(long CardID, DateTime RecordDateTime, byte EntryType, byte ReaderType)
        {
            int CustomDateTime_Year = 255;
            int CustomDateTime_Month = 255;
            int CustomDateTime_Day = 255;
            int CustomDateTime_Hour = 255;
            int CustomDateTime_Min = 255;
            int CustomDateTime_Sec = 255;
            // DateTime.MinValue means no date. Every field then stays 255.
            if (RecordDateTime > DateTime.MinValue)
            {
                // Each field is sent as packed BCD of its last two digits. 2024 gives 24, which
                // becomes 2*16 + 4 = 0x24. The value 255 (0xFF) is kept when no date is given.
                CustomDateTime_Year = (RecordDateTime.Year % 100 / 10) * 16 + (RecordDateTime.Year % 100 % 10);
                CustomDateTime_Month = (RecordDateTime.Month % 100 / 10) * 16 + (RecordDateTime.Month % 100 % 10);
                CustomDateTime_Day = (RecordDateTime.Day % 100 / 10) * 16 + (RecordDateTime.Day % 100 % 10);
                CustomDateTime_Hour = (RecordDateTime.Hour % 100 / 10) * 16 + (RecordDateTime.Hour % 100 % 10);
                CustomDateTime_Min = (RecordDateTime.Minute % 100 / 10) * 16 + (RecordDateTime.Minute % 100 % 10);
                CustomDateTime_Sec = (RecordDateTime.Second % 100 / 10) * 16 + (RecordDateTime.Second % 100 % 10);
            }

            GlobalRetryCount = 10;
            ResultCode lRetValue = ProtocolMarkRecord(CardID, CustomDateTime_Year, CustomDateTime_Month, CustomDateTime_Day, CustomDateTime_Hour, CustomDateTime_Min, CustomDateTime_Sec, EntryType, ReaderType);
            while ((lRetValue == ResultCode.RC_Timeout || lRetValue == ResultCode.RC_GeneralFail) && GlobalRetryCount-- > 0)
                lRetValue = ProtocolMarkRecord(CardID, CustomDateTime_Year, CustomDateTime_Month, CustomDateTime_Day, CustomDateTime_Hour, CustomDateTime_Min, CustomDateTime_Sec, EntryType, ReaderType);
            return lRetValue;
        }
        /// <summary>
        /// Marks the record as sent to server.
        /// </summary>
        /// <param name="UNIC">Unique identifier of the record.</param>
        /// <returns></returns>
        public ResultCode MarkRecordByUNIC(string UNIC)
        {
            GlobalRetryCount = 10;
            ResultCode lRetValue = ProtocolMarkRecordByUNIC(UNIC);
            while ((lRetValue == ResultCode.RC_Timeout || lRetValue == ResultCode.RC_GeneralFail) && GlobalRetryCount-- > 0)
                lRetValue = ProtocolMarkRecordByUNIC(UNIC);
            return lRetValue;
        }
        public ResultCode ProtocolMarkRecord(long CardID, int Year, int Month, int Day, int Hour, int Min, int Sec, byte EntryType, byte ReaderType)
        {
            // A pause before every mark request, including each retry.
            System.Threading.Thread.Sleep(300);

            byte[] BA = new byte[40];
            int i, j, k;
            i = UDP_Add_Header(ref BA, 144, 0, 0);
            int hi = i;

            j = hi;
            // The card number is sent as 10 BCD digits in 5 bytes, most significant digits first.
            // 1234567890 becomes 12 34 56 78 90, and digits above the tenth are dropped.
            BA[j++] = Convert.ToByte(CardID / 1000000000 % 10 * 16 + CardID / 100000000 % 10);
            BA[j++] = Convert.ToByte(CardID / 10000000 % 10 * 16 + CardID / 1000000 % 10);
            BA[j++] = Convert.ToByte(CardID / 100000 % 10 * 16 + CardID / 10000 % 10);
            BA[j++] = Convert.ToByte(CardID / 1000 % 10 * 16 + CardID / 100 % 10);
            BA[j++] = Convert.ToByte(CardID / 10 % 10 * 16 + CardID / 1 % 10);
            BA[j++] = Convert.ToByte(Year);
            BA[j++] = Convert.ToByte(Month);
            BA[j++] = Convert.ToByte(Day);
            BA[j++] = Convert.ToByte(Hour);
            BA[j++] = Convert.ToByte(Min);
            BA[j++] = Convert.ToByte(Sec);
            BA[j++] = Convert.ToByte(EntryType);
            BA[j++] = Convert.ToByte(ReaderType);

            j = j - hi;
            BA[i - 2] = Convert.ToByte(j / 256);
            BA[i - 1] = Convert.ToByte(j % 256);

            Send(BA, i + j);

            prvWaitHandle.Reset();

            return BlockingCheck();
        }
        /// <summary>
        /// Marks the record as sent to server.
        /// </summary>
        /// <param name="UNIC">Unique identifier of the record.</param>
        /// <returns></returns>
        public ResultCode ProtocolMarkRecordByUNIC(string UNIC)
        {
            byte[] BA = new byte[30];
            int i, j, k;
            i = UDP_Add_Header(ref BA, 162, 0, 0);
            int hi = i;

            j = hi;
            // UNIC must have at least 10 characters. Its parts are characters 0-3, 4-6 and 7-9,
            // each parsed as a decimal number of 0 to 255. Anything else makes Convert.ToByte
            // throw rather than return a ResultCode.
            BA[j++] = Convert.ToByte(UNIC.Substring(0, 4));
            BA[j++] = Convert.ToByte(UNIC.Substring(4, 3));
            BA[j++] = Convert.ToByte(UNIC.Substring(7, 3));

            j = j - hi;
            BA[i - 2] = Convert.ToByte(j / 256);
            BA[i - 1] = Convert.ToByte(j % 256);

            Send(BA, i + j);

            prvWaitHandle.Reset();

            return BlockingCheck();
        }
        /// <summary>
        /// Gets the count of log events.
        /// </summary>
        /// <param name="OnlyUnmarked">Count only the unmarked events or all events.</param>
        /// <param name="FromDate">The start date to count within.</param>
        /// <param name="ToDate">The end date to count within.</param>
        public ResultCode GetRecordsCount(bool OnlyUnmarked, DateTime FromDate, DateTime ToDate, ref long L_UnMarkedRecordCount)
        {
            int FromDate_Year = 255;
            int FromDate_Month = 255;
            int FromDate_Day = 255;
            int ToDate_Year = 255;
            int ToDate_Month = 255;
            int ToDate_Day = 255;

            // MinValue for FromDate and MaxValue for ToDate leave those fields at 255, meaning no
            // filter. Hours, minutes and seconds are always sent as 255.
            if (FromDate > DateTime.MinValue)
            {
                FromDate_Year = (FromDate.Year % 100 / 10) * 16 + (FromDate.Year % 100 % 10);
                FromDate_Month = (FromDate.Month % 100 / 10) * 16 + (FromDate.Month % 100 % 10);
                FromDate_Day = (FromDate.Day % 100 / 10) * 16 + (FromDate.Day % 100 % 10);
            }

            if (ToDate < DateTime.MaxValue)
            {
                ToDate_Year = (ToDate.Year % 100 / 10) * 16 + (ToDate.Year % 100 % 10);
                ToDate_Month = (ToDate.Month % 100 / 10) * 16 + (ToDate.Month % 100 % 10);
                ToDate_Day = (ToDate.Day % 100 / 10) * 16 + (ToDate.Day % 100 % 10);
            }
            // The first attempt runs before the retry count is reset, so the loop still allows up
            // to 10 retries after it.
            ResultCode lRetValue = ProtocolGetRecordsCount(OnlyUnmarked, FromDate_Year, FromDate_Month, FromDate_Day, 255, 255, 255, ToDate_Year, ToDate_Month, ToDate_Day, 255, 255, 255);
            GlobalRetryCount = 10;
            while ((lRetValue == ResultCode.RC_Timeout || lRetValue == ResultCode.RC_GeneralFail) && GlobalRetryCount-- > 0)
                lRetValue = ProtocolGetRecordsCount(OnlyUnmarked, FromDate_Year, FromDate_Month, FromDate_Day, 255, 255, 255, ToDate_Year, ToDate_Month, ToDate_Day, 255, 255, 255);
            if (lRetValue == ResultCode.RC_Success)
            {
                L_UnMarkedRecordCount = this.UnMarkedRecordCount;
            }
            return lRetValue;
        }
        /// <summary>
        /// Gets the count of log events.
        /// </summary>
        /// <param name="OnlyUnmarked">Count only the unmarked events or all events.</param>
        /// <param name="FromYear">The start year to count within. If you don't want a year based filter then you need to specify 255.</param>
        /// <param name="FromMonth">The start month of year to count within. If you don't want a month based filter then you need to specify 255.</param>
        /// <param name="FromDay">The start day of month to count within. If you don't want a day based filter then you need to specify 255.</param>
        /// <param name="FromHour">The start hour to count within. If you don't want a hour based filter then you need to specify 255.</param>
        /// <param name="FromMin">The start minute to count within. If you don't want a minute based filter then you need to specify 255.</param>
        /// <param name="FromSec">The start second to count within. If you don't want a second based filter then you need to specify 255.</param>
        /// <param name="ToYear">The end year to count within. If you don't want a year based filter then you need to specify 255.</param>
        /// <param name="ToMonth">The end month of year to count within. If you don't want a month based filter then you need to specify 255.</param>
        /// <param name="ToDay">The end day of month to count within. If you don't want a day based filter then you need to specify 255.</param>
        /// <param name="ToHour">The end hour to count within. If you don't want a hour based filter then you need to specify 255.</param>
        /// <param name="ToMin">The end minute to count within. If you don't want a minute based filter then you need to specify 255.</param>
        /// <param name="ToSec">The end second to count within. If you don't want a second based filter then you need to specify 255.</param>
        public ResultCode ProtocolGetRecordsCount(bool OnlyUnmarked, int FromYear, int FromMonth, int FromDay, int FromHour, int FromMin, int FromSec, int ToYear, int ToMonth, int ToDay, int ToHour, int ToMin, int ToSec)
        {
            byte[] BA = new byte[35];
            int i, j, k;
            i = UDP_Add_Header(ref BA, 145, 0, 0);
            int hi = i;

            j = hi;
            // The mode byte takes 0x1 when there is no year filter or 0x4 when there is one, and
            // 0x10 or 0x40 for the hour filter in the same way. Only FromYear and FromHour decide
            // it.
            BA[j] = Convert.ToByte(0);
            if (FromYear == 255)
                BA[j] |= 0x1;
            else
                BA[j] |= 0x4;
            if (FromHour == 255)
                BA[j] |= 0x10;
            else
                BA[j] |= 0x40;
            j++;

            // Selector byte: 6 counts only unmarked records and 7 counts all records.
            if (OnlyUnmarked)
                BA[j++] = Convert.ToByte(6);
            else
                BA[j++] = Convert.ToByte(7);
            BA[j++] = Convert.ToByte(FromYear);
            BA[j++] = Convert.ToByte(FromMonth);
            BA[j++] = Convert.ToByte(FromDay);
            BA[j++] = Convert.ToByte(ToYear);
            BA[j++] = Convert.ToByte(ToMonth);
            BA[j++] = Convert.ToByte(ToDay);
            // The date fields for both ends come before any of the time fields. The order is fixed
            // by position, not by tag.
            BA[j++] = Convert.ToByte(FromHour);
            BA[j++] = Convert.ToByte(FromMin);
            BA[j++] = Convert.ToByte(FromSec);
            BA[j++] = Convert.ToByte(ToHour);
            BA[j++] = Convert.ToByte(ToMin);
            BA[j++] = Convert.ToByte(ToSec);

            // The body here is 14 bytes: the mode, the selector, six date bytes and six time
            // bytes.
            j = j - hi;
            BA[i - 2] = Convert.ToByte(j / 256);
            BA[i - 1] = Convert.ToByte(j % 256);

            Send(BA, i + j);
            
            prvWaitHandle.Reset();

            return BlockingCheck();
        }
        public ResultCode IsMemoryFormatted(ref bool L_IsFormatted)
        {
            ResultCode lRetValue;
            GlobalRetryCount = 10;
            lRetValue = ProtocolIsMemoryFormatted();
            while ((lRetValue == ResultCode.RC_Timeout || lRetValue == ResultCode.RC_GeneralFail) && GlobalRetryCount-- > 0)
                lRetValue = ProtocolIsMemoryFormatted();
            if (lRetValue == ResultCode.RC_Success)
            {
                L_IsFormatted = IsFormatted;
            }
            return lRetValue;
        }
        /// <summary>
        /// Gets the system internal clock.
        /// </summary>
        /// <returns></returns>
        public ResultCode GetTime(ref int Hour/*0 - 23*/, ref int Min/*0 - 59*/, ref int Sec/*0 - 59*/)
        {
            ResultCode lRetValue;
            GlobalRetryCount = 10;
            lRetValue = ProtocolGetTime();
            while ((lRetValue == ResultCode.RC_Timeout || lRetValue == ResultCode.RC_GeneralFail) && GlobalRetryCount-- > 0)
                lRetValue = ProtocolGetTime();
            if (lRetValue == ResultCode.RC_Success)
            {
                Hour = byHour;
                Min = byMin;
                Sec = bySec;
            }
            return lRetValue;
        }

        ///<summary>
        ///Check if the device is connected
        ///</summary>
        ///<returns></returns>
        public bool IsConnected()
        {
            return ProtocolIsConnected();
        }
        /// <summary>
        /// Gets the software version the specified deivce is running.
        /// </summary>
        /// <param name="Version"></param>
        /// <returns></returns>
        public ResultCode GetSoftwareVersion(ref string Version)
        {
            ResultCode lRetValue;
            GlobalRetryCount = 10;
            lRetValue = ProtocolGetSoftwareVersion();
            while ((lRetValue == ResultCode.RC_Timeout || lRetValue == ResultCode.RC_GeneralFail) && GlobalRetryCount-- > 0)
                lRetValue = ProtocolGetSoftwareVersion();
            if (lRetValue == ResultCode.RC_Success)
            {
                // Each version byte is cast to a char, so the device is expected to send character
                // codes. 0x31 gives "1".
                Version = "" + (char)byMajor + "." + (char)byMinor + "." + (char)byBuild;
            }
            return lRetValue;
        }
        /// <summary>
        /// Gets the finger print sensor version.
        /// </summary>
        /// <param name="Version"></param>
        /// <returns></returns>
        public ResultCode GetFingerprintSensorVersion(ref string Version)
        {
            ResultCode lRetValue;
            GlobalRetryCount = 10;
            lRetValue = ProtocolGetFingerprintSensorVersion();
            while ((lRetValue == ResultCode.RC_Timeout || lRetValue == ResultCode.RC_GeneralFail) && GlobalRetryCount-- > 0)
                lRetValue = ProtocolGetFingerprintSensorVersion();
            if (lRetValue == ResultCode.RC_Success)
            {
                Version = sFingerprintVersion;
            }
            return lRetValue;
        }
        /// <summary>
        /// Gets the device serial number string.
        /// </summary>
        /// <param name="Serial"></param>
        /// <returns></returns>
        public ResultCode GetSerialNumber(ref string Serial)
        {
            ResultCode lRetValue;
            GlobalRetryCount = 10;
            lRetValue = ProtocolGetSerialNumber();
            while ((lRetValue == ResultCode.RC_Timeout || lRetValue == ResultCode.RC_GeneralFail) && GlobalRetryCount-- > 0)
                lRetValue = ProtocolGetSerialNumber();
            if (lRetValue == ResultCode.RC_Success)
            {
                Serial = sSerial;
            }
            return lRetValue;
        }
        /// <summary>
        /// Gets the system date for logging events date.
        /// </summary>
        /// <param name="Year">Full friendly year.</param>
        /// <param name="Month">Month of year 1 - 12.</param>
        /// <param name="Day">Day of month 1 - 31.</param>
        /// <returns></returns>
        public ResultCode GetDate(ref int Year/*Full friendly year*/, ref int Month/*Month of year 1 - 12*/, ref int Day/*Day of month 1 - 31*/)
        {
            ResultCode lRetValue;
            GlobalRetryCount = 10;
            lRetValue = ProtocolGetDate();
            while ((lRetValue == ResultCode.RC_Timeout || lRetValue == ResultCode.RC_GeneralFail) && GlobalRetryCount-- > 0)
                lRetValue = ProtocolGetDate();
            if (lRetValue == ResultCode.RC_Success)
            {
                Year = byYear;
                Month = byMonth;
                Day = byDay;
            }
            return lRetValue;
        }
        public ResultCode FactoryDefault()
        {
            UdpClient udcMessageSender;
            byte[] BA = new byte[20];
            int i, j, k;
            udcMessageSender = new UdpClient(DeviceIP, DevicePort);
            i = UDP_Add_Header(ref BA, 117, 0, 0);
            int hi = i;

            //  body   
            j = hi;

            // The body is empty, so the length bytes are 0, 0 and only the 20-byte header is sent.
            // This command always goes over UDP, whatever CCommands.Protocol is set to.
            j = j - hi;
            BA[i - 2] = Convert.ToByte(j / 256);
            BA[i - 1] = Convert.ToByte(j % 256);

            udcMessageSender.Send(BA, i + j);

            prvWaitHandle.Reset();

            return BlockingCheck();
        }
        public ResultCode GetUsersCount(ref int L_UsersCount)
        {
            ResultCode lRetValue;
            GlobalRetryCount = 10;
            // This count is a local copy, so GlobalRetryCount is left at 10 for the next command.
            int RetryCount = GlobalRetryCount;
            lRetValue = ProtocolGetUsersCount();
            while ((lRetValue == ResultCode.RC_Timeout || lRetValue == ResultCode.RC_GeneralFail) && RetryCount-- > 0)
                lRetValue = ProtocolGetUsersCount();
            if (lRetValue == ResultCode.RC_Success)
            {
                L_UsersCount = UsersCount;
            }
            return lRetValue;
        }

        /// <summary>
        /// This returns 0 when no key could be obtained, the same value SetRelay and GetRelay use
        /// when no password is given.
        /// </summary>
        private byte Get_Public_Key()
        {
            ResultCode lRetValue = ResultCode.RC_GeneralFail;
            GlobalRetryCount = 10;
            int RetryCount = GlobalRetryCount;
            while (RetryCount-- > 0)
            {
                lRetValue = ProtocolGetPublicKey();
                RetryCount = GlobalRetryCount;
                while ((lRetValue == ResultCode.RC_Timeout || lRetValue == ResultCode.RC_GeneralFail) && RetryCount-- > 0)
                    lRetValue = ProtocolGetPublicKey();
                // RC_Skip also ends the loop, but only RC_Success returns the key. Every other
                // outcome returns 0.
                if (lRetValue == ResultCode.RC_Success || lRetValue == ResultCode.RC_Skip) break;
                return 0; // indicate not connection and invalid
            }
            if (lRetValue == ResultCode.RC_Success)
                return byPublicKey;
            else
                return 0; //indicate not connected and invalid
        }
        public ResultCode SetRelay(byte RelayID, byte Value, byte Duration, string Password)
        {
            byte Is_Public_Key = 0;
            // The key is fetched only for a non-empty password. A null password also reaches
            // Get_Public_Key, since null != "".
            if (Password != "")
                Is_Public_Key = Get_Public_Key();
            ResultCode lRetValue = ProtocolSetRelay(RelayID, Value, Duration, Password, Is_Public_Key);
            GlobalRetryCount = 10;

            while ((lRetValue == ResultCode.RC_Timeout || lRetValue == ResultCode.RC_GeneralFail) && GlobalRetryCount-- > 0)
                lRetValue = ProtocolSetRelay(RelayID, Value, Duration, Password, Is_Public_Key);
            return lRetValue;
        }
        public ResultCode GetRelay(string Password, ref string Status)
        {
            byte Is_Public_Key = 0;
            if (Password != "")
                Is_Public_Key = Get_Public_Key();
            ResultCode lRetValue = ProtocolGetRelay(Password, Is_Public_Key);

            GlobalRetryCount = 10;
            while ((lRetValue == ResultCode.RC_Timeout || lRetValue == ResultCode.RC_GeneralFail) && GlobalRetryCount-- > 0)
                lRetValue = ProtocolGetRelay(Password, Is_Public_Key);
            if (lRetValue == ResultCode.RC_Success)
            {
                Status = sRelayStatus;
            }
            return lRetValue;
        }
        ///<summary>
        /// Gets the memory status. IsFormatted will be true of the memory is formatted.
        ///</summary>
        ///<returns></returns>
        public ResultCode ProtocolIsMemoryFormatted()
        {
            byte[] BA = new byte[21];
            int i, j, k;
            i = UDP_Add_Header(ref BA, 174, 0, 0);
            int hi = i;

            j = hi;
            BA[j++] = Convert.ToByte(0);

            j = j - hi;
            BA[i - 2] = Convert.ToByte(j / 256);
            BA[i - 1] = Convert.ToByte(j % 256);

            Send(BA, i + j);

            prvWaitHandle.Reset();

            return BlockingCheck();
        }
    }
}
