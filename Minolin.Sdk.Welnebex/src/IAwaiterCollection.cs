using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Minolin.Sdk.Welnebex
{
    /// <summary>
    /// قابل انتظار چندتایی
    /// </summary>
    /// <typeparam name="T">نوع ذخیره سازی</typeparam>
    public interface IAwaiterCollection<T> : INotifyCompletion, IEnumerator<T>, IEnumerable<T>
    {
        /// <summary>
        /// ایا تسک به نتیجه رسیده
        /// </summary>
        bool IsCompleted { get; }
        /// <summary>
        /// گرفتن نتیجه تسک
        /// این متد باید بعد از سی را متد کامپلیت اجرا شد
        /// </summary>
        /// <returns></returns>
        bool GetResult();
        /// <summary>
        /// گرفتین ریز اینده
        /// </summary>
        /// <returns></returns>
        IAwaiterCollection<T> GetAwaiter();

        /// <summary>
        /// ایا قابل شمارش دهی است
        /// </summary>
        bool IsAwaitable { get; }
    }
}
