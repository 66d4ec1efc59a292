/*
 * Keeps two strings for one law: a base value set through the write-only Value property, and an
 * override set by SetHPValue with an optional expiry. GetValue picks between them for a given
 * date.
 */
using System;
using System.Collections.Generic;

namespace Minolin.Time.Process
{
    public class LawEntity
    {
        public int LawID;
        public byte ControlTypeID;
        private string prvHpValue;
        private string prvValue;
        private DateTime? prvExpire;
        public string Value
        {
            set
            {
                if (value == null) throw new ArgumentException(nameof(value));
                prvValue = value;
            }
        }

        public void SetHPValue(string value, DateTime? expire)
        {
            if (value == null) throw new ArgumentNullException(nameof(value));
            prvExpire = expire;
            prvHpValue = value;
        }

        public string GetValue(DateTime dateTime)
        {
            // The override wins only if it was set and either has no expiry or the date is
            // strictly before the expiry. With an expiry on the 10th, the 9th gets the override
            // and the 10th gets the base value, which stays null until Value is set.
            if ((prvExpire == null || dateTime < prvExpire.GetValueOrDefault()) && prvHpValue != null)
            {
                return prvHpValue;
            }
            else return prvValue;
        }
    }
}
