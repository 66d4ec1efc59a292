/*
 * Printer condition flags that combine bitwise; IsOnLine is zero, meaning no fault bit is set.
 */
using System;

namespace Minolin.CreditManagement.Service.PlugIn
{
    [Flags]
    public enum PrinterStatus
    {
        IsOnLine=0,
        CoverIsOpen = 0x1,
        PaperNearEnd=0x2,
        MechanicalError=0x4,
        AutoCutterError=0x8,
        PaperNotPresent=0x10
    }
}
