using System;
using System.Collections.Generic;
using System.Windows.Media;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.WorkGroupServiceReference;

namespace Minolin.Time.Silverlight.Shift
{
    /// <summary>
    /// Members the shift window calls in forms its libraries do not hold: WorkGroupInfo's
    /// WorkGroupNameEx (the display name through XmlConverter, as 092's other *NameEx members
    /// give it), GlobalClass.ConvertColor called on the colour string, and Solmevel's AllIndexOf.
    /// Members of these names on the types themselves take precedence.
    /// </summary>
    internal static class ShiftWindowExtensions
    {
        extension(WorkGroupInfo info)
        {
            public string WorkGroupNameEx => GlobalData.XmlConverter.Convert(info.WorkGroupName);
        }

        public static Color ConvertColor(this string colorName)
        {
            return GlobalClass.ConvertColor(colorName);
        }

        /// <summary>
        /// The indexes of every item that matches <paramref name="predicate"/>, in list order.
        /// </summary>
        public static IEnumerable<int> AllIndexOf<T>(this IList<T> source, Func<T, bool> predicate)
        {
            for (int i = 0; i < source.Count; i++)
            {
                if (predicate(source[i]))
                    yield return i;
            }
        }
    }
}
