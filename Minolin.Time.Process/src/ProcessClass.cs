/*
 * Holds shared constants and two fixed 14-by-14 tables of three-state values (true, false or
 * null). The static constructor fills both tables once, before any code reads them. Lookups are
 * plain reads by an index pair, and neither table is symmetric, so the order of the two indices
 * matters. A private lock object sits beside them. An extension method walks an enumerator of
 * DataRows, keeping the current row's StartDate and EndDate in the caller's ref variables, plus a
 * flag that turns false once the rows run out.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Minolin.Common;

namespace Minolin.Time.Process
{
    public static partial class ProcessClass
    {
        /// <summary>
        /// Public const, so the value -100000 is copied into any code compiled against it. Other
        /// assemblies see a changed value only after they are rebuilt. It lies exactly 100000 above
        /// MissionInBaseCode.
        /// </summary>
        public const int MissionOutBaseCode = -100000;
        /// <summary>
        /// Also a public const inlined at compile time, 100000 below MissionOutBaseCode.
        /// </summary>
        public const int MissionInBaseCode = -200000;

        /// <summary>
        /// Minutes in a day, 24 × 60 = 1440. Being a private const, it is visible only inside
        /// ProcessClass.
        /// </summary>
        const int MinutesOfDay = 1440;
        /// <summary>
        /// Three-state table indexed [row, column], with both indices in 0..13; an index outside
        /// that range throws IndexOutOfRangeException. It is internal, so any code in this assembly
        /// may read it. readonly guards only the array reference, and cells can still be
        /// overwritten later. A null cell differs from false: comparing with == true treats it as
        /// false, while .Value on it throws InvalidOperationException.
        /// </summary>
        internal static readonly bool?[,] RequestDuplicateArray = new bool?[14, 14];
        /// <summary>
        /// Same shape and index range as RequestDuplicateArray, but private, so only ProcessClass
        /// code can read it. Its values are independent of that table: for example [1, 3] is true
        /// there and false here.
        /// </summary>
        private static readonly bool?[,] RequestConflictArray = new bool?[14, 14];

        /// <summary>
        /// The runtime runs this once, on one thread, before the first access to a static field or
        /// method of ProcessClass, so readers always see both tables filled. Reading a const does
        /// not trigger it, because consts are inlined. An exception thrown here would surface as
        /// TypeInitializationException on every later access to the type.
        /// </summary>
        static ProcessClass()
        {
            #region RequestDuplicateArray

            // Row 0 is true only in columns 3 and 4, null on the diagonal and false elsewhere.
            // Cells are set one by one, so a cell never assigned keeps the bool? default of null
            // rather than false.
            RequestDuplicateArray[0, 0] = null;
            RequestDuplicateArray[0, 1] = false;
            RequestDuplicateArray[0, 2] = false;
            RequestDuplicateArray[0, 3] = true;
            RequestDuplicateArray[0, 4] = true;
            RequestDuplicateArray[0, 5] = false;
            RequestDuplicateArray[0, 6] = false;
            RequestDuplicateArray[0, 7] = false;
            // Column 8 of row 0 has no assignment, so RequestDuplicateArray[0, 8] reads as null,
            // not false. The conflict table leaves [0, 8] unassigned in the same way.
            RequestDuplicateArray[0, 9] = false;
            RequestDuplicateArray[0, 10] = false;
            RequestDuplicateArray[0, 11] = false;
            RequestDuplicateArray[0, 12] = false;
            RequestDuplicateArray[0, 13] = false;

            // Rows 1 and 2 hold the same values except on their diagonal cells, [1, 1] and [2, 2],
            // which are null. The table is directional: [1, 0] is true while [0, 1] is false, so
            // swapping the indices can change the answer.
            RequestDuplicateArray[1, 0] = true;
            RequestDuplicateArray[1, 1] = null;
            RequestDuplicateArray[1, 2] = false;
            RequestDuplicateArray[1, 3] = true;
            RequestDuplicateArray[1, 4] = true;
            RequestDuplicateArray[1, 5] = false;
            RequestDuplicateArray[1, 6] = true;
            RequestDuplicateArray[1, 7] = true;
            RequestDuplicateArray[1, 8] = true;
            RequestDuplicateArray[1, 9] = false;
            RequestDuplicateArray[1, 10] = true;
            RequestDuplicateArray[1, 11] = false;
            RequestDuplicateArray[1, 12] = false;
            RequestDuplicateArray[1, 13] = false;

            RequestDuplicateArray[2, 0] = true;
            RequestDuplicateArray[2, 1] = false;
            RequestDuplicateArray[2, 2] = null;
            RequestDuplicateArray[2, 3] = true;
            RequestDuplicateArray[2, 4] = true;
            RequestDuplicateArray[2, 5] = false;
            RequestDuplicateArray[2, 6] = true;
            RequestDuplicateArray[2, 7] = true;
            RequestDuplicateArray[2, 8] = true;
            RequestDuplicateArray[2, 9] = false;
            RequestDuplicateArray[2, 10] = true;
            RequestDuplicateArray[2, 11] = false;
            RequestDuplicateArray[2, 12] = false;
            RequestDuplicateArray[2, 13] = false;

            // Row 3 is false in every column except its null diagonal. Column 3, by contrast, is
            // true in every other row, e.g. [0, 3] is true but [3, 0] is false.
            RequestDuplicateArray[3, 0] = false;
            RequestDuplicateArray[3, 1] = false;
            RequestDuplicateArray[3, 2] = false;
            RequestDuplicateArray[3, 3] = null;
            RequestDuplicateArray[3, 4] = false;
            RequestDuplicateArray[3, 5] = false;
            RequestDuplicateArray[3, 6] = false;
            RequestDuplicateArray[3, 7] = false;
            RequestDuplicateArray[3, 8] = false;
            RequestDuplicateArray[3, 9] = false;
            RequestDuplicateArray[3, 10] = false;
            RequestDuplicateArray[3, 11] = false;
            RequestDuplicateArray[3, 12] = false;
            RequestDuplicateArray[3, 13] = false;

            // Row 4 is true only at [4, 3], and its diagonal is null.
            RequestDuplicateArray[4, 0] = false;
            RequestDuplicateArray[4, 1] = false;
            RequestDuplicateArray[4, 2] = false;
            RequestDuplicateArray[4, 3] = true;
            RequestDuplicateArray[4, 4] = null;
            RequestDuplicateArray[4, 5] = false;
            RequestDuplicateArray[4, 6] = false;
            RequestDuplicateArray[4, 7] = false;
            RequestDuplicateArray[4, 8] = false;
            RequestDuplicateArray[4, 9] = false;
            RequestDuplicateArray[4, 10] = false;
            RequestDuplicateArray[4, 11] = false;
            RequestDuplicateArray[4, 12] = false;
            RequestDuplicateArray[4, 13] = false;
            // Row 5 is the first row with a true diagonal: it is true for columns 0 to 9 and false
            // for 10 to 13. Rows 6 to 9 and 13 also have a true diagonal, while rows 0 to 4 and 10
            // to 12 have null there.
            RequestDuplicateArray[5, 0] = true;
            RequestDuplicateArray[5, 1] = true;
            RequestDuplicateArray[5, 2] = true;
            RequestDuplicateArray[5, 3] = true;
            RequestDuplicateArray[5, 4] = true;
            RequestDuplicateArray[5, 5] = true;
            RequestDuplicateArray[5, 6] = true;
            RequestDuplicateArray[5, 7] = true;
            RequestDuplicateArray[5, 8] = true;
            RequestDuplicateArray[5, 9] = true;
            RequestDuplicateArray[5, 10] = false;
            RequestDuplicateArray[5, 11] = false;
            RequestDuplicateArray[5, 12] = false;
            RequestDuplicateArray[5, 13] = false;

            // Rows 6, 7 and 8 share true at columns 0, 3 and 4, plus their own diagonal; row 8
            // alone adds [8, 9].
            RequestDuplicateArray[6, 0] = true;
            RequestDuplicateArray[6, 1] = false;
            RequestDuplicateArray[6, 2] = false;
            RequestDuplicateArray[6, 3] = true;
            RequestDuplicateArray[6, 4] = true;
            RequestDuplicateArray[6, 5] = false;
            RequestDuplicateArray[6, 6] = true;
            RequestDuplicateArray[6, 7] = false;
            RequestDuplicateArray[6, 8] = false;
            RequestDuplicateArray[6, 9] = false;
            RequestDuplicateArray[6, 10] = false;
            RequestDuplicateArray[6, 11] = false;
            RequestDuplicateArray[6, 12] = false;
            RequestDuplicateArray[6, 13] = false;

            RequestDuplicateArray[7, 0] = true;
            RequestDuplicateArray[7, 1] = false;
            RequestDuplicateArray[7, 2] = false;
            RequestDuplicateArray[7, 3] = true;
            RequestDuplicateArray[7, 4] = true;
            RequestDuplicateArray[7, 5] = false;
            RequestDuplicateArray[7, 6] = false;
            RequestDuplicateArray[7, 7] = true;
            RequestDuplicateArray[7, 8] = false;
            RequestDuplicateArray[7, 9] = false;
            RequestDuplicateArray[7, 10] = false;
            RequestDuplicateArray[7, 11] = false;
            RequestDuplicateArray[7, 12] = false;
            RequestDuplicateArray[7, 13] = false;

            RequestDuplicateArray[8, 0] = true;
            RequestDuplicateArray[8, 1] = false;
            RequestDuplicateArray[8, 2] = false;
            RequestDuplicateArray[8, 3] = true;
            RequestDuplicateArray[8, 4] = true;
            RequestDuplicateArray[8, 5] = false;
            RequestDuplicateArray[8, 6] = false;
            RequestDuplicateArray[8, 7] = false;
            RequestDuplicateArray[8, 8] = true;
            RequestDuplicateArray[8, 9] = true;
            RequestDuplicateArray[8, 10] = false;
            RequestDuplicateArray[8, 11] = false;
            RequestDuplicateArray[8, 12] = false;
            RequestDuplicateArray[8, 13] = false;

            // Row 9 is true in columns 0 to 10 except column 5, and false from column 11 on.
            RequestDuplicateArray[9, 0] = true;
            RequestDuplicateArray[9, 1] = true;
            RequestDuplicateArray[9, 2] = true;
            RequestDuplicateArray[9, 3] = true;
            RequestDuplicateArray[9, 4] = true;
            RequestDuplicateArray[9, 5] = false;
            RequestDuplicateArray[9, 6] = true;
            RequestDuplicateArray[9, 7] = true;
            RequestDuplicateArray[9, 8] = true;
            RequestDuplicateArray[9, 9] = true;
            RequestDuplicateArray[9, 10] = true;
            RequestDuplicateArray[9, 11] = false;
            RequestDuplicateArray[9, 12] = false;
            RequestDuplicateArray[9, 13] = false;

            // Row 10 is false in columns 0 to 2, unlike rows 5, 9, 11, 12 and 13. It is true at
            // columns 3 to 7 and 11.
            RequestDuplicateArray[10, 0] = false;
            RequestDuplicateArray[10, 1] = false;
            RequestDuplicateArray[10, 2] = false;
            RequestDuplicateArray[10, 3] = true;
            RequestDuplicateArray[10, 4] = true;
            RequestDuplicateArray[10, 5] = true;
            RequestDuplicateArray[10, 6] = true;
            RequestDuplicateArray[10, 7] = true;
            RequestDuplicateArray[10, 8] = false;
            RequestDuplicateArray[10, 9] = false;
            RequestDuplicateArray[10, 10] = null;
            RequestDuplicateArray[10, 11] = true;
            RequestDuplicateArray[10, 12] = false;
            RequestDuplicateArray[10, 13] = false;

            // Row 11 matches row 5 in columns 0 to 9, all true, but its diagonal is null instead
            // of true.
            RequestDuplicateArray[11, 0] = true;
            RequestDuplicateArray[11, 1] = true;
            RequestDuplicateArray[11, 2] = true;
            RequestDuplicateArray[11, 3] = true;
            RequestDuplicateArray[11, 4] = true;
            RequestDuplicateArray[11, 5] = true;
            RequestDuplicateArray[11, 6] = true;
            RequestDuplicateArray[11, 7] = true;
            RequestDuplicateArray[11, 8] = true;
            RequestDuplicateArray[11, 9] = true;
            RequestDuplicateArray[11, 10] = false;
            RequestDuplicateArray[11, 11] = null;
            RequestDuplicateArray[11, 12] = false;
            RequestDuplicateArray[11, 13] = false;

            // Row 12 is true for every column up to 11, null at its own cell and false only at
            // column 13.
            RequestDuplicateArray[12, 0] = true;
            RequestDuplicateArray[12, 1] = true;
            RequestDuplicateArray[12, 2] = true;
            RequestDuplicateArray[12, 3] = true;
            RequestDuplicateArray[12, 4] = true;
            RequestDuplicateArray[12, 5] = true;
            RequestDuplicateArray[12, 6] = true;
            RequestDuplicateArray[12, 7] = true;
            RequestDuplicateArray[12, 8] = true;
            RequestDuplicateArray[12, 9] = true;
            RequestDuplicateArray[12, 10] = true;
            RequestDuplicateArray[12, 11] = true;
            RequestDuplicateArray[12, 12] = null;
            RequestDuplicateArray[12, 13] = false;

            // Row 13 is the only all-true row, diagonal included. Column 13 is false in every
            // other row, so [13, x] and [x, 13] give opposite answers for any x from 0 to 12.
            RequestDuplicateArray[13, 0] = true;
            RequestDuplicateArray[13, 1] = true;
            RequestDuplicateArray[13, 2] = true;
            RequestDuplicateArray[13, 3] = true;
            RequestDuplicateArray[13, 4] = true;
            RequestDuplicateArray[13, 5] = true;
            RequestDuplicateArray[13, 6] = true;
            RequestDuplicateArray[13, 7] = true;
            RequestDuplicateArray[13, 8] = true;
            RequestDuplicateArray[13, 9] = true;
            RequestDuplicateArray[13, 10] = true;
            RequestDuplicateArray[13, 11] = true;
            RequestDuplicateArray[13, 12] = true;
            RequestDuplicateArray[13, 13] = true;

            #endregion

            #region RequestConflictArray

            // Row 0 of the conflict table is false in every assigned cell except [0, 13], which is
            // null. Null is set explicitly here far more often than in the duplicate table, so
            // callers must handle it.
            RequestConflictArray[0, 0] = false;
            RequestConflictArray[0, 1] = false;
            RequestConflictArray[0, 2] = false;
            RequestConflictArray[0, 3] = false;
            RequestConflictArray[0, 4] = false;
            RequestConflictArray[0, 5] = false;
            RequestConflictArray[0, 6] = false;
            RequestConflictArray[0, 7] = false;
            RequestConflictArray[0, 9] = false;
            RequestConflictArray[0, 10] = false;
            RequestConflictArray[0, 11] = false;
            RequestConflictArray[0, 12] = false;
            RequestConflictArray[0, 13] = null;

            // Rows 1, 2 and 4 share one pattern: true at column 12, null at columns 10 and 13,
            // false elsewhere. The lookup is directional: [1, 12] is true but [12, 1] is null.
            RequestConflictArray[1, 0] = false;
            RequestConflictArray[1, 1] = false;
            RequestConflictArray[1, 2] = false;
            RequestConflictArray[1, 3] = false;
            RequestConflictArray[1, 4] = false;
            RequestConflictArray[1, 5] = false;
            RequestConflictArray[1, 6] = false;
            RequestConflictArray[1, 7] = false;
            RequestConflictArray[1, 8] = false;
            RequestConflictArray[1, 9] = false;
            RequestConflictArray[1, 10] = null;
            RequestConflictArray[1, 11] = false;
            RequestConflictArray[1, 12] = true;
            RequestConflictArray[1, 13] = null;

            RequestConflictArray[2, 0] = false;
            RequestConflictArray[2, 1] = false;
            RequestConflictArray[2, 2] = false;
            RequestConflictArray[2, 3] = false;
            RequestConflictArray[2, 4] = false;
            RequestConflictArray[2, 5] = false;
            RequestConflictArray[2, 6] = false;
            RequestConflictArray[2, 7] = false;
            RequestConflictArray[2, 8] = false;
            RequestConflictArray[2, 9] = false;
            RequestConflictArray[2, 10] = null;
            RequestConflictArray[2, 11] = false;
            RequestConflictArray[2, 12] = true;
            RequestConflictArray[2, 13] = null;

            // Row 3 is false in every column but 13, which is null.
            RequestConflictArray[3, 0] = false;
            RequestConflictArray[3, 1] = false;
            RequestConflictArray[3, 2] = false;
            RequestConflictArray[3, 3] = false;
            RequestConflictArray[3, 4] = false;
            RequestConflictArray[3, 5] = false;
            RequestConflictArray[3, 6] = false;
            RequestConflictArray[3, 7] = false;
            RequestConflictArray[3, 8] = false;
            RequestConflictArray[3, 9] = false;
            RequestConflictArray[3, 10] = false;
            RequestConflictArray[3, 11] = false;
            RequestConflictArray[3, 12] = false;
            RequestConflictArray[3, 13] = null;

            RequestConflictArray[4, 0] = false;
            RequestConflictArray[4, 1] = false;
            RequestConflictArray[4, 2] = false;
            RequestConflictArray[4, 3] = false;
            RequestConflictArray[4, 4] = false;
            RequestConflictArray[4, 5] = false;
            RequestConflictArray[4, 6] = false;
            RequestConflictArray[4, 7] = false;
            RequestConflictArray[4, 8] = false;
            RequestConflictArray[4, 9] = false;
            RequestConflictArray[4, 10] = null;
            RequestConflictArray[4, 11] = false;
            RequestConflictArray[4, 12] = true;
            RequestConflictArray[4, 13] = null;

            // Row 5 follows the pattern of rows 1, 2 and 4, but also has null at column 11.
            RequestConflictArray[5, 0] = false;
            RequestConflictArray[5, 1] = false;
            RequestConflictArray[5, 2] = false;
            RequestConflictArray[5, 3] = false;
            RequestConflictArray[5, 4] = false;
            RequestConflictArray[5, 5] = false;
            RequestConflictArray[5, 6] = false;
            RequestConflictArray[5, 7] = false;
            RequestConflictArray[5, 8] = false;
            RequestConflictArray[5, 9] = false;
            RequestConflictArray[5, 10] = null;
            RequestConflictArray[5, 11] = null;
            RequestConflictArray[5, 12] = true;
            RequestConflictArray[5, 13] = null;

            // Row 6 holds no true cell at all: it is false at columns 0, 3, 5, 6 and 12, and null
            // everywhere else.
            RequestConflictArray[6, 0] = false;
            RequestConflictArray[6, 1] = null;
            RequestConflictArray[6, 2] = null;
            RequestConflictArray[6, 3] = false;
            RequestConflictArray[6, 4] = null;
            RequestConflictArray[6, 5] = false;
            RequestConflictArray[6, 6] = false;
            RequestConflictArray[6, 7] = null;
            RequestConflictArray[6, 8] = null;
            RequestConflictArray[6, 9] = null;
            RequestConflictArray[6, 10] = null;
            RequestConflictArray[6, 11] = null;
            RequestConflictArray[6, 12] = false;
            RequestConflictArray[6, 13] = null;

            // Rows 7 and 8 are false except for null at columns 6 and 13.
            RequestConflictArray[7, 0] = false;
            RequestConflictArray[7, 1] = false;
            RequestConflictArray[7, 2] = false;
            RequestConflictArray[7, 3] = false;
            RequestConflictArray[7, 4] = false;
            RequestConflictArray[7, 5] = false;
            RequestConflictArray[7, 6] = null;
            RequestConflictArray[7, 7] = false;
            RequestConflictArray[7, 8] = false;
            RequestConflictArray[7, 9] = false;
            RequestConflictArray[7, 10] = false;
            RequestConflictArray[7, 11] = false;
            RequestConflictArray[7, 12] = false;
            RequestConflictArray[7, 13] = null;

            RequestConflictArray[8, 0] = false;
            RequestConflictArray[8, 1] = false;
            RequestConflictArray[8, 2] = false;
            RequestConflictArray[8, 3] = false;
            RequestConflictArray[8, 4] = false;
            RequestConflictArray[8, 5] = false;
            RequestConflictArray[8, 6] = null;
            RequestConflictArray[8, 7] = false;
            RequestConflictArray[8, 8] = false;
            RequestConflictArray[8, 9] = false;
            RequestConflictArray[8, 10] = false;
            RequestConflictArray[8, 11] = false;
            RequestConflictArray[8, 12] = false;
            RequestConflictArray[8, 13] = null;

            // Row 9 is true at column 12, null at columns 6, 10 and 13, and false elsewhere.
            RequestConflictArray[9, 0] = false;
            RequestConflictArray[9, 1] = false;
            RequestConflictArray[9, 2] = false;
            RequestConflictArray[9, 3] = false;
            RequestConflictArray[9, 4] = false;
            RequestConflictArray[9, 5] = false;
            RequestConflictArray[9, 6] = null;
            RequestConflictArray[9, 7] = false;
            RequestConflictArray[9, 8] = false;
            RequestConflictArray[9, 9] = false;
            RequestConflictArray[9, 10] = null;
            RequestConflictArray[9, 11] = false;
            RequestConflictArray[9, 12] = true;
            RequestConflictArray[9, 13] = null;

            // Row 10 has no true cell. Unlike most rows, it is false rather than null at column
            // 13.
            RequestConflictArray[10, 0] = false;
            RequestConflictArray[10, 1] = false;
            RequestConflictArray[10, 2] = null;
            RequestConflictArray[10, 3] = false;
            RequestConflictArray[10, 4] = null;
            RequestConflictArray[10, 5] = null;
            RequestConflictArray[10, 6] = null;
            RequestConflictArray[10, 7] = false;
            RequestConflictArray[10, 8] = false;
            RequestConflictArray[10, 9] = null;
            RequestConflictArray[10, 10] = false;
            RequestConflictArray[10, 11] = null;
            RequestConflictArray[10, 12] = false;
            RequestConflictArray[10, 13] = false;

            // Row 11 is true at column 12, null at columns 6 and 10, and false at 13. Column 12 is
            // true only in rows 1, 2, 4, 5, 9 and 11.
            RequestConflictArray[11, 0] = false;
            RequestConflictArray[11, 1] = false;
            RequestConflictArray[11, 2] = false;
            RequestConflictArray[11, 3] = false;
            RequestConflictArray[11, 4] = false;
            RequestConflictArray[11, 5] = false;
            RequestConflictArray[11, 6] = null;
            RequestConflictArray[11, 7] = false;
            RequestConflictArray[11, 8] = false;
            RequestConflictArray[11, 9] = false;
            RequestConflictArray[11, 10] = null;
            RequestConflictArray[11, 11] = false;
            RequestConflictArray[11, 12] = true;
            RequestConflictArray[11, 13] = false;

            // Row 12 is true only at column 11. Together with [11, 12], this is the only pair in
            // the table that is true both ways. Columns 1, 2 and 4 to 9 are null.
            RequestConflictArray[12, 0] = false;
            RequestConflictArray[12, 1] = null;
            RequestConflictArray[12, 2] = null;
            RequestConflictArray[12, 3] = false;
            RequestConflictArray[12, 4] = null;
            RequestConflictArray[12, 5] = null;
            RequestConflictArray[12, 6] = null;
            RequestConflictArray[12, 7] = null;
            RequestConflictArray[12, 8] = null;
            RequestConflictArray[12, 9] = null;
            RequestConflictArray[12, 10] = false;
            RequestConflictArray[12, 11] = true;
            RequestConflictArray[12, 12] = false;
            RequestConflictArray[12, 13] = false;

            // Row 13 is true for columns 0 to 9 and false for 10 to 13. The mirror cells [0..9,
            // 13] are all null, so the index order again changes the result.
            RequestConflictArray[13, 0] = true;
            RequestConflictArray[13, 1] = true;
            RequestConflictArray[13, 2] = true;
            RequestConflictArray[13, 3] = true;
            RequestConflictArray[13, 4] = true;
            RequestConflictArray[13, 5] = true;
            RequestConflictArray[13, 6] = true;
            RequestConflictArray[13, 7] = true;
            RequestConflictArray[13, 8] = true;
            RequestConflictArray[13, 9] = true;
            RequestConflictArray[13, 10] = false;
            RequestConflictArray[13, 11] = false;
            RequestConflictArray[13, 12] = false;
            RequestConflictArray[13, 13] = false;

            #endregion
        }

        /// <summary>
        /// Private static monitor object shared by all threads. Since no outside code can reach it,
        /// a lock on it contends only with ProcessClass code locking the same object.
        /// </summary>
        private static readonly object InitiateProcessSync = new object();


        /// <summary>
        /// Extension that advances a DataRow enumerator by one. If a row is there, it copies
        /// StartDate into start and EndDate into end, using endIfNull when EndDate is DBNull.
        /// hasItem is a sticky flag: set it to true before the first call, since a fresh enumerator
        /// sits before its first row. Once MoveNext returns false, the flag stays false and start
        /// and end keep the last row's values. Example with endIfNull 23:59 and rows (08:00, 12:00)
        /// and (13:00, null): calls give 08:00–12:00, then 13:00–23:59, then hasItem false with
        /// 13:00–23:59 unchanged.
        /// </summary>
        public static void MoveIntervalEnumToNext<T>(this IEnumerator<T> enumerator, ref bool hasItem, ref DateTime start, ref DateTime end, DateTime endIfNull) where T : DataRow
        {
            // When hasItem is already false, MoveNext is not called again, so an exhausted
            // enumerator is left alone and the ref values stay as they were.
            if (hasItem)
            {
                // The MoveNext result becomes the new flag. A false here leaves start and end
                // holding the previous row's interval.
                hasItem = enumerator.MoveNext();
                if (hasItem)
                {
                    var tmp = enumerator.Current;
                    // The row must have a StartDate column. A missing column makes the DataRow
                    // indexer throw ArgumentException, and a DBNull value fails the cast with
                    // InvalidCastException.
                    start = (DateTime) tmp["StartDate"];
                    // IsNull is checked before the cast because unboxing DBNull to DateTime would
                    // throw. A null EndDate therefore yields endIfNull instead.
                    end = tmp.IsNull("EndDate") ? endIfNull : (DateTime) tmp["EndDate"];
                }
            }
        }

    }
}
