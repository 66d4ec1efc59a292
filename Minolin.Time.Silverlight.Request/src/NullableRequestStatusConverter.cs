/*
 * Turns a RequestData into a status label for data binding. It splits a slash-separated resource
 * text into labels, appends the Pending label, then picks one label by the request's nullable
 * status and its verifier name. Converting back is not supported.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Minolin.Time.Silverlight.General.RequestServiceReference;

namespace Minolin.Time.Silverlight.Request
{
    public class NullableRequestStatusConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string[] items;
            // The parameter, when given, names a resource key whose text is used instead of the
            // default Status text.
            if (parameter != null)
            {
                items = TextResource.Resources.ResourceManager.GetString(parameter.ToString()).Split('/');
            }
            else
            {
                items = TextResource.Resources.Status.Split('/');
            }

            items = items.Concat(new string[] { TextResource.Resources.Pending }).ToArray();

            if (value is RequestData)
            {
                var requestData = value as RequestData;

                if (requestData.RequestStatus == null)
                {
                    // An undecided request is labelled only when there are exactly four labels,
                    // that is a three-part resource plus Pending: items[3] (Pending) when no
                    // verifier name is set, items[2] otherwise.
                    if (items.Length == 4)
                    {
                        if (string.IsNullOrEmpty(requestData.VerifierFullName))
                            return items[3];
                        else
                            return items[2];
                    }
                    return null;
                }
                else if (requestData.RequestStatus.Value)
                {
                    return items[1];
                }
                return items[0];
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
