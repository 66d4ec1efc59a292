/*
 * Operator activity log row for the grid, one built for each received log entry. Every property
 * reads and writes through the base DataEntity's GetValue and SetValue under a string key equal to
 * its own name.
 */
using Solmevel;
using System;

namespace Minolin.DeviceConsole.UI
{
    public class OperatorActivateDataView : DataEntity
    {
        /// <summary>
        /// Copied straight from the log entry, so it stays filled even when no matching operator is
        /// found and the name fields are empty.
        /// </summary>
        public int UserID
        {
            get { return GetValue<int>("UserID"); }
            set { SetValue<int>("UserID", value); }
        }

        public string FirstName
        {
            get { return GetValue<string>("FirstName"); }
            set { SetValue<string>("FirstName", value); }
        }

        public string LastName
        {
            get { return GetValue<string>("LastName"); }
            set { SetValue<string>("LastName", value); }
        }

        public string UserName
        {
            get { return GetValue<string>("UserName"); }
            set { SetValue<string>("UserName", value); }
        }

        public string Entity
        {
            get { return GetValue<string>("Entity"); }
            set { SetValue<string>("Entity", value); }
        }

        public string Action
        {
            get { return GetValue<string>("Action"); }
            set { SetValue<string>("Action", value); }
        }

        /// <summary>
        /// Date and Time both come from the same log timestamp; Time holds only its 24-hour clock
        /// part, for example 14:05:09.
        /// </summary>
        public DateTime? Date
        {
            get { return GetValue<DateTime?>("Date"); }
            set { SetValue<DateTime?>("Date", value); }
        }

        public string Time
        {
            get { return GetValue<string>("Time"); }
            set { SetValue<string>("Time", value); }
        }

        public string ComputerName
        {
            get { return GetValue<string>("ComputerName"); }
            set { SetValue<string>("ComputerName", value); }
        }

        public string IPAddress
        {
            get { return GetValue<string>("IPAddress"); }
            set { SetValue<string>("IPAddress", value); }
        }

        public string Description
        {
            get { return GetValue<string>("Description"); }
            set { SetValue<string>("Description", value); }
        }
    }
}
