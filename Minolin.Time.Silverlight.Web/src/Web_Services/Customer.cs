/*
 * Carries one settable TimeSpan value, Time, and has no other members.
 */
namespace Minolin.Time.Silverlight.Web.Web_Services
{
    using System;

    public class Customer
    {
        public TimeSpan Time { get; set; }
    }
}
