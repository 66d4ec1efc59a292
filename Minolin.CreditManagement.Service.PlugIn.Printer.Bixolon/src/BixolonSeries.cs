using System;
using System.Data;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Net.NetworkInformation;
using PrintManager = Minolin.CreditManagement.Service.PlugIn.Printer.Bixolon;
using System.IO;
using Solmevel.PlugInManagement;
using System.Net.Sockets;
using System.Drawing.Printing;

namespace Minolin.CreditManagement.Service.PlugIn.Printer.Bixolon
{
    /// <summary>
    /// سری دستگاه‌های حرارتی بکسولون
    /// </summary>
    [Solmevel.PlugInManagement.PlugInAttribute("BixolonSeries")]
    public class BixolonSeries : Solmevel.PlugInManagement.PlugIn, IPrinterPlugIn
    {
        #region IPrinterPlugIn Member


        public bool SupportsCutting
        {
            get { return true; }
        }

        #endregion

        #region IPlugIn

        public int DeviceID { get; set; }

        /// <summary>
        /// پورت تنظیم شده
        /// </summary>
        public int Port { get; set; }

        /// <summary>
        /// آدرس‌آی پی تنظیم شده
        /// </summary>
        public string IPAddress { get; set; }

        #region IPlugIn Members

        public override string Description
        {
            get { return "Bixolon Series"; }
        }

        public override System.Version Version
        {
            get { return new Version(1, 0, 0, 0); }
        }

        public override string UniqueKey
        {
            get { return this.IPAddress + ":" + this.Port.ToString(); }
        }

        #endregion
        #endregion

        #region IPrinterPlugIn
        /// <summary>
        /// Gets the horizantal dpi.
        /// </summary>
        /// <value>The horizantal dpi.</value>
        public float HorizantalDPI
        {
            get { return 180; }
        }

        /// <summary>
        /// Gets the vertical dpi.
        /// </summary>
        /// <value>The vertical dpi.</value>
        public float VerticalDPI
        {
            get { return 180; }
        }

        /// <summary>
        /// Gets the maximum width.
        /// </summary>
        /// <value>The maximum width.</value>
        public float MaxWidth
        {
            // Printable width in dots: 2.83 × 180 = 509.4.
            get { return 2.83F * 180; }
        }

