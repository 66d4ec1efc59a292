using System;
using Minolin.Time.Silverlight.General.UserServiceReference;

namespace Minolin.Time.Silverlight.Controls
{
    /// <summary>
    /// پارامتر نتیجه جستجو درباره کاربر
    /// </summary>
    public class ResultEventArgs : EventArgs
    {
        //کاربر
        UserInfo prvUser;

        /// <summary>
        /// گرفتن مشخصات کاربر 
        /// </summary>
        public UserInfo UserInfo { get { return prvUser; } }


        /// <summary>
        /// سازنده کلاس ارگومان های نتیحه جستجو درباره کاربر
        /// </summary>
        /// <param name="user">کاربر جاری</param>
        public ResultEventArgs(UserInfo user)
        {
            // May be null when the selection was cleared or a lookup failed.
            prvUser = user;
        }
    }
}
