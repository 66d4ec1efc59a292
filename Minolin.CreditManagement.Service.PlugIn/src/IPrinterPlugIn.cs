using Solmevel.PlugInManagement;
using System;
using System.Drawing.Printing;

namespace Minolin.CreditManagement.Service.PlugIn
{
    public interface IPrinterPlugIn : IAdvancedPlugIn
    {
        int DeviceID
        {
            get;
            set;
        }

        int Port
        {
            get;
            set;
        }

        String IPAddress
        {
            get;
            set;
        }

        /// <summary>
        /// true if the printer supports cutting function
        /// </summary>
        bool SupportsCutting
        {
            get;
        }

        float HorizantalDPI
        {
            get;
        }

        float VerticalDPI
        {
            get;
        }

        float MaxWidth
        {
            get;
        }

        PaperKind PaperKind
        {
            get;
            set;
        }
        /// <summary>
        /// Prints the given text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="lfcr">if set to <c>true</c> [LFCR].</param>
        /// <param name="hasLogo">if set to <c>true</c> [has logo].</param>
        void Print(String text, bool lfcr, bool hasLogo);

        void PrintLogo();

        void LineFeed();

        /// <summary>
        /// Returns an int and fills receiveBuffer, so the caller must size the buffer for the
        /// expected reply.
        /// </summary>
        int SendCommand(byte[] array, byte[] receiveBuffer, bool isTransmitStatus);

        /// <summary>
        /// Callers should check SupportsCutting before calling Cut.
        /// </summary>
        void Cut();

        bool IsAlive();

        /// <summary>
        /// Flags can combine, so test each bit; IsOnLine is zero and means no flag is set.
        /// </summary>
        PrinterStatus GetPrinterStatus();
    }
}
