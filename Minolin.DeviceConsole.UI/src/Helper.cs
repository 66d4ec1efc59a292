/*
 * Extension and lookup helpers used across the UI: copying a sequence into a Solmevel observable
 * collection, inserting into an ObservableCollection while keeping it ordered, reading a
 * name/number access table from a resource string, and mapping a device result code to a display
 * message. It also holds a shared VisiblitySearchOptionConvertor, created in the static
 * constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace Minolin.DeviceConsole.UI
{
    public static class Helper
    {
        static Helper()
        {
            VisibleConver = new VisiblitySearchOptionConvertor();
        }

        /// <summary>
        /// Adds items in enumeration order; a null source throws NullReferenceException when
        /// enumerated.
        /// </summary>
        public static Solmevel.Presentation.ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> In)
        {
            var collection = new Solmevel.Presentation.ObservableCollection<T>();
            foreach (var item in In)
                collection.Add(item);
            return collection;
        }
        /// <summary>
        /// Binary search that keeps the collection in descending CompareTo order, so the collection
        /// must already be in that order. Each probe moves hi left when the probed element is
        /// smaller than item and lo right otherwise, stopping when lo and hi meet or are adjacent;
        /// an equal element ends the search at its own index, so the new item goes before it. For
        /// ItemTreeEntity this orders by ObjectID.
        /// </summary>
        public static void AddSort<T>(this ObservableCollection<T> collection, T item) where T : IComparable
        {
            int lo = 0;
            int hi = collection.Count;
            int mid = hi;
            if (hi != 0)
            {
                do
                {
                    mid = lo + (hi - lo) / 2;
                    int Result = collection[mid].CompareTo(item);

                    if (Result != 0)
                    {
                        if (Result < 0)
                        {
                            hi = mid;
                        }
                        else
                        {
                            lo = mid;
                        }
                    }
                    else
                        hi = lo = mid;

                } while (lo != hi && lo + 1 != hi);

                // Trace for [5, 3, 1] and item 4: the probe at index 1 sees 3 < 4, sets hi to 1
                // and stops with lo 0; 5 is not smaller than 4, so mid becomes hi and 4 is
                // inserted at index 1. An empty collection skips the search and inserts at 0.
                mid = lo;
                mid = lo != hi && collection[lo].CompareTo(item) >= 0 ? hi : mid;
            }
            collection.Insert(mid, item);

        }
        /// <summary>
        /// Inserts the items one at a time through AddSort, so the same ordering precondition
        /// applies.
        /// </summary>
        public static void AddRangeSort<T>(this ObservableCollection<T> collection, IEnumerable<T> items) where T : IComparable
        {
            foreach (var item in items)
            {
                AddSort(collection, item);
            }
        }

        public static VisiblitySearchOptionConvertor VisibleConver { get; set; }

        public static Dictionary<int, string> GetAccessfromResource()
        {
            Dictionary<int, string> list = new Dictionary<int, string>();
            // The resource is read as alternating name/number pairs, so "Read/1/Write/2" gives {1:
            // Read, 2: Write}; a trailing name with no number after it is skipped.
            var resourcelist = Resource.Properties.Resources.Accesses.Split('/');
            if (resourcelist.Length != 0)
            {
                int i = 0;
                bool flagerror=false;
                while (i < resourcelist.Length-1)
                {
                    string name = resourcelist[i];
                    int value;
                    i++;
                    try
                    {
                        // A number that does not parse, or a duplicate number that makes Add
                        // throw, sets the error flag, which turns into an
                        // InvalidOperationException for the whole table.
                        value = Convert.ToInt32(resourcelist[i]);
                        i++;
                        list.Add(value, name);
                    }
                    catch 
                    {
                        flagerror = true;
                    }
                    if (flagerror)
                    {
                        throw new InvalidOperationException("Accsess in resource is not valid data");
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// گرفتن پیام خطا از مقدار نتایج دستگاه
        /// </summary>
        public static string GetMessage(ClientSocket.Result result)
        {
            // PortInUseException shares the ConnectionFail message.
            if (result == ClientSocket.Result.PortInUseException)
                result = ClientSocket.Result.ConnectionFail;
            // Lookup order: a resource named Err_ plus the result name, then one named exactly as
            // the result, then the bare enum name, so a result with no resource text still yields
            // a non-empty string.
            string message = Resource.Properties.Resources.ResourceManager.GetString("Err_" + result.ToString());
            if (string.IsNullOrEmpty(message))
            {
                message = Resource.Properties.Resources.ResourceManager.GetString(result.ToString());
            }
            if (string.IsNullOrEmpty(message))
            {
                message = result.ToString();
            }
            return message;
        }
    }
}
