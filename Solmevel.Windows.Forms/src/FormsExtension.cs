/*
 * Decides whether a WinForms input control holds a value, testing the control's type in a fixed
 * order with one emptiness rule per type. A control of any type not tested here counts as having a
 * value.
 */
using System.Windows.Forms;
namespace Solmevel.Windows.Forms
{
	public static class FormsExtension
	{
		public static bool HasValue(this Control c)
		{
			if (c is TextBox && c.Text == "")
			{
				return false;
			}
			if (c is ComboBox)
			{
				ComboBox comboBox = c as ComboBox;
				// Simple needs text, DropDown is empty only with no text and no selected item, and
				// DropDownList depends only on the selection.
				if ((comboBox.DropDownStyle == ComboBoxStyle.Simple && comboBox.Text == "") || (comboBox.DropDownStyle == ComboBoxStyle.DropDown && comboBox.Text == "" && comboBox.SelectedIndex == -1) || (comboBox.DropDownStyle == ComboBoxStyle.DropDownList && comboBox.SelectedIndex == -1))
				{
					return false;
				}
			}
			else
			{
				if (c is ListView)
				{
					ListView listView = c as ListView;
					if (listView.SelectedIndices.Count == 0)
					{
						return false;
					}
				}
				else
				{
					if (c is DataGridView)
					{
						DataGridView dataGridView = c as DataGridView;
						// A selected cell, column or row is enough.
						if (dataGridView.SelectedCells.Count == 0 && dataGridView.SelectedColumns.Count == 0 && dataGridView.SelectedRows.Count == 0)
						{
							return false;
						}
					}
					else
					{
						// CheckedListBox derives from ListBox, so it must be tested first. For it,
						// checked items count, not selected ones.
						if (c is CheckedListBox)
						{
							CheckedListBox checkedListBox = c as CheckedListBox;
							if (checkedListBox.CheckedIndices.Count == 0)
							{
								return false;
							}
						}
						else
						{
							if (c is ListBox)
							{
								ListBox listBox = c as ListBox;
								if (listBox.SelectedIndices.Count == 0 && listBox.SelectedIndex == -1)
								{
									return false;
								}
							}
						}
					}
				}
			}
			return true;
		}
	}
}
