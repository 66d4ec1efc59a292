/*
 * Holds one credit row: a row number, two amounts and an Edit command whose CanExecuteChanged
 * event switches the row between edit and display mode, with EditView and View giving the matching
 * visibility for each mode.
 */
using Solmevel.Presentation;
using System;

namespace Minolin.CreditManagement.UI
{
        public class CreditViewModel : PresentationEntity
        {
        bool IsEditMode;
        /// <summary>
        /// A row built without arguments starts in edit mode.
        /// </summary>
        public CreditViewModel():this(true)
        {
        }
        public CreditViewModel(bool IsEdit)
        {


            // Edit must be assigned before the next line subscribes to it, because the
            // subscription reads the command back through the Edit getter.
            Edit = new CommandButten();
          
            Edit.CanExecuteChanged += Edit_CanExecuteChanged;
            IsEditMode = IsEdit;
        }

        /// <summary>
        /// Each raise of CanExecuteChanged flips the mode. Both visibility properties are computed
        /// rather than stored, so they are announced by name here to be read again.
        /// </summary>
        private void Edit_CanExecuteChanged(object sender, EventArgs e)
        {
            IsEditMode = !IsEditMode;
            OnNotifyPropertyChanged(nameof(EditView));
            OnNotifyPropertyChanged(nameof(View));
        }
        /// <summary>
        /// EditView and View are always opposite: edit mode gives Visible and Collapsed, display
        /// mode gives Collapsed and Visible.
        /// </summary>
        public System.Windows.Visibility EditView
        {
            get
            {
                return IsEditMode ? System.Windows.Visibility.Visible: System.Windows.Visibility.Collapsed;
                
            }
        }
        public System.Windows.Visibility View
        {
            get
            {

                return  IsEditMode ?  System.Windows.Visibility.Collapsed: System.Windows.Visibility.Visible;
            }
        }

        public int NumberRow
            {
                get
                {
                    return GetValue<Int32>();
                }
                set
                {
                    SetValue(value);
                }
            }
       


            public long SpecificAmount
            {
                get
                {
                    return GetValue<long>();
                }
                set
                {
                    SetValue(value);
                }
            }
            public long GiftAmont
            {
                get
                {
                    return GetValue<long>();
                }
                set
                {
                    SetValue(value);
                }
            }

            public CommandButten Edit
            {
                get
                {
                    return GetValue<CommandButten>();
                }
                set
                {
                    SetValue(value);
                }
            }
        }
}
