/*
 * Edits an AdvancedScheduling object in a modal dialog and checks its discount values before
 * accepting them. The constructors store either a fresh object or the one passed in, in
 * SchedulingSelectiveMonth. Only the second constructor also makes that object the DataContext for
 * the XAML bindings. On Save, the code walks each sub item and its sub sub items and checks the
 * discounts that are switched on. It stops at the first bad value with an error box and leaves the
 * window open, and sets DialogResult to true only when every check passes.
 */
using Minolin.CreditManagement.ClientSocket;
using Minolin.Presentation.Controls;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace Minolin.CreditManagement.UI
{
  /// <summary>
  /// Interaction logic for CardSchedulingWindow.xaml
  /// </summary>
  public partial class CardSchedulingWindow : Window
  {
    #region ctor

    /// <summary>
    /// Creates an empty AdvancedScheduling so SchedulingSelectiveMonth starts non-null, but leaves
    /// DataContext unset.
    /// </summary>
    public CardSchedulingWindow()
    {
      InitializeComponent();
      SchedulingSelectiveMonth = new AdvancedScheduling();
    }

    /// <summary>
    /// Runs the default constructor first, so a null argument keeps the fresh empty object rather
    /// than a null field.
    /// </summary>
    public CardSchedulingWindow(AdvancedScheduling advancedscheduling) : this()
    {
      if (advancedscheduling != null)
      {
        SchedulingSelectiveMonth = advancedscheduling;
      }

      // Set after the possible replacement so the bindings point at whichever instance
      // SchedulingSelectiveMonth finally holds.
      DataContext = SchedulingSelectiveMonth;
      
    }
    #endregion

    #region Event Handlers

    /// <summary>
    /// A failed check shows an error and returns without setting DialogResult, so the window stays
    /// open and the user can correct the value.
    /// </summary>
    private void SaveClick(object sender, RoutedEventArgs e)
    {
      #region 
      // With no sub items there is nothing to check and the dialog is accepted at once.
      if (SchedulingSelectiveMonth.SubItems != null)
      {
        foreach (SubItem subitems in SchedulingSelectiveMonth.SubItems)
        {
          if (subitems.HasDiscount == true)
          {
            // The invariant culture keeps the separator as '.', so the split yields whole and
            // fractional digits: 12.5 gives "12","5" and passes, 150 gives "150" and fails, and
            // 3.125 gives "3","125" and fails.
            string[] d = Convert.ToString(subitems.Discount, CultureInfo.InvariantCulture).Split('.');
            if (d.Length > 0)
            {
              // More than two whole digits is refused, so a positive discount must stay below 100;
              // 100 itself fails here.
              if (d[0].Length > 2)
              {
                ExMessageBoxWpf.ShowMessageBox(this, "تعداد ارقام صحیح تخفیف نمیتواند بیش از دو رقم باشد.", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                return;
              }
              else if (d.Length > 1)
              {
                // Only reached when a fractional part exists; at most two decimal places are
                // allowed.
                if (d[1].Length > 2)
                {
                  ExMessageBoxWpf.ShowMessageBox(this, "تعداد ارقام اعشاری تخفیف نمیتواند بیش از دو رقم باشد.", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                  return;
                }
              }
            }
            else
            {
              if (subitems.Discount > 100)
              {
                ExMessageBoxWpf.ShowMessageBox(this, "رقم تخفیف بزرگتر از حد مجاز است", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                return;
              }
            }
          }
          // Sub sub items are visited for every sub item, even when the parent has no discount of
          // its own.
          foreach (SubItem subSubItem in subitems.SubSubItems)
          {
            // A whole-duration entry carries a single discount; otherwise the morning, noon and
            // evening parts each have their own flag and value and are checked independently
            // below.
            if (subSubItem.IsAllDuration == true)
            {
              if (subSubItem.HasDiscount == true)
              {
                // Same two-whole-digit and two-decimal rule as for the parent item, applied to
                // this entry's Discount.
                string[] d = Convert.ToString(subSubItem.Discount, CultureInfo.InvariantCulture).Split('.');
                if (d.Length > 0)
                 {
                   if (d[0].Length > 2)
                   {
                     ExMessageBoxWpf.ShowMessageBox(this, "تعداد ارقام صحیح تخفیف نمیتواند بیش از دو رقم باشد.", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                     return;
                   }
                   else if (d.Length > 1)
                   {
                     if (d[1].Length > 2)
                     {
                       ExMessageBoxWpf.ShowMessageBox(this, "تعداد ارقام اعشاری تخفیف نمیتواند بیش از دو رقم باشد.", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                       return;
                     }
                   }
                 }
                 else
                 {
                    if (subSubItem.Discount > 100)
                   {
                      ExMessageBoxWpf.ShowMessageBox(this, "رقم تخفیف بزرگتر از حد مجاز است", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                     return;
                   }
                 }
              }
            }
            else
            {
              // A part is checked only when it is selected and its own discount flag is on.
              if (subSubItem.AllMornings == true && subSubItem.AllMorningsHasDiscount == true)
              {
                // The digit checks here use AllMorningsDiscount rather than Discount.
                string[] d = Convert.ToString(subSubItem.AllMorningsDiscount, CultureInfo.InvariantCulture).Split('.');
                if (d.Length > 0)
                {
                  if (d[0].Length > 2)
                  {
                    ExMessageBoxWpf.ShowMessageBox(this, "تعداد ارقام صحیح تخفیف نمیتواند بیش از دو رقم باشد.", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                    return;
                  }
                  else if (d.Length > 1)
                  {
                    if (d[1].Length > 2)
                    {
                      ExMessageBoxWpf.ShowMessageBox(this, "تعداد ارقام اعشاری تخفیف نمیتواند بیش از دو رقم باشد.", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                      return;
                    }
                  }
                }
                else
                {
                  if (subSubItem.Discount > 100)
                  {
                    ExMessageBoxWpf.ShowMessageBox(this, "رقم تخفیف بزرگتر از حد مجاز است", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                    return;
                  }
                }
              }
              // Same rule for the noon part, using AllNoonsDiscount for the digit checks.
              if (subSubItem.AllNoons == true && subSubItem.AllNoonsHasDiscount == true)
              {
                string[] d = Convert.ToString(subSubItem.AllNoonsDiscount, CultureInfo.InvariantCulture).Split('.');
                if (d.Length > 0)
                {
                  if (d[0].Length > 2)
                  {
                    ExMessageBoxWpf.ShowMessageBox(this, "تعداد ارقام صحیح تخفیف نمیتواند بیش از دو رقم باشد.", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                    return;
                  }
                  else if (d.Length > 1)
                  {
                    if (d[1].Length > 2)
                    {
                      ExMessageBoxWpf.ShowMessageBox(this, "تعداد ارقام اعشاری تخفیف نمیتواند بیش از دو رقم باشد.", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                      return;
                    }
                  }
                }
                else
                {
                  if (subSubItem.Discount > 100)
                  {
                    ExMessageBoxWpf.ShowMessageBox(this, "رقم تخفیف بزرگتر از حد مجاز است", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                    return;
                  }
                }
              }
              // Same rule for the evening part, using AllEveningsDiscount for the digit checks.
              if (subSubItem.AllEvenings == true && subSubItem.AllEveningsHasDiscount == true)
              {
                string[] d = Convert.ToString(subSubItem.AllEveningsDiscount, CultureInfo.InvariantCulture).Split('.');
                if (d.Length > 0)
                {
                  if (d[0].Length > 2)
                  {
                    ExMessageBoxWpf.ShowMessageBox(this, "تعداد ارقام صحیح تخفیف نمیتواند بیش از دو رقم باشد.", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                    return;
                  }
                  else if (d.Length > 1)
                  {
                    if (d[1].Length > 2)
                    {
                      ExMessageBoxWpf.ShowMessageBox(this, "تعداد ارقام اعشاری تخفیف نمیتواند بیش از دو رقم باشد.", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                      return;
                    }
                  }
                }
                else
                {
                  if (subSubItem.Discount > 100)
                  {
                    ExMessageBoxWpf.ShowMessageBox(this, "رقم تخفیف بزرگتر از حد مجاز است", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                    return;
                  }
                }
              }
            }
          }
        }
      }
      #endregion


      // Reached only when every check passed; on a window shown with ShowDialog this closes it and
      // returns true to the caller.
      DialogResult = true;
    }
    /// <summary>
    /// Closes the dialog with a false result without running any checks.
    /// </summary>
    private void CancelClick(object sender, RoutedEventArgs e)
    {
      DialogResult = false;
    }
  #endregion

  #region Properties

  /// <summary>
  /// The scheduling object being edited: set by the constructors and walked by SaveClick.
  /// </summary>
  public AdvancedScheduling SchedulingSelectiveMonth;

    #endregion

  }
}
