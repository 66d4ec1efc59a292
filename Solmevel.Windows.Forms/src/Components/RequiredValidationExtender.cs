using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;

namespace Solmevel.Windows.Forms.Components
{
    /// <summary>
    /// کامپوننت اضافی اعتبارسنجی ورودی که به هر کنترل ورودی ویژگی اعتبارسنجی اجباری را اضافه می کند
    /// </summary>
    /// <remarks>
    ///کامپوننت های TextBox, ComboBox, ListView, DataGridView, ListBox, CheckedListBox 
    ///
    ///که IValidatable نیستند گسترش می یابند.
    /// </remarks>
    [ProvideProperty("IsRequired", typeof(Control))]
    [ProvideProperty("RequiredError", typeof(Control))]
    public class RequiredValidationExtender : ResourceBindableExtender
    {
        /// <summary>
        /// Controls that validate themselves through IValidatable are excluded so they are not
        /// handled twice.
        /// </summary>
        public override bool CanExtend(object extendee)
        {
            return !(extendee is IValidatable) &&
                (extendee is TextBox || extendee is ComboBox || extendee is ListView ||
                extendee is DataGridView || extendee is ListBox || extendee is CheckedListBox);
        }

        /// <summary>
        /// SetIsRequired متد تعیین کردن حالت اجباری
        /// </summary>
        /// <param name="c">کنترل گسترش یافته</param>
        /// <param name="b">حالت گسترش</param>
        [Browsable(true)]
        [DefaultValue(false)]
        [Category("Validation")]
        [DisplayName("IsRequired")]
        public void SetIsRequired(Control c, bool b)
        {
            // Turning on adds the control with an empty error text; an error text already set is
            // kept.
            if (b)
            {
                if (!prvList.ContainsKey(c))
                {
                    prvList.Add(c, "");
                }
            }
            else
            {
                if (prvList.ContainsKey(c))
                {
                    prvList.Remove(c);
                }
            }
        }

        /// <summary>
        /// GetIsRequired برای خواندن حالت اجباری
        /// </summary>
        [Browsable(true)]
        [DefaultValue(false)]
        [Category("Validation")]
        [DisplayName("IsRequired")]
        public bool GetIsRequired(Control c)
        {
            return prvList.ContainsKey(c);
        }

        /// <summary>
        /// SetRequiredError متد تعیین کننده متن خطای کنترل گسترش یافته
        /// </summary>
        [Browsable(true)]
        [DefaultValue("")]
        [Category("Validation")]
        [DisplayName("RequiredError")]
        [TypeConverter(typeof(ResourceBindablePropertyConverter))]
        public void SetRequiredError(Control c, String s)
        {
            if (prvList.ContainsKey(c))
            {
                prvList[c] = s;
            }
            else
            {
                prvList.Add(c, s);
            }
        }

        /// <summary>
        /// GetRequiredError برای خواندن متن خطای کنترل گسترش یافته
        /// </summary>
        [Browsable(true)]
        [DefaultValue("")]
        [Category("Validation")]
        [DisplayName("RequiredError")]
        [TypeConverter(typeof(ResourceBindablePropertyConverter))]
        public String GetRequiredError(Control c)
        {
            if (prvList.ContainsKey(c))
            {
                return prvList[c];
            }
            else
            {
                return "";
            }
        }

        public override bool ResourceBind
        {
            get { return base.ResourceBind; }
            set { base.ResourceBind = value; }
        }

        /// <summary>
        /// Key presence means required; the value holds the error text or the name of a resource
        /// property.
        /// </summary>
        private Dictionary<Control, String> prvList = new Dictionary<Control, String>();

        /// <summary>
        /// DoValidate متد کنترل معتبر بودن ورودی
        /// </summary>
        /// <param name="c">کنترل بررسی شده</param>
        public bool DoValidate(Control c, out string s)
        {
            if (prvList.ContainsKey(c))
            {
                // HasValue here is an extension method on Control; controls that are not
                // registered always pass.
                if (!c.HasValue())
                {
                    s = prvList[c];
                    return false;
                }
            }

            s = "";

            return true;
        }

        protected override void InitResourceBoundProperties(System.Reflection.PropertyInfo[] propertyInfos)
        {
            // Stored texts that match a resource property name are replaced by that property's
            // value; other texts stay literal. ToList snapshots the entries because the loop
            // writes back into the dictionary.
            foreach (KeyValuePair<Control, String> item in prvList.Where(n => propertyInfos.Any(m => m.Name == n.Value)).ToList())
            {
                System.Reflection.PropertyInfo pi = propertyInfos.FirstOrDefault(n => n.Name == item.Value);
                prvList[item.Key] = pi.GetValue(null, null).ToString();
            }
        }
    }
}
