/*
 * Holds the values a request view displays or edits as one object: identifiers, the request date,
 * four label and field text pairs, descriptions, verification details, lists of targets, refers
 * and traffic shift items, and a selected referee. No property has a backing field; each getter
 * and setter passes a fixed string key to the GetValue and SetValue methods inherited from
 * NotifyPropertyChangedBase, so the base class owns all the stored state. Nothing here checks
 * values, so callers may set properties in any order.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Solmevel.Silverlight;
using Minolin.Time.Silverlight.General.RequestServiceReference;
using Minolin.Time.TextResource;

namespace Minolin.Time.Silverlight.Request
{
    /// <summary>
    /// Any new property should follow the same pattern, with its own key string.
    /// </summary>
    public class DataContextData : NotifyPropertyChangedBase
    {
        /// <summary>
        /// A Visibility value, so it can be assigned straight to an element's Visibility without a
        /// converter.
        /// </summary>
        public Visibility FieldVisibility
        {
            get { return GetValue<Visibility>("FieldVisibility"); }
            set { SetValue("FieldVisibility", value); }
        }
        public int RequestTypeID
        {
            get { return GetValue<int>("RequestTypeID"); }
            set { SetValue("RequestTypeID", value); }
        }
        public int RequestSubTypeID
        {
            get { return GetValue<int>("RequestSubTypeID"); }
            set { SetValue("RequestSubTypeID", value); }
        }
        public int RequestID
        {
            get { return GetValue<int>("RequestID"); }
            set { SetValue("RequestID", value); }
        }
        public DateTime RequestDate
        {
            get { return GetValue<DateTime>("RequestDate"); }
            set { SetValue("RequestDate", value); }
        }
        /// <summary>
        /// Label1 to Label4 each pair with the Field of the same number, giving four generic
        /// caption and value slots.
        /// </summary>
        public string Label1
        {
            get { return GetValue<string>("Label1"); }
            set { SetValue("Label1", value); }
        }
        public string Field1
        {
            get { return GetValue<string>("Field1"); }
            set { SetValue("Field1", value); }
        }
        public string Label2
        {
            get { return GetValue<string>("Label2"); }
            set { SetValue("Label2", value); }
        }
        public string Field2
        {
            get { return GetValue<string>("Field2"); }
            set { SetValue("Field2", value); }
        }
        public string Label3
        {
            get { return GetValue<string>("Label3"); }
            set { SetValue("Label3", value); }
        }
        public string Field3
        {
            get { return GetValue<string>("Field3"); }
            set { SetValue("Field3", value); }
        }
        public string Label4
        {
            get { return GetValue<string>("Label4"); }
            set { SetValue("Label4", value); }
        }
        public string Field4
        {
            get { return GetValue<string>("Field4"); }
            set { SetValue("Field4", value); }
        }
        public string RequestDescription
        {
            get { return GetValue<string>("RequestDescription"); }
            set { SetValue("RequestDescription", value); }
        }
        public string ReferDescription
        {
            get { return GetValue<string>("ReferDescription"); }
            set { SetValue("ReferDescription", value); }
        }
        /// <summary>
        /// Nullable, so null stays a separate state from any actual date.
        /// </summary>
        public DateTime? VerifyDate
        {
            get { return GetValue<DateTime?>("VerifyDate"); }
            set { SetValue("VerifyDate", value); }
        }
        /// <summary>
        /// A nullable bool, so it can hold true, false or null, and null is not folded into false.
        /// </summary>
        public bool? RequestStatus
        {
            get { return GetValue<bool?>("RequestStatus"); }
            set { SetValue("RequestStatus", value); }
        }
        public string VerifierFullName
        {
            get { return GetValue<string>("VerifierFullName"); }
            set { SetValue("VerifierFullName", value); }
        }
        /// <summary>
        /// Stored under the key "Targets", not the property's own name, so any code that reads or
        /// writes this value by key must use "Targets".
        /// </summary>
        public List<RequestTargetData> RequestTargets
        {
            get { return GetValue<List<RequestTargetData>>("Targets"); }
            set { SetValue("Targets", value); }
        }
        /// <summary>
        /// Kept apart from RequestTargets, so whether the list is shown does not depend on whether
        /// it is null or empty.
        /// </summary>
        public Visibility TargetsVisibility
        {
            get { return GetValue<Visibility>("TargetsVisibility"); }
            set { SetValue("TargetsVisibility", value); }
        }
        public List<ReferData> Refers
        {
            get { return GetValue<List<ReferData>>("Refers"); }
            set { SetValue("Refers", value); }
        }
        public List<TrafficShiftItem> TrafficShiftItems
        {
            get { return GetValue<List<TrafficShiftItem>>("TrafficShiftItems"); }
            set { SetValue("TrafficShiftItems", value); }
        }
        /// <summary>
        /// Typed as ReferData, the element type of Refers, so it can hold an item taken from that
        /// list.
        /// </summary>
        public ReferData SelectedReferee
        {
            get { return GetValue<ReferData>("SelectedReferee"); }
            set { SetValue("SelectedReferee", value); }
        }
    }
}
