namespace Minolin.ParkingManagement.MicroService.Properties {
    // این کلاس به طور خودکار توسط کلاس StronglyTypedResourceBuilder
    // که از طریق ابزاری مانند ResGen یا Visual Studio تولید شده است، ایجاد گردیده است.
    // برای افزودن یا حذف یک عضو، فایل .ResX خود را ویرایش کرده و سپس این فایل را با اجرای مجدد عبارت
    // ResGen از فایل .ResX خود،
    // یا نمونه سازی مجدد VS اصلاح نمایید.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///  دریافت بازگشتی نمونه ResourceManager در داخل این کلاس ایجاد شده است
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Minolin.ParkingManagement.MicroService.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string F_DuplicateItem {
            get {
                return ResourceManager.GetString("F_DuplicateItem", resourceCulture);
            }
        }
        
        internal static string F_ItemCannotBeEmpty {
            get {
                return ResourceManager.GetString("F_ItemCannotBeEmpty", resourceCulture);
            }
        }
        
        internal static string InconsistentData {
            get {
                return ResourceManager.GetString("InconsistentData", resourceCulture);
            }
        }
        
        internal static string InvalidStartDateAndEndDateRange {
            get {
                return ResourceManager.GetString("InvalidStartDateAndEndDateRange", resourceCulture);
            }
        }
        
        internal static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }
    }
}
