/*
 * Parses a SQL batch that declares its parameters with DECLARE statements. The constructor hides
 * marker-fenced regions, collects each declared variable as a QueryParameter, and also records
 * table variables as a TableType that parses their column list. It then deletes those
 * declarations, restores the hidden regions without their markers and exposes what is left as
 * Command. QueryParameter and TableType compare by content, and both use ParseType to turn SQL
 * type names into SqlDbType values. The regexes are static: they are built on the first
 * construction and shared by every later instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Minolin.Core.SqlHelper.Entity
{
    internal class Query
    {
        /// <summary>
        /// quary must not be null, because IndexOf is called on it before anything else.
        /// </summary>
        public Query(string quary)
        {
            if (ParameterRegex == null)
            {
                // Matches DECLARE @name type with an optional parenthesised length, matching
                // letters case-insensitively through character classes. The type is a word or a
                // whole TABLE(...) column list, and the length is a word such as max or a
                // precision and scale pair, e.g. DECLARE @Price decimal(18, 2);
                ParameterRegex = new Regex(@"[dD][eE][cC][lL][aA][rR][eE]\s+@(?<Parameter>\w+)\s+(?<type>[tT][aA][bB][lL][eE]\s*\([\[\w\]\s*\(\),]+\)|\w+)\s*(\((?<length>[\w]+|\d+\s*,\s*\d+)\))?;?");
            }
            Parameters = new List<QueryParameter>();
            TableTypes = new List<TableType>();
            List<Ignore> Ignores = new List<Ignore>();
            // Last is where the search for the next opening marker begins; First is the position
            // of the opening marker just found.
            int Last = 0, First;
            while ((First = quary.IndexOf(Ignore.IgnoreValue, Last)) >= 0)
            {
                Last = quary.IndexOf(Ignore.IgnoreValue, First + Ignore.IgnoreValue.Length);
                if (Last > 0)
                {
                    Last += Ignore.IgnoreValue.Length;
                    // For "--IGNORE--x--IGNORE--" the opening marker is at 0 and the closing one
                    // at 11, so Last becomes 21, giving Start 0, Length 21 and Value "x".
                    Ignores.Add(new Ignore() { Start = First, Length = Last - First, Value = quary.Substring(First, Last - First) });
                }
                else
                {
                    // With no closing marker, Last is -1, so adding the length moves the search to
                    // the last character, where the ten-character marker cannot fit, and the loop
                    // ends; a 50-character query resumes at 49.
                    Last += quary.Length;
                }
            }
            // Regions are hidden from last to first; the second Reverse restores the original
            // order before the text is put back.
            Ignores.Reverse();
            foreach (var item in Ignores)
            {
                if (item.Value != null)
                {
                    // Value has its markers already stripped, so only the inner text becomes a
                    // placeholder and the markers stay around it; "x" above turns into
                    // --IGNORE----0--Value--21----IGNORE--, and any DECLARE inside is no longer
                    // seen by the regex.
                    quary = quary.Replace(item.Value, $"--{item.Start}--Value--{item.Length}--");
                }
            }
            var match = ParameterRegex.Matches(quary);
            string command = quary;
            foreach (Match item in match)
            {
                int? Length = null;
                bool IsMax = false;
                // varchar(50) gives Length 50 and nvarchar(max) sets IsMax; decimal(18,2) fails
                // both tests, so it keeps a null Length.
                if (item.Groups["length"]?.Length > 0)
                {
                    if (int.TryParse(item.Groups["length"].Value, out int n))
                    {
                        Length = n;
                    }
                    else if (item.Groups["length"].Value.ToLower() == "max")
                    {
                        IsMax = true;
                    }
                }
                if (item.Groups["type"].Value.ToLower().Contains("table"))
                {
                    Parameters.Add(new QueryParameter(item.Groups["Parameter"].Value, System.Data.SqlDbType.Structured, Length, IsMax));
                    TableTypes.Add(new TableType(item.Groups["type"].Value, item.Groups["Parameter"].Value));
                }
                else
                {
                    // ParseType throws ArgumentException when the type name is neither a SqlDbType
                    // member nor one of the SQL names it maps.
                    Parameters.Add(new QueryParameter(item.Groups["Parameter"].Value, ParseType(item.Groups["type"].Value), Length, IsMax));
                }
                // Deletes the declaration text, with its semicolon when matched, so Command keeps
                // only the statements.
                command = command.Replace(item.Value, "");
            }

            Ignores.Reverse();
            foreach (var item in Ignores)
            {
                // Finds marker, placeholder and marker together and puts back the inner text, so
                // the markers themselves disappear from Command.
                command = command.Replace($"{Ignore.IgnoreValue}--{item.Start}--Value--{item.Length}--{Ignore.IgnoreValue}", item.Value);
            }
            // The trim set includes the byte order mark, which can lead text read from a file.
            Command = command.Trim(new char[] { '\n', '\r', ' ', '\t', '\ufeff' });
        }

        private static Regex ParameterRegex;

        /// <summary>
        /// Reads a declared SQL type as its SqlDbType. The SQL names that differ from the member's
        /// name are mapped to it first.
        /// </summary>
        private static SqlDbType ParseType(string type)
        {
            switch (type.ToLower())
            {
                case "numeric": return SqlDbType.Decimal;
                case "rowversion": return SqlDbType.Timestamp;
                case "sql_variant": return SqlDbType.Variant;
            }
            // Parsing ignores case, so int, INT and NVarChar all resolve by member name.
            return (SqlDbType)(Enum.Parse(typeof(SqlDbType), type, true));
        }

        public string Command { get; }

        /// <summary>
        /// Parameters follows declaration order; TableTypes holds only the declarations typed as
        /// TABLE.
        /// </summary>
        public IList<QueryParameter> Parameters { get; }
        public IList<TableType> TableTypes { get; }

        /// <summary>
        /// One declared variable or table column; Length is null when missing or not a single
        /// integer.
        /// </summary>
        public class QueryParameter : IEquatable<QueryParameter>
        {
            public QueryParameter(string name, SqlDbType type, int? length, bool isMaxLength)
            {
                Name = name;
                Type = type;
                Length = length;
                IsMaxLength = isMaxLength;
                // TypeName and Property start null, and nothing in this file assigns them.
                TypeName = null;
                Property = null;
            }
            public string Name { get; }
            public SqlDbType Type { get; }
            public bool IsMaxLength { get; }
            public int? Length { get; }

            public string TypeName { get; set; }
            public PropertyInfo Property { get; set; }

            public bool Equals(QueryParameter other)
            {
                if (other == null)
                {
                    return false;
                }
                else if (string.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase) && Type == other.Type)
                {
                    return true;
                }
                else
                    return false;
            }

            public override bool Equals(object obj)
            {
                return Equals((QueryParameter)obj);
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

            public static bool operator ==(QueryParameter parameterOne, QueryParameter parameterTwo)
            {
                // When either side is null, the result is true only if both are null.
                if (((object)parameterOne == null) || ((object)parameterTwo == null))
                {
                    return Object.Equals(parameterTwo, parameterOne);
                }
                else
                    return parameterOne.Equals(parameterTwo);
            }

            public static bool operator !=(QueryParameter parameterOne, QueryParameter parameterTwo)
            {
                return !(parameterOne == parameterTwo);
            }
        }

        /// <summary>
        /// Holds a table variable's raw TABLE(...) text, its variable name and its parsed columns.
        /// </summary>
        public class TableType : IEquatable<TableType>
        {
            public TableType(string TType, string name)
            {
                Types = new List<QueryParameter>();
                if (TableTypeRegex == null || TypeTableTypeRegex == null)
                {
                    // Each match is one "name type(length)" column entry; a bracketed name such as
                    // [Id] keeps its brackets.
                    TypeTableTypeRegex = new Regex(@"(?<Name>\[?[\w\d]+\]?)\s*(?<type>\w+)\s*(\((?<length>[\w]+|\d+)\))?\s*,?");
                    // Captures the column list between the parentheses of TABLE(...).
                    TableTypeRegex = new Regex(@"[tT][aA][bB][lL][eE]\s*\((?<types>[\[\w\]\s*\(\),]+)\)");
                }
                Match match = TableTypeRegex.Match(TType);
                // If the text does not match, Types stays empty, but Table and Name are still set.
                if (match.Success)
                {
                    var types = TypeTableTypeRegex.Matches(match.Groups["types"].Value);
                    foreach (Match item in types)
                    {
                        int? Length = null;
                        bool IsMax = false;
                        if (item.Groups["length"]?.Length > 0)
                        {
                            if (int.TryParse(item.Groups["length"].Value, out int n))
                            {
                                Length = n;
                            }
                            else if (item.Groups["length"].Value.ToLower() == "max")
                            {
                                IsMax = true;
                            }
                        }

                        Types.Add(new QueryParameter(item.Groups["Name"].Value, ParseType(item.Groups["type"].Value), Length, IsMax));
                    }
                }
                Table = TType;
                Name = name;
            }


            private static Regex TableTypeRegex;
            private static Regex TypeTableTypeRegex;

            public IList<QueryParameter> Types { get; }

            public string Name { get; set; }

            public string Table { get; set; }

            /// <summary>
            /// Tables are equal when they have the same column count and every column of other has
            /// a match by name and type in any order; Name and Table are ignored.
            /// </summary>
            public bool Equals(TableType other)
            {
                if ((object)other == null)
                {
                    return false;
                }
                else
                {
                    int count = 0;
                    if (Types.Count != other.Types.Count)
                    {
                        return false;
                    }
                    else
                    {
                        foreach (var Type in other.Types)
                        {
                            if (Types.Any(n => n == Type))
                            {
                                count++;
                            }
                        }
                        if (Types.Count == count)
                        {
                            return true;
                        }
                        else
                            return false;
                    }
                }
            }

            public override bool Equals(object obj)
            {
                return Equals((TableType)obj);
            }

            public override int GetHashCode()
            {
                // Every instance shares one hash code, so hash-based collections fall back to
                // Equals to tell tables apart.
                return 268435455;
            }

            public static bool operator ==(TableType parameterOne, TableType parameterTwo)
            {
                if (((object)parameterOne == null) || ((object)parameterTwo == null))
                {
                    return Object.Equals(parameterTwo, parameterOne);
                }
                else
                    return parameterOne.Equals(parameterTwo);
            }

            public static bool operator !=(TableType parameterOne, TableType parameterTwo)
            {
                return !(parameterOne == parameterTwo);
            }
        }
    }
}
