/*
 * Turns the localized resource text into a FlowDirection by parsing it as an enum name, ignoring
 * case; text that is not a FlowDirection name, or any failure while reading it, falls back to
 * RightToLeft.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using Solmevel.Silverlight.Markup;

namespace Minolin.Time.Silverlight.General
{
    public class FlowDirectionResourceBind : ResourceBind
    {
        protected override object ProvideValueOverride()
        {
            object v = base.ProvideValueOverride();

            try
            {
                return System.Enum.Parse(typeof(FlowDirection), base.ProvideValueOverride().ToString(), true);
            }
            catch
            {
                return FlowDirection.RightToLeft;
            }
        }
    }
}
