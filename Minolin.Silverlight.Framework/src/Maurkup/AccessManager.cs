/*
 * Drives the enabled and visible state of XAML elements from a collection of access records that
 * it reads by reflection. Setting the AccessID attached property through SetAccessID stores the
 * ID, remembers the element and applies the matching record at once. Assigning AccessSource looks
 * up the IsGranted, AccessID and IsAllowed properties on the collection's generic item type, and
 * re-applies records to every registered element when the collection reference changes. Set the
 * property names before assigning the source, because the lookup happens only in that setter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Solmevel.Silverlight.Controls;

namespace Minolin.Silverlight.Framework.Maurkup
{
    public class AccessManager
    {
        private static IEnumerable AccessSourcePrivate;
        private static PropertyInfo IsGrantedPropertyInfo;
        private static PropertyInfo AccessIDPropertyInfo;
        private static PropertyInfo IsAllowedPropertyInfo;
        /// <summary>
        /// Holds every element passed to SetAccessID so it can be updated again later; calling
        /// SetAccessID twice on one element adds it twice.
        /// </summary>
        private static List<FrameworkElement> ElementsPrivate = new List<FrameworkElement>();

        public static readonly DependencyProperty ActivateProperty;
        /// <summary>
        /// Registered with no metadata, so an element whose ID was never set reads back the int
        /// default 0, not null.
        /// </summary>
        public static readonly DependencyProperty AccessIDProperty = DependencyProperty.RegisterAttached("AccessID", typeof(int), typeof(AccessManager), null);

        static AccessManager()
        {
            // These are the default member names looked up on the item type; a change to them
            // takes effect only on the next AccessSource assignment.
            IsGrantedPropertyName = "IsGranted";
            AccessIDProeprtyName = "AccessID";
            IsAllowedProeprtyName = "IsAllowed";
        }

        public static IEnumerable AccessSource
        {
            set
            {
                IEnumerable temp = AccessSourcePrivate;

                // Cleared first, so a null or non-generic value leaves every Retrieve method
                // returning its default.
                IsGrantedPropertyInfo = null;
                IsAllowedPropertyInfo = null;
                AccessIDPropertyInfo = null;

                if (value != null)
                {
                    Type t = value.GetType();

                    if (t.IsGenericType)
                    {
                        // For a List<Permission> the item type is Permission; a property missing
                        // on it stays null.
                        Type itemType = t.GetGenericArguments()[0];

                        IsGrantedPropertyInfo = itemType.GetProperty(IsGrantedPropertyName);
                        AccessIDPropertyInfo = itemType.GetProperty(AccessIDProeprtyName);
                        IsAllowedPropertyInfo = itemType.GetProperty(IsAllowedProeprtyName);

                        AccessSourcePrivate = value;
                    }
                }

                // The comparison is by reference, so assigning the same collection again skips
                // re-application.
                if (temp != AccessSourcePrivate)
                {
                    foreach (FrameworkElement item in ElementsPrivate)
                        PrepareElement(item);
                }
            }
        }



        public static string IsGrantedPropertyName { set; get; }
        public static string AccessIDProeprtyName { set; get; }
        public static string IsAllowedProeprtyName { set; get; }



        private static bool RetrieveIsGrantedValue(object item)
        {
            if (IsGrantedPropertyInfo == null || item == null)
                return false;

            // The property must be of type bool, because the value is unboxed directly.
            return (bool)IsGrantedPropertyInfo.GetValue(item, null);
        }

        private static int RetrieveAccessIDValue(object item)
        {
            // Returns -1 when the property is unresolved, so an element whose ID is -1 would match
            // such an item.
            if (AccessIDPropertyInfo == null || item == null)
                return -1;

            return (int)AccessIDPropertyInfo.GetValue(item, null);
        }

        /// <summary>
        /// Maps the flag to Visible when it is true, and to Collapsed when it is false or
        /// unresolved.
        /// </summary>
        private static Visibility RetrieveIsAllowedValue(object item)
        {
            if (IsAllowedPropertyInfo == null || item == null)
                return Visibility.Collapsed;

            if ((bool)IsAllowedPropertyInfo.GetValue(item, null))
                return Visibility.Visible;

            return Visibility.Collapsed;
        }



        private static void PrepareElement(FrameworkElement item)
        {
            if (AccessSourcePrivate != null)
            {
                // v is the boxed int ID, and Equals compares it with the boxed result by value.
                // For example, ID 5 matches an item whose AccessID is 5; with IsGranted false and
                // IsAllowed true, the element ends up disabled but visible.
                var v = item.GetValue(AccessIDProperty);

                if (v != null)
                {
                    if (item is System.Windows.Controls.Control)
                    {
                        foreach (var c in AccessSourcePrivate)
                            if (v.Equals(RetrieveAccessIDValue(c)))
                            {
                                (item as Control).IsEnabled = RetrieveIsGrantedValue(c);
                                (item as Control).Visibility = RetrieveIsAllowedValue(c);
                                // Only the first matching record is applied; with no match, the
                                // element keeps its current state.
                                break;
                            }
                    }
                    else if (item is PictureButton)
                    {
                        foreach (var c in AccessSourcePrivate)
                            if (v.Equals(RetrieveAccessIDValue(c)))
                            {
                                (item as PictureButton).IsEnabled = RetrieveIsGrantedValue(c);
                                (item as PictureButton).Visibility = RetrieveIsAllowedValue(c);
                                break;
                            }
                    }
                }
            }
        }



        public static void SetAccessID(FrameworkElement target, int value)
        {
            // The ID is stored before preparing, because PrepareElement reads it back from the
            // element.
            target.SetValue(AccessIDProperty, value);

            ElementsPrivate.Add(target);
            PrepareElement(target);
        }

        public static int GetAccessID(FrameworkElement target)
        {
            return (int)target.GetValue(AccessIDProperty);
        }
    }
}
