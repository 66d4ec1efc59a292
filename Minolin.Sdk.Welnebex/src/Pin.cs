namespace Minolin.Sdk.Welnebex
{
    /// <summary>
    /// رویداد مربوط به دسترسی با کد
    /// </summary>
    public delegate void Pin(IDevice device, string key);
}
