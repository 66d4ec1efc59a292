using System;

namespace Minolin.Sdk.Welnebex
{
    /// <summary>
    /// تعریف کلاسی که آدرس ای پی را معرفی می کند
    /// </summary>
    public interface IIP
    {
        /// <summary>
        /// بیت شماره 0 آدرس شبکه
        /// </summary>
        Byte NetOne { get; }
        /// <summary>
        /// بیت شماره 1 آدرس شبکه
        /// </summary>
        Byte NetTwo { get; }
        /// <summary>
        /// بیت شماره 2 آدرس شبکه
        /// </summary>
        Byte HostOne { get; }
        /// <summary>
        /// بیت شماره 3 آدرس شبکه
        /// </summary>
        Byte HostTwo { get; }
    }
}
