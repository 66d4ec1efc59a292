/*
 * One SQL Server instance found by the network lookup, stored through the Solmevel.DataEntity
 * accessors. FullText builds a display label, and ToString builds the server name that ends up in
 * ServerName.
 */
using System;

namespace Minolin.DeviceConsole.Service
{
    public class DatabaseServer : Solmevel.DataEntity
    {
        public string MachineName
        {
            get { return base.GetValue<string>("MachineName"); }
            set { base.SetValue<string>("MachineName", value); }
        }

        public string InstanceName
        {
            get { return base.GetValue<string>("InstanceName"); }
            set { base.SetValue<string>("InstanceName", value); }
        }

        public string Version
        {
            get { return base.GetValue<string>("Version"); }
            set { base.SetValue<string>("Version", value); }
        }

        /// <summary>
        /// Display label with the instance after a dot and the version in parentheses, such as
        /// "SRV1.SQLEXPRESS(12.0)", or "SRV1(12.0)" when there is no instance.
        /// </summary>
        public string FullText
        {
            get
            {
                string prvText = this.MachineName;
                if (!string.IsNullOrEmpty(this.InstanceName))
                {
                    prvText += "." + this.InstanceName;
                }
                prvText += ("(" + this.Version + ")");
                return prvText;
            }
        }

        /// <summary>
        /// Like FullText without the version, but with a backslash before the instance, so an item
        /// picked in the editable combo box fills ServerName with a usable server name.
        /// </summary>
        public override string ToString()
        {
            string prvText = this.MachineName;
            if (!string.IsNullOrEmpty(this.InstanceName))
            {
                prvText += "\\" + this.InstanceName;
            }
            return prvText;
        }

        protected override Solmevel.DataEntity CreateInstance()
        {
            return new DatabaseServer();
        }
    }
}
