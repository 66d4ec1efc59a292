/*
 * Plain data holder pairing a log action ID with a flag saying whether that action is needed.
 */
using System;

namespace Minolin.Time.General
{
    public class Action
    {
        public byte LogActionID { get; set; }
        public bool IsNeeded { get; set; }
    }
}
