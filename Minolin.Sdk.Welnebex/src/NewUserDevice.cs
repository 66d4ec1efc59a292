namespace Minolin.Sdk.Welnebex
{
    /// <summary>
    /// رویداد مربوط به ثبت نام کاربر در دستگاه
    /// </summary>
    /// <param name="device">دستگاهی که درخواست به آن تعلق دارد</param>
    /// <param name="user">اطلاعات کاربر</param>
    public delegate void NewUserDevice(IDevice device, User user);
}
