/*
 * Serves as a bindable icon lookup that is also a list of IconSource entries. Setting
 * MessageBoxIconType raises change notifications, and MessageBoxIcon picks the list entry whose
 * index equals the enum's integer value.
 */
using System.Windows;
using System.Windows.Media;
using System.ComponentModel;
using System.Collections.Generic;

namespace Solmevel.Silverlight.Controls.Primitives
{
    public class MessageBoxIconConverter : List<IconSource>, INotifyPropertyChanged
    {
        #region PropertyChanged Event

       
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
       

        #endregion

        #region Public Properties

        /// <summary>
        /// MessageBox Icon type used in calsulation of UI image
        /// </summary>
        public MessageBoxIcon? MessageBoxIconType
        {
                get { return prvMessageBoxIcon; }
                set {
                    // avoid unnecessary event
                    if (prvMessageBoxIcon == value)
                        return;

                    prvMessageBoxIcon = value; 

                    if (PropertyChanged != null)
                    {
                        // These notifications name the two derived properties so bindings on them
                        // re-read their values.
                        PropertyChanged(this, new PropertyChangedEventArgs("MessageBoxIcon"));
                        PropertyChanged(this, new PropertyChangedEventArgs("IconVisibility"));
                    }


                }
        }
        public Visibility IconVisibility
        {
            // Both null and an enum value of 0 collapse the icon.
            get { return MessageBoxIconType.HasValue && (int)MessageBoxIconType.Value != 0 ? Visibility.Visible : Visibility.Collapsed ; }
        }

        public ImageSource MessageBoxIcon
        {
            get
            {
                // Null falls back to entry 0. Otherwise an enum value of 2 reads this[2], so the
                // list order must follow the enum's integer values.
                if (!prvMessageBoxIcon.HasValue)
                    return this[0].Source;
                else
                    return this[(int)prvMessageBoxIcon.Value].Source;
            }

        }

        #endregion

        #region Private Members

        private MessageBoxIcon? prvMessageBoxIcon;

        #endregion

    }
}
