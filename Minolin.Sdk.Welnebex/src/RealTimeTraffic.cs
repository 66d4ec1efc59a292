namespace Minolin.Sdk.Welnebex
{
    /// <summary>
    /// رویداد مربوط به دسترسی بلادرنگ دستکاه
    /// </summary>
    /// <param name="traffic">اطلاعات دسترسی</param>
    /// <returns>پاسخ به دستگاه در صورت موفقیت یا خطا ارسال می شود</returns>
    public delegate bool RealTimeTraffic(ITraffic traffic);
}
