/*
 * Builds a small control in code: a text box bound to the ConnectionString dependency property and
 * a Test button that tries to open a SQL Server connection with it. The outcome, success or the
 * exception's message, is raised through MessageAvailable rather than shown by the control.
 */
using System;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Solmevel.Presentation.Controls
{
    /// <summary>
    /// Edits a SQL Server connection string and tests it: the test opens a connection and tells
    /// the result through MessageAvailable.
    /// </summary>
    public class SqlDatabaseConnector : UserControl
    {
        /// <summary>
        /// BindsTwoWayByDefault lets an outer binding receive the edited string without stating
        /// Mode=TwoWay.
        /// </summary>
        public static readonly DependencyProperty ConnectionStringProperty = DependencyProperty.Register("ConnectionString", typeof(string), typeof(SqlDatabaseConnector),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public event EventHandler<MessageAvailableEventArgs> MessageAvailable;

        public SqlDatabaseConnector()
        {
            var text = new TextBox();
            // TextBox.Text updates its source when the box loses focus, so the property holds the
            // typed text after focus leaves it.
            text.SetBinding(TextBox.TextProperty, new Binding("ConnectionString") { Source = this, Mode = BindingMode.TwoWay });
            var test = new Button { Content = "Test" };
            test.Click += (s, e) => Test();
            // Adding the button first and docking it right makes the text box the last child,
            // which DockPanel stretches over the remaining width.
            DockPanel.SetDock(test, Dock.Right);
            Content = new DockPanel { Children = { test, text } };
        }

        public string ConnectionString
        {
            get { return (string)GetValue(ConnectionStringProperty); }
            set { SetValue(ConnectionStringProperty, value); }
        }

        private void Test()
        {
            string message;
            try
            {
                // Opening and then disposing at once is the whole test; a failed open is caught
                // below and its message is sent instead of the exception propagating.
                using (var connection = new SqlConnection(ConnectionString))
                    connection.Open();
                message = "Connected.";
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
            // Copying the handler first keeps a subscriber that unsubscribes between the check and
            // the call from causing a null call.
            var handler = MessageAvailable;
            if (handler != null)
                handler(this, new MessageAvailableEventArgs(message));
        }
    }
}
