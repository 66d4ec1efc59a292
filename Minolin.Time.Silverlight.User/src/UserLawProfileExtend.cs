/*
 * Service law profile plus owning user ID and prior start date; temporary whenever ExpireDate has
 * a value.
 */
using System;
using Solmevel.Silverlight;

namespace Minolin.Time.Silverlight.User
{
    public class UserLawProfileExtend : General.UserServiceReference.UserLawProfile
    {
        public int UserID { get; set; }
        
        public bool IsTemporary { get { return this.ExpireDate.HasValue; } }
        
        public DateTime OldStartDate { get; set; }
    }
}
