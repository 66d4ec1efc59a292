/*
 * Turns a sequence into a DataTable. Value types and strings become a single Value column. Any
 * other type gets one column per public property, filled row by row through reflection, with nulls
 * stored as DBNull.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace Minolin.Core.SqlHelper.Entity
{
    public class TObject<T> : DataTable
    {
        public TObject(IEnumerable<T> values)
        {
            Type t = typeof(T);
            if (t.IsValueType || t == typeof(string))
            {
                // DataColumn does not accept Nullable<T>, so int? becomes an Int32 column.
                Columns.Add("Value", Nullable.GetUnderlyingType(t) ?? t);
                // BeginLoadData suspends notifications, index upkeep and constraints until
                // EndLoadData.
                BeginLoadData();
                foreach (T value in values)
                {
                    Rows.Add(new object[] { value });
                }
                EndLoadData();
            }
            else
            {
                // Columns follow the order GetProperties returns, and every row is filled from
                // this same array.
                PropertyInfo[] Properties = t.GetProperties();
                foreach (var item in Properties)
                {
                    if (item.PropertyType.IsGenericType && item.PropertyType.GetGenericTypeDefinition().IsAssignableFrom(typeof(Nullable<>)))
                    {
                        Columns.Add(item.Name, item.PropertyType.GetGenericArguments().First());
                    }
                    else
                    {
                        Columns.Add(item.Name, item.PropertyType);
                    }
                }


                BeginLoadData();
                foreach (T value in values)
                {
                    var row = NewRow();
                    foreach (var item in Properties)
                    {
                        object v = item.GetValue(value);
                        if (v == null)
                        {
                            // DataRow stores missing values as DBNull.Value, not null.
                            row[item.Name] = DBNull.Value;
                        }
                        else
                        {
                            row[item.Name] = item.GetValue(value);
                        }
                    }
                    Rows.Add(row);
                }
                EndLoadData();
            }
        }
    }
}