        /// <summary>
        /// Gets or sets the paper kind.
        /// </summary>
        /// <value>The paper kind.</value>
        public PaperKind PaperKind
        {
            get
            {
                return PaperKind.Custom;
            }
            set
            {
                // The paper kind is always Custom and cannot be set.
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// چاپ یک عکس
        /// </summary>
        /// <param name="bmp">عکسی که چاپ می‌شود</param>
        public void Print(Bitmap bmp)
        {
            // The arguments are downBit 3, skewBit 2, upBit 3, threshold 123 and divisor 8. The
            // three weights add up to 8, so all of a pixel's error is spread over its neighbours.
            byte[] obj = this.ChangeImageColorToBlackAndWhite(bmp, 3, 2, 3, 123, 8);
            int len = obj.Length;
            // These four bytes land in the spare tail left by ChangeImageColorToBlackAndWhite, so
            // the cut follows the raster data without a second send. Without that spare tail they
            // would overwrite the last image row.
            obj[len - 4] = 0x1d;
            obj[len - 3] = 0x56;
            obj[len - 2] = 0x41;
            obj[len - 1] = 0x00;
            this.SendCommand(obj, null, false);
        }

        /// <summary>
        /// چاپ یک رشته
        /// </summary>
        /// <param name="text">متنی که چاپ می‌شود</param>
        /// <param name="lfcr">آیا با بازگشت خط و پایان خط سند کنونی پرینت می‌شود؟</param>
        /// <param name="hasLogo">چاپ لوگو هم در صورت نیاز</param>
        public void Print(string text, bool lfcr, bool hasLogo)
        {
            if (lfcr)
            {
                List<byte> array = new List<byte>();
                // The logo command here is four bytes, while PrintLogo sends a fifth byte (48).
                if (hasLogo)
                    array.AddRange(new byte[] { 0x1c, 0x70, 0x01, 0x00 });

                // Each piece split on '\n' gets a line feed, and the job ends with a cut. A '\r'
                // before the '\n' is passed on to the conversion.
                foreach (var item in text.Split('\n'))
                {
                    array.AddRange(PrintManager.CMessageConvert.ConvertWinMessageToByte(item));
                    array.Add(0x0A);
                }

                array.AddRange(new byte[] { 0x1d, 0x56, 0x41, 0x00 });
                this.SendCommand(array.ToArray(), null, false);
            }
            else
            {
                // Text and line feed go out over two separate connections.
                this.SendCommand(PrintManager.CMessageConvert.ConvertWinMessageToByte(text), null, false);
                LineFeed();
            }
        }
        #endregion

        /// <summary>
        /// ارسال دستورات به پرینتر
        /// </summary>
        /// <param name="array">فرمانی که ارسال می‌شود</param>
        public int SendCommand(byte[] array, byte[] receiveBuffer, bool isTransmitStatus)
        {
            int result = 0;
            // A new connection is opened for every command. The connect wait is capped at one
            // second; after a timeout or any exception nothing is sent and 0 is returned.
            using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
            {
                try
                {
                    System.IAsyncResult async = socket.BeginConnect(System.Net.IPAddress.Parse(this.IPAddress), this.Port, null, null);
                    if (async.AsyncWaitHandle.WaitOne(1000))
                    {
                        socket.EndConnect(async);

                        socket.Send(array);
                        // Returns the number of bytes read, which can be fewer than the buffer
                        // length.
                        if (receiveBuffer != null) { result = socket.Receive(receiveBuffer); }
                        if (isTransmitStatus) { socket.Send(new byte[] { 27, 64, }); socket.Send(new byte[] { 29, 97, 0, }); }

                        // Disconnect from socket
                        socket.BeginDisconnect(false, null, null);
                    }
                }
                catch { }
            }

            return result;
        }

        /// <summary>
        /// دستور برش کاغذ
        /// </summary>
        public void Cut()
        {
            byte[] t = new byte[] { 0x1D, 0x56, 0x41, 0x00 };
            SendCommand(t, null, false);
        }

        /// <summary>
        /// تبدیل یک تصویر به سیاه و سفید
        /// </summary>
        /// <param name="orgImage">تصویر ورودی</param>
        /// <param name="downBit">چگالی سطر بعدی در صورت عدم وجود پیکسل سیاه</param>
        /// <param name="skewBit">چگالی سطر بعدی در صورت وجود پیکسل سیاه</param>
        /// <param name="upBit">چگالی سطر فعلی در صورت وجود پیکسل سیاه</param>
        /// <param name="thresholdBit">شدت رنگ</param>
        /// <param name="divisorBit">چگالی رنگ</param>
        /// <returns>کد مورد نظر برای چاپ عکس در پرینتر</returns>
        public unsafe byte[] ChangeImageColorToBlackAndWhite(Bitmap orgImage, byte downBit, byte skewBit, byte upBit, byte thresholdBit, byte divisorBit)
        {
            if (orgImage == null)
            {
                throw new ArgumentException("bmp");
            }
            //INFO: الگوریتم تبدیل تصویر به سیاه و سفید
            // در این الگوریتم به ازای هر پیکسل در تصویر ورودی مقدار شدت رنگ آن را با استفاده از معادله زیر محاسبه می‌کنیم
            // در صورت کوچکتر بودن شدت رنگ از مقدار تعیین شده، آن پیکسل سیاه و در غیر اینصورت آن پیکسل سفید در نظر گرفته می‌شود
            // شدت رنگ = شدت رنگ پیکسل کنونی + باقیمانده ارور حاصل از شدت رنگ پیکسل قبلی + باقیمانده شدت رنگ پیکسل بالایی در تصویر ورودی
            // در صورت سیاه بودن پیکسل، مدت رنگ آن پیکسل را از شدت رنگی که قبلاً مبنای تشخیص پیکسل قرار گرفته کم می‌کنیم تا بافیمانده ارور محاسبه شود

            // خطای هر ستون برای سطر بعدی
            short[] errors = new short[orgImage.Width];
            // خطای سطر فعلی
            short errorUp = 0;
            // خطای سطر بعدی
            short errorDown = 0;

            // Pixel data starts right after the 8 header bytes. A set bit means a black dot, and
            // bit 7 is the leftmost pixel of each byte.
            int bufferPointer = 8;
            short bitCount = 0;

            // Rounds up, so a partial last byte is padded with white bits. Example: width 100
            // gives 13 bytes.
            int HorizontalBytesCountDevidedBy8 = orgImage.Width / 8;
            if (orgImage.Width % 8 != 0)
            {
                HorizontalBytesCountDevidedBy8++;
            }

            // Buffer layout: 8 header bytes, one row of HorizontalBytesCountDevidedBy8 bytes per
            // image line, and 4 spare bytes at the end that Print(Bitmap) overwrites with the cut
            // command. Example: 100x50 image gives 13 bytes per row, so 8 + 650 + 4 = 662 bytes.
            byte[] result = new byte[orgImage.Height * HorizontalBytesCountDevidedBy8 + 12];
            result[0] = 0x1d;
            result[1] = 0x76;
            result[2] = 0x30;
            result[3] = 0x00;
            // Width in bytes and height in dots are sent low byte first. A value of 65536 or more
            // cannot be represented in the two bytes.
            result[4] = (byte)(HorizontalBytesCountDevidedBy8 % 256);
            result[5] = (byte)(HorizontalBytesCountDevidedBy8 / 256);
            result[6] = (byte)(orgImage.Height % 256);
            result[7] = (byte)(orgImage.Height / 256);

            System.Drawing.Imaging.BitmapData bmpData = orgImage.LockBits(
                        new Rectangle(0, 0, orgImage.Width, orgImage.Height),
                        ImageLockMode.ReadOnly,
                        PixelFormat.Format24bppRgb);

            for (int height = 0; height < orgImage.Height; height++)
            {
                int bytePixelError = 0;

                // Stride is used instead of Width * 3 because rows in the locked buffer can be
                // padded to a 4-byte boundary.
                byte* orgImagePointer = (byte*)(void*)bmpData.Scan0 + height * bmpData.Stride;

                // each new line starts on a new byte
                if (bitCount != 0)
                {
                    bufferPointer++;
                    bitCount = 0;
                }

                for (int width = 0; width < orgImage.Width; width++)
                {
                    // Updating ErrorUp
                    if (width == 0)
                    {
                        // Column 0 takes the error left for it by the previous row and then clears
                        // it. This is needed because the += in the error update adds to whatever
                        // is already in the cell.
                        errorUp = errors[width];
                        errors[width] = 0;
                    }
                    else
                    {
                        // errorDown was read from errors[width] during the previous column, before
                        // that cell was overwritten with the new skew value. Reading errors[width]
                        // here instead would pick up this row's error.
                        errorUp = errorDown;
                    }

                    // Updating ErrorDown
                    if (width < orgImage.Width - 1)
                    {
                        errorDown = errors[width + 1];
                    }
                    else
                    {
                        errorDown = 0;
                    }

                    // Brightness is the plain average of the three channels, plus the error
                    // carried from the left and the error from the row above. The sum can go below
                    // 0 or above 255.
                    int bytePixel = bytePixelError + errorUp + (orgImagePointer[width * 3] + orgImagePointer[width * 3 + 1] + orgImagePointer[width * 3 + 2]) / 3;
                    if (bytePixel < thresholdBit)
                    {
                        // A black pixel keeps its whole value as error, and a white pixel keeps
                        // value minus 255. Example: 200 gives white with error -55, and 100 gives
                        // black with error 100.
                        bytePixelError = bytePixel;
                        result[bufferPointer] |= (byte)(1 << (7 - bitCount));// Turn "bitCount" Bit ON. Beginning from Left (as Indexing Bits from 7 to 0)
                    }
                    else
                    {
                        bytePixelError = bytePixel - 255;
                    }

                    // The error from the pixel above-left (skewBit) is already in this cell, so
                    // downBit is added to it. The next cell is then assigned, which replaces
                    // whatever the previous row had stored there.
                    errors[width] += (short)(bytePixelError * downBit / divisorBit);
                    if (width < orgImage.Width - 1)
                    {
                        errors[width + 1] = (short)(bytePixelError * skewBit / divisorBit);
                    }

                    // What remains becomes the error for the next pixel to the right. Integer
                    // division truncates toward zero, so small errors are lost.
                    bytePixelError = bytePixelError * upBit / divisorBit;

                    bitCount++;
                    if (bitCount == 8)
                    {
                        bufferPointer++;
                        bitCount = 0;
                    }
                }
            }

            // Unlock is skipped if the loop throws, which leaves the bitmap locked.
            orgImage.UnlockBits(bmpData);

            return result;
        }

        /// <summary>
        /// چک کردن خاموش و یا روشن بودن پرینتر
        /// </summary>
        /// <returns>آیا پرینتر روشن است؟</returns>
        public bool IsAlive()
        {
            Ping m = new Ping();

            try
            {
                // The second argument of Ping.Send is the timeout in milliseconds, so the
                // configured port number is used as that timeout. IsAlive checks only ICMP
                // reachability, not whether the printer port answers.
                PingReply reply = m.Send(System.Net.IPAddress.Parse(this.IPAddress), this.Port);
                if (reply.Status == IPStatus.Success)
                {
                    return true;
                }

                return false;
            }
            catch
            {
                // After an exception the ping is tried once more, and any further failure reports
                // the printer as down.
                try
                {
                    PingReply reply = m.Send(System.Net.IPAddress.Parse(this.IPAddress), this.Port);

                    if (reply.Status == IPStatus.Success)
                    {
                        return true;
                    }

                    return false;
                }
                catch (Exception) { return false; }
            }
        }

        /// <summary>
        /// Gets the printer status.
        /// </summary>
        /// <returns></returns>
        public PrinterStatus GetPrinterStatus()
        {
            byte[] data = new byte[] { 0x1D, 0x61, 0x01 };
            byte[] ret = new byte[4];

            // Receives up to four status bytes. When nothing is read they stay zero, so bit 3 of
            // ret[0] fails its check and the status is left empty.
            this.SendCommand(data, ret, true);

            PrinterStatus status = new PrinterStatus();

            // Receive Printer Status Transmission
            if ((ret[0] & 8) != 0)
            {
                if ((ret[0] & 32) == 32)
                    status |= PrinterStatus.IsOnLine;

                // Both bits 0 and 1 of the third byte must be set; the sum equals 3 only when both
                // are on.
                if ((ret[2] & 1) + (ret[2] & 2) == 3)
                    status |= PrinterStatus.PaperNearEnd;

                if ((ret[1] & 4) == 4)
                    status |= PrinterStatus.MechanicalError;

                if ((ret[1] & 8) == 8)
                    status |= PrinterStatus.CoverIsOpen;

                if ((ret[2] & 4) + (ret[2] & 8) == 12)
                    status |= PrinterStatus.PaperNotPresent;
            }

            return status;
        }

        /// <summary>
        /// یک خط کاغذ پرینتر خارج می‌شود
        /// </summary>
        public void LineFeed()
        {
            byte[] t = new byte[] { 0x0A };
            SendCommand(t, null, false);
        }

        /// <summary>
        /// چاپ لوگو در صورت داشتن
        /// </summary>
        public void PrintLogo()
        {
            byte[] t = new byte[] { 0x1c, 0x70, 0x01, 0x00, 48 };
            SendCommand(t, null, false);
        }

        #region IAdvancedPlugIn Members

        public override void CheckParameter(DataTable parameterValues, out List<ParameterCheckResult> checkResults)
        {
            checkResults = new List<ParameterCheckResult>();
        }

        #endregion
    }
}
