/*
 * Holds the state that OperatorActivitesManagementList binds to and reads when searching. Six
 * switches decide which filters a search sends. Selections and inputs supply the filter values,
 * and lookup lists turn log IDs into names. The log rows and their count make up the result. Every
 * property is stored in the base DataEntity under a string key.
 */
using System;
using System.Collections.ObjectModel;
using Solmevel;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.Presentation.Markup;

namespace Minolin.DeviceConsole.UI
{
    public class OperatorActivitesManagementViewModel : DataEntity
    {
        /// <summary>
        /// Each Is*Enable switch, when on, makes the search require or take the matching value;
        /// when it is off, that filter is sent as null.
        /// </summary>
        public bool IsEntitesEnable
        {
            get { return GetValue<bool>("IsEntitesEnable"); }
            set { SetValue<bool>("IsEntitesEnable", value); }
        }

        public bool IsActionEnable
        {
            get { return GetValue<bool>("IsActionEnable"); }
            set { SetValue<bool>("IsActionEnable", value); }
        }

        public bool IsOperatorEnable
        {
            get { return GetValue<bool>("IsOperatorEnable"); }
            set { SetValue<bool>("IsOperatorEnable", value); }
        }

        public bool IsEndDateEnable
        {
            get { return GetValue<bool>("IsEndDateEnable"); }
            set { SetValue<bool>("IsEndDateEnable", value); }
        }

        public bool IsStartDateEnable
        {
            get { return GetValue<bool>("IsStartDateEnable"); }
            set { SetValue<bool>("IsStartDateEnable", value); }
        }

        public bool IsDescriptionEnable
        {
            get { return GetValue<bool>("IsDescriptionEnable"); }
            set { SetValue<bool>("IsDescriptionEnable", value); }
        }

        /// <summary>
        /// Actions and Entities are filled once from resources and serve both as selection sources
        /// and as ID-to-name lookups for log rows.
        /// </summary>
        public ObservableCollection<NameIDPair> Actions
        {
            get { return GetValue<ObservableCollection<NameIDPair>>("Actions"); }
            set { SetValue<ObservableCollection<NameIDPair>>("Actions", value); }
        }

        public ObservableCollection<NameIDPair> Entities
        {
            get { return GetValue<ObservableCollection<NameIDPair>>("Entities"); }
            set { SetValue<ObservableCollection<NameIDPair>>("Entities", value); }
        }

        public NameIDPair SelectedAction
        {
            get { return GetValue<NameIDPair>("SelectedAction"); }
            set { SetValue<NameIDPair>("SelectedAction", value); }
        }

        /// <summary>
        /// Its ID becomes the operator filter; it is chosen from Operators, which the server
        /// supplies.
        /// </summary>
        public Operator SelectedOperator
        {
            get { return GetValue<Operator>("SelectedOperator"); }
            set { SetValue<Operator>("SelectedOperator", value); }
        }

        public NameIDPair SelectedEntity
        {
            get { return GetValue<NameIDPair>("SelectedEntity"); }
            set { SetValue<NameIDPair>("SelectedEntity", value); }
        }

        /// <summary>
        /// Null means the operator list has not loaded yet, and the view refetches it on Loaded in
        /// that case.
        /// </summary>
        public ObservableCollection<Operator> Operators
        {
            get { return GetValue<ObservableCollection<Operator>>("Operators"); }
            set { SetValue<ObservableCollection<Operator>>("Operators", value); }
        }

        public DateTime? StartDate
        {
            get { return GetValue<DateTime?>("StartDate"); }
            set { SetValue<DateTime?>("StartDate", value); }
        }

        public DateTime? EndDate
        {
            get { return GetValue<DateTime?>("EndDate"); }
            set { SetValue<DateTime?>("EndDate", value); }
        }

        /// <summary>
        /// Searched together with ConditionDescription, whose ID 0, 1 or 2 picks the wildcard
        /// pattern wrapped around this text.
        /// </summary>
        public string DescripationPhase
        {
            get { return GetValue<string>("DescripationPhase"); }
            set { SetValue<string>("DescripationPhase", value); }
        }

        public NameIDPair ConditionDescription
        {
            get { return GetValue<NameIDPair>("ConditionDescription"); }
            set { SetValue<NameIDPair>("ConditionDescription", value); }
        }

        /// <summary>
        /// Stored under the key "OperatorDataView", not under its own property name like the other
        /// properties.
        /// </summary>
        public ObservableCollection<OperatorActivateDataView> LogDataView
        {
            get { return GetValue<ObservableCollection<OperatorActivateDataView>>("OperatorDataView"); }
            set { SetValue<ObservableCollection<OperatorActivateDataView>>("OperatorDataView", value); }
        }

        /// <summary>
        /// Set to the number of rows after each successful log load.
        /// </summary>
        public int ActivaiteCount
        {
            get { return GetValue<int>("ActivaiteCount"); }
            set { SetValue<int>("ActivaiteCount", value); }
        }
    }
}
