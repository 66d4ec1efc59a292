/*
 * Turns the rows of an open SqlDataReader into a sequence of typed values. SQLColume<T> yields the
 * first column of each row as a value type, and SQLReader<T> builds one object per row by copying
 * columns into properties of the same name. Each class is its own enumerator, so they can be
 * walked only once. MoveNext advances the shared reader, Current reads the row it is on, and
 * Dispose closes the reader.
 */
using System.Data.SqlClient;
using System.Data;
using System.Reflection;
using System.Collections;

namespace Minolin.Core.SqlHelper.Entity
{
    internal class SQLColume<T> : IEnumerable<T>, IEnumerator<T> where T : struct
    {
        SqlDataReader m_Reader;
        Type m_Type;

        public SQLColume(SqlDataReader reader)
        {
            m_Reader = reader;
            m_Type = typeof(T);
        }
        #region IEnumerable<T> Members

        /// <summary>
        /// The enumerator is this same object, so a second foreach goes on from where the reader
        /// stopped rather than starting again.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            return this;
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion

        #region IEnumerator<T> Members

        public T Current
        {
            get
            {
                // A NULL in column 0 becomes default(T), so for an int column NULL gives 0 and
                // cannot be told apart from a stored 0.
                T value = m_Reader.IsDBNull(0) ? default(T) : SqlValue.ChangeType<T>(m_Reader.GetValue(0));
                return value;
            }
        }
        #endregion

        #region IEnumerator Members

        object System.Collections.IEnumerator.Current
        {
            get
            {
                return m_Reader.IsDBNull(0) ? default(T) : SqlValue.ChangeType(m_Reader.GetValue(0),m_Type);
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// foreach calls Dispose when it ends, so a single full pass closes the reader.
        /// </summary>
        public void Dispose()
        {
            this.m_Reader.Close();
        }

        #endregion

        #region IEnumerator Members


        public bool MoveNext()
        {
            return m_Reader.Read();
        }

        /// <summary>
        /// A SqlDataReader reads forward only, so the position cannot be moved back.
        /// </summary>
        public void Reset()
        {
            throw new NotSupportedException("SQLAsyncIEnumerator not Suport Reset Method");
        }

        #endregion
    }

    internal class SQLReader<T> : IEnumerable<T>, IEnumerator<T> where T : class, new()
    {
        Type prvType;
        SqlDataReader prvReader;
        List<IndexColumn> prvColumns;
        public SQLReader(SqlDataReader reader)
        {
            prvReader = reader;
            prvType = typeof(T);
            prvColumns = new List<IndexColumn>();

            // The map from columns to properties is built once here and reused for every row.
            for (var i = 0; i < reader.FieldCount; i++)
            {
                var propertyName = prvReader.GetName(i);

                // GetProperty matches the column name exactly, and a column with no matching
                // property is skipped.
                var property = prvType.GetProperty(propertyName);
               
                if (property != default)
                {
                    prvColumns.Add(new IndexColumn(i, propertyName, property));
                }
            }

           
        }
        #region IEnumerable<T> Members

        public IEnumerator<T> GetEnumerator()
        {
            return this;
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion

        #region IEnumerator<T> Members

        public T Current
        {
            get
            {
                // Each read of Current builds a new object, so reading it twice for one row gives
                // two separate instances.
                var value = Value();

                return value;
            }
        }
        #endregion

        #region IEnumerator Members

        object System.Collections.IEnumerator.Current
        {
            get
            {
                return Value();
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            this.prvReader.Close();
        }

        #endregion

        #region IEnumerator Members


        public bool MoveNext()
        {
            return prvReader.Read();
        }

        public void Reset()
        {
            throw new NotSupportedException("SQLAsyncIEnumerator not Suport Reset Method");
        }

        #endregion

        public T Value()
        {
            T obj = new T();

            foreach (var item in prvColumns)
            {
                // A NULL column is left out, so that property keeps whatever value new T() gave
                // it.
                if(!prvReader.IsDBNull(item.Index))
                    item.Property.SetValue(obj, SqlValue.ChangeType(prvReader.GetValue(item.Index), item.Property.PropertyType));
            }

            return obj;
        }
    }
}
