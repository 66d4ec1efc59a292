using System;
using System.Collections.Generic;
using System.Windows;

namespace Solmevel.Presentation.Controls
{
    /// <summary>
    /// A busy overlay for work made of several requests. It starts hidden; each Show while it is
    /// shown counts one more pending request, and each Hide ends one. Hide(key, message) ends one
    /// and records a failure. When the last request ends it hides and hands the recorded failures
    /// to the callback given to OnHiding (once).
    /// </summary>
    public class BusyIndicator : Minolin.Presentation.Controls.BusyIndicator
    {
        private readonly Dictionary<string, object> prvErrors = new Dictionary<string, object>();
        private Action<Dictionary<string, object>> prvOnHiding;

        static BusyIndicator()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BusyIndicator), new FrameworkPropertyMetadata(typeof(BusyIndicator)));
            VisibilityProperty.OverrideMetadata(typeof(BusyIndicator), new PropertyMetadata(Visibility.Collapsed));
        }

        public new void Show()
        {
            if (Visibility == Visibility.Visible)
                CounterVisibility++;
            base.Show();
        }

        public new void Hide()
        {
            base.Hide();
            if (Visibility == Visibility.Visible)
                return;
            var callback = prvOnHiding;
            var errors = new Dictionary<string, object>(prvErrors);
            prvOnHiding = null;
            prvErrors.Clear();
            if (callback != null)
                callback(errors);
        }

        /// <summary>
        /// Ends one request and records its failure under key (a later one with the same key replaces it).
        /// </summary>
        public void Hide(string key, object message)
        {
            prvErrors[key] = message;
            Hide();
        }

        /// <summary>
        /// Sets what runs when the indicator hides next, with the failures recorded since it was shown.
        /// </summary>
        public void OnHiding(Action<Dictionary<string, object>> callback)
        {
            prvOnHiding = callback;
        }
    }
}
