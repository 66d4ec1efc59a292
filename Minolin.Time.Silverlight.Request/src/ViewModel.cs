/*
 * Backs the delegation dialog with its mode flags, chosen user, and the OK button's text and
 * enabled state. One constructor sets defaults for a new option from the verifier-mode setting,
 * and the other loads an existing option for cancelling. UpdateDelegateOption turns the flags into
 * the payload to send. The OnNotifyPropertyChanged override keeps OKButtonEnable in step with the
 * delegate-to-user choice.
 */
using Solmevel.Silverlight;
using System.Windows.Media;

namespace Minolin.Time.Silverlight.Request
{
    public class ViewModel : NotifyPropertyChangedBase
    {
        public ViewModel()
        {
            // In verifier mode the default is cycle delegation, and otherwise it is auto refer.
            // Either way, explicit delegation to a user starts off.
            if (General.GlobalData.Settings.IsChoiceVerifierMode)
            {
                IsDelegateCycle = true;
                IsAutoRefer = false;
                IsDelegateUpperPosition = false;
            }
            else
            {
                IsDelegateCycle = false;
                IsAutoRefer = true;
                IsDelegateUpperPosition = false;
            }
            OKButtonEnable = true;
            IsNewMode = true;
            OKButtonContent = TextResource.Resources.Save;
        }
        public ViewModel(Minolin.Time.Silverlight.General.OrganizationServiceReference.DelegateOption option)
        {
            // A missing flag counts as false, so IsAutoRefer is not null here and the .Value read
            // below has a value.
            IsAutoRefer = option.IsAutoRefer.HasValue ? option.IsAutoRefer.Value : false;
            // A user ID means the existing option delegates to that user.
            IsDelegateUpperPosition = option.UserID.HasValue;
            IsDelegateCycle = option.InCycle;
            IsNewMode = false;
            UserID = option.UserID;
            DelegatedPersonelCode = option.PersonelCode;
            // The label names what OK will cancel: either the auto-refer setting or the
            // delegation.
            if (IsAutoRefer.Value)
            {
                OKButtonContent = TextResource.Resources.CancelAutoRefer;
            }
            else
            {
                OKButtonContent = TextResource.Resources.CancelDelegate;
            }
            OKButtonEnable = true;


        }
        public Minolin.Time.Silverlight.General.OrganizationServiceReference.DelegateOption UpdateDelegateOption()
        {
            Minolin.Time.Silverlight.General.OrganizationServiceReference.DelegateOption result = new General.OrganizationServiceReference.DelegateOption();
            // Choices are checked in priority order (auto refer, then cycle, then an explicit
            // user), and only the first that applies is set. For example, IsAutoRefer false with
            // IsDelegateCycle true gives only InCycle true. Outside new mode, the returned option
            // is left empty.
            if (IsNewMode)
            {
                // Both constructors give IsAutoRefer and IsDelegateCycle a value, and these .Value
                // reads rely on them staying non-null.
                if (this.IsAutoRefer.Value)
                {
                    result.IsAutoRefer = true;
                }
                else
                {
                    if (IsDelegateCycle.Value)
                    {
                        result.InCycle = true;
                    }
                    else
                    {
                        result.IsAutoRefer = null;
                        result.UserID = UserID;
                    }
                }
        


            }
                return result;
        }

        public int? UserID
        {
            get
            {
                return GetValue<int?>("UserID");
            }
            set
            {
                SetValue<int?>("UserID", value);
            }

        }
        public bool? IsAutoRefer
        {
            get
            {
                return GetValue<bool?>("IsAutoRefer");
            }
            set
            {
                SetValue<bool?>("IsAutoRefer", value);
                // This notification makes bindings re-read DelegateControlEnable, whose getter
                // also refreshes TextBlockColor.
                OnNotifyPropertyChanged("DelegateControlEnable");
            }
        }
        public bool? IsDelegateCycle
        {
            get
            {
                return GetValue<bool?>("IsDelegateCycle");
            }
            set
            {
                SetValue<bool?>("IsDelegateCycle", value);
            }
        }
        public bool? IsDelegateUpperPosition
        {
            get
            {
                return GetValue<bool?>("IsDelegateUpperPosition");
            }
            set
            {
                SetValue<bool?>("IsDelegateUpperPosition", value);
                OnNotifyPropertyChanged("DelegateControlEnable");
            }
        }
        public bool IsNewMode
        {
            get
            {
                return GetValue<bool>("IsNewMode");
            }
            set
            {
                SetValue<bool>("IsNewMode", value);
                OnNotifyPropertyChanged("DelegateControlEnable");
            }
        }

        public bool DelegateControlEnable
        {
            get
            {
                // The result is true only when delegation to a user is chosen and the model is in
                // new mode.
                bool result = IsDelegateUpperPosition.HasValue && IsDelegateUpperPosition.Value && this.IsNewMode;
                if (result)
                {
                    // The getter also sets the label brush, opaque dark red when enabled and gray
                    // otherwise, so the colour changes whenever a binding reads this property.
                    TextBlockColor = new SolidColorBrush(Color.FromArgb(255, 139, 0, 0));
                }
                else
                {
                    TextBlockColor = new SolidColorBrush(Colors.Gray);
                }
                return result;
            }
        }

        public string DelegatedPersonelCode
        {
            get
            {
                return GetValue<string>("DelegatedPersonelCode");
            }
            set
            {
                SetValue<string>("DelegatedPersonelCode", value);
            }
        }
        public bool OKButtonEnable
        {
            get
            {
                return GetValue<bool>("OKButtonEnable");
            }
            set
            {
                SetValue<bool>("OKButtonEnable", value);
            }
        }
        public string OKButtonContent
        {
            get
            {
                return GetValue<string>("OKButtonContent");
            }
            set
            {
                SetValue<string>("OKButtonContent", value);
            }
        }

        public Brush TextBlockColor
        {
            get
            {
                return GetValue<Brush>("TextBlockColor");
            }
            set
            {
                SetValue<Brush>("TextBlockColor", value);

            }
        }
        public bool IsChoiceVerifierMode
        {
            get
            {
                // The result is true only when the global verifier-mode setting is off and the
                // model is in new mode.
                return (!General.GlobalData.Settings.IsChoiceVerifierMode) && (IsNewMode);
            }
        }


        protected override void OnNotifyPropertyChanged(string propertyName)
        {
            base.OnNotifyPropertyChanged(propertyName);
            // For these four properties, OK is enabled unless delegation to a user is chosen with
            // no user picked. For example, IsDelegateUpperPosition true with UserID null disables
            // OK until a user is selected. OKButtonEnable is not in this list, so setting it here
            // does not come back into this branch.
            if (propertyName == "IsAutoRefer" || propertyName == "IsDelegateCycle" || propertyName == "IsDelegateUpperPosition" || propertyName == "UserID")
            {
                if (this.IsDelegateUpperPosition.HasValue && this.IsDelegateUpperPosition.Value)
                {
                    if (this.UserID != null)
                    {
                        this.OKButtonEnable = true;
                    }
                    else
                    {
                        this.OKButtonEnable = false;
                    }
                }
                else
                {
                    this.OKButtonEnable = true;
                }
            }
        }

    }
}
