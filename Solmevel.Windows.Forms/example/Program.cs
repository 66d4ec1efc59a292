/*
 * Builds a form with four input controls, each in its own row beside a label, plus a Check button.
 * Clicking Check validates every row control that implements IValidator and writes either a
 * success text or the number of failures next to the button.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Solmevel.Windows.Forms;
using Solmevel.Windows.Forms.Controls;

namespace Solmevel.Windows.Forms.Example
{
    /// <summary>
    /// Shows the input controls of Solmevel.Windows.Forms; "Check" validates them and shows the
    /// result beside it. (ExMessageBox calls user32, so it does not run under Mono.)
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            var form = new Form { Text = "Solmevel.Windows.Forms", ClientSize = new Size(420, 230) };
            var date = new DateBox { Date = DateTime.Today, IsRequired = true };
            var money = new MoneyBox { Value = 1250000m };
            var code = new NationalCodeBox { Text = "0013542419", MinLength = 10, CodeControl = true };
            var number = new NumericTextBox { Text = "42" };
            var rows = new Control[] { date, money, code, number };
            var names = new[] { "Date (Jalali)", "Amount", "National code", "Number" };
            // rows and names are parallel arrays matched by index. Each row sits 40 pixels below
            // the previous one, with the label 4 pixels lower than its control so the text lines
            // up, which puts the fourth control at y 134.
            for (int i = 0; i < rows.Length; i++)
            {
                form.Controls.Add(new Label { Text = names[i], Location = new Point(12, 18 + i * 40), AutoSize = true });
                rows[i].Location = new Point(140, 14 + i * 40);
                rows[i].Size = new Size(200, 24);
                form.Controls.Add(rows[i]);
            }
            var check = new Button { Text = "Check", Location = new Point(140, 180) };
            var result = new Label { Location = new Point(230, 185), AutoSize = true };
            check.Click += (s, e) =>
            {
                string message;
                // OfType skips rows that do not implement IValidator. Count calls DoValidate on
                // every remaining row instead of stopping at the first failure, and each message
                // is thrown away.
                var failed = rows.OfType<IValidator>().Count(n => !n.DoValidate(out message));
                result.Text = failed == 0 ? "All values are valid." : failed + " value(s) are not valid.";
            };
            form.Controls.Add(check);
            form.Controls.Add(result);
            Application.Run(form);
        }
    }
}
