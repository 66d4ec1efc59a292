/*
 * Holds the editable state of a report template (name, orientation, chosen report, selected and
 * optional output columns, and separator, date, time and padding format codes) for data binding.
 * Most values go through GetValue and SetValue of NotifyPropertyChangedBase; the template ID and
 * the optional column collection use private fields so their setters can raise dependent
 * notifications. Optional columns are exposed a second time as a grouped PagedCollectionView that
 * is rebuilt whenever the collection is replaced or its contents change.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;
using Solmevel.Silverlight;
using Solmevel.Silverlight.Markup;
using Minolin.Time.Silverlight.General.ReportServiceReference;
using Minolin.Time.Silverlight.General.WorkGroupServiceReference;

namespace Minolin.Time.Silverlight.Report
{
    public class ReportTemplateExtend : NotifyPropertyChangedBase
    {
        private int prvReportTemplateID;
        /// <summary>
        /// Starts as an empty collection so PagedOptionalColumns has a non-null source before
        /// OptionalColumns is first assigned.
        /// </summary>
        private ObservableCollection<TemplateOutput> prvOptionalColumns = new ObservableCollection<TemplateOutput>();

        /// <summary>
        /// Format names get 1-based IDs from a captured counter that is reset between the two
        /// lists, so both lists number from 1 in input order.
        /// </summary>
        public ReportTemplateExtend(List<string> dateFormatTypes, List<string> timeFormatTypes)
        {
            var i = 1;
            DateFormatTypes = dateFormatTypes.Select(n => new NameIDPair(i++, n)).ToList();


            i = 1;
            TimeFormatTypes = timeFormatTypes.Select(n => new NameIDPair(i++, n)).ToList();


        }

        public String ReportTemplateName
        {
            get { return GetValue<String>("ReportTemplateName"); }
            set { SetValue<String>("ReportTemplateName", value); }
        }
        public int ReportTemplateID
        {
            get { return prvReportTemplateID; }
            set
            {
                // ID 0 marks a new template, so every change announces IsNewMode for bindings that
                // depend on it.
                prvReportTemplateID = value;
                OnNotifyPropertyChanged("IsNewMode");
            }
        }

        public Boolean IsPortrait
        {
            get { return GetValue<Boolean>("IsPortrait"); }
            set { SetValue<Boolean>("IsPortrait", value); }
        }

        public ReportInfo Report
        {
            get { return GetValue<ReportInfo>("Report"); }
            set { SetValue<ReportInfo>("Report", value); }
        }

        public ObservableCollection<ReportInfo> Reports
        {
            get { return GetValue<ObservableCollection<ReportInfo>>("Reports"); }
            set { SetValue<ObservableCollection<ReportInfo>>("Reports", value); }
        }



        public ObservableCollection<TemplateOutput> SelectedColumns
        {
            get { return GetValue<ObservableCollection<TemplateOutput>>("SelectedColumns"); }
            set
            {
                SetValue<ObservableCollection<TemplateOutput>>("SelectedColumns", value);
                // SelectedColumnsCount is announced along with the collection so bindings re-read
                // it when the collection is replaced; changes inside the collection raise nothing
                // here.
                OnNotifyPropertyChanged("SelectedColumnsCount");
            }
        }

        public ObservableCollection<TemplateOutput> OptionalColumns
        {

            get { return prvOptionalColumns; }
            set
            {

                // The handler is moved from the old collection to the new one, so only the current
                // collection refreshes the paged view; without the removal a discarded collection
                // would keep raising PagedOptionalColumns. Null is accepted and leaves no handler
                // attached.
                if (prvOptionalColumns != null)
                {
                    prvOptionalColumns.CollectionChanged -= prvOptionalColumns_CollectionChanged;
                }
                prvOptionalColumns = value;
                if (prvOptionalColumns != null)
                {
                    prvOptionalColumns.CollectionChanged += prvOptionalColumns_CollectionChanged;
                }

                OnNotifyPropertyChanged("PagedOptionalColumns");
                OnNotifyPropertyChanged("OptionalColumnsCount");
            }
        }


        /// <summary>
        /// Each read builds a new view over the current collection, grouped by OutputTypeID, so
        /// raising this property's change is how bindings receive regrouped data after columns are
        /// added, removed or replaced.
        /// </summary>
        public PagedCollectionView PagedOptionalColumns
        {
            get
            {
                var pgcv = new PagedCollectionView(prvOptionalColumns);
                pgcv.GroupDescriptions.Add(new PropertyGroupDescription("OutputTypeID"));
                return pgcv;
            }

        }

        public Boolean IsNewMode
        {
            get
            {
                // Computed from the field and not stored; its change is raised by the
                // ReportTemplateID setter.
                return prvReportTemplateID == 0;

            }
        }



        public byte? FieldSeparatorTypeID
        {
            get { return GetValue<byte?>("FieldSeparatorTypeID"); }
            set
            {
                SetValue<byte?>("FieldSeparatorTypeID", value);
                // IsSeparatorNull is computed from this ID, so its change is raised here as well.
                OnNotifyPropertyChanged("IsSeparatorNull");
            }
        }

        public byte? RecordSeparatorTypeID
        {
            get { return GetValue<byte?>("RecordSeparatorTypeID"); }
            set { SetValue<byte?>("RecordSeparatorTypeID", value); }
        }

        public byte? DateFormatTypeID
        {
            get { return GetValue<byte?>("DateFormatTypeID"); }
            set { SetValue<byte?>("DateFormatTypeID", value); }
        }

        public byte? TimeFormatTypeID
        {
            get { return GetValue<byte?>("TimeFormatTypeID"); }
            set { SetValue<byte?>("TimeFormatTypeID", value); }
        }

        public bool? PaddingType
        {
            get { return GetValue<bool?>("PaddingType"); }
            set { SetValue<bool?>("PaddingType", value); }
        }

        public byte? PaddingCharID
        {
            get { return GetValue<byte?>("PaddingCharID"); }
            set { SetValue<byte?>("PaddingCharID", value); }
        }

        public List<NameIDPair> DateFormatTypes
        {
            get { return GetValue<List<NameIDPair>>("DateFormatTypes"); }
            set { SetValue<List<NameIDPair>>("DateFormatTypes", value); }
        }

        public List<NameIDPair> TimeFormatTypes
        {
            get { return GetValue<List<NameIDPair>>("TimeFormatTypes"); }
            set { SetValue<List<NameIDPair>>("TimeFormatTypes", value); }
        }

        public Boolean IsSeparatorNull
        {
            // True only when an ID is set and equals 7; a null ID yields false.
            get { return FieldSeparatorTypeID != null && FieldSeparatorTypeID.Value == 7; }
        }

        public Boolean ShowTrafficType
        {
            get { return GetValue<Boolean>("ShowTrafficType"); }
            set { SetValue<Boolean>("ShowTrafficType", value); }
        }

        public Boolean ShowColumnHeader
        {
            get { return GetValue<Boolean>("ShowColumnHeader"); }
            set { SetValue<Boolean>("ShowColumnHeader", value); }
        }

        public float TotalWidth
        {
            get { return GetValue<float>("TotalWidth"); }
            set { SetValue<float>("TotalWidth", value); }

        }

        /// <summary>
        /// Any add, remove or replace in the optional columns rebuilds the grouped view by
        /// announcing PagedOptionalColumns.
        /// </summary>
        private void prvOptionalColumns_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnNotifyPropertyChanged("PagedOptionalColumns");
        }

    }
}
