/*
 * Holds the settings of an export template: a byte type ID for the record separator and one for
 * the field separator, plus lists of name/ID pairs offering date and time formats. Every property
 * reads and writes through the base class's GetValue and SetValue, keyed by a string equal to the
 * property name.
 */
using System.Collections.Generic;
using Solmevel.Silverlight;
using Solmevel.Silverlight.Markup;

namespace Minolin.Time.Silverlight.Setting
{
    public class ExtendExportTemplate : NotifyPropertyChangedBase
    {
        public byte RecordSeparatorTypeID
        {
            get 
            {
                // The getter and setter must use the same key string, or reads would miss what
                // writes stored.
                return this.GetValue<byte>("RecordSeparatorTypeID");
            }
            set 
            {
                this.SetValue<byte>("RecordSeparatorTypeID", value);
            }
        }

        public byte FieldSeparatorTypeID
        {
            get 
            {
                return this.GetValue<byte>("FieldSeparatorTypeID");
            }
            set 
            {
                this.SetValue<byte>("FieldSeparatorTypeID", value);
            }
        }

        public List<NameIDPair> DateFormatTypes
        {
            get 
            {
                return base.GetValue<List<NameIDPair>>("DateFormatTypes");
            }
            set 
            {
                base.SetValue<List<NameIDPair>>("DateFormatTypes", value);
            }
        }

        public List<NameIDPair> TimeFormatTypes
        {
            get 
            {
                return base.GetValue<List<NameIDPair>>("TimeFormatTypes"); 
            }
            set 
            {
                base.SetValue<List<NameIDPair>>("TimeFormatTypes", value);
            }
        }
    }
}
