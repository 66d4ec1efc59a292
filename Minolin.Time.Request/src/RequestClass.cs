/*
 * Builds a fixed catalog of request types, then reads request counts and request lists for an
 * actor through typed table adapters, grouped into numbered categories. Both category methods
 * first turn today's Shamsi date into two window starts through UserUtil. Categories 7 and 8 use
 * the start of the previous month. The other categories use the start of the same month one year
 * back. The single-date overload of GetRequestsByCategory computes that window and passes it to
 * the overload that takes a month start, which runs the matching query and converts each row.
 * Errors inside the try blocks are logged and turned into a sentinel entry at the end of the
 * returned list instead of being thrown.
 */
#region

using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Solmevel;
using Solmevel.Localization;
using Minolin.Time.Process;
using Minolin.Time.Request.RequestDataSetTableAdapters;
using Minolin.Time.General;
using static Minolin.Time.Framework.Result;
using Minolin.Time.Setting;

#endregion

namespace Minolin.Time.Request
{
    public static partial class RequestClass
    {
        #region Fields

        #region Incompatibility

        /// <summary>
        /// The request duplication array
        /// </summary>
        static readonly int?[,] RequestDuplicateArray;

        #endregion

        /// <summary>
        /// The request synchronize
        /// </summary>
        private static readonly object RequestSync;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes the <see cref="RequestClass"/> class.
        /// </summary>
        static RequestClass()
        {
            // The lock object is created once, when the type is first used, so every caller that
            // locks on it shares one instance across the whole type.
            RequestSync = new object();

            #region Incompatibility

            // The table is 10 by 10 and every one of its 100 cells is assigned below, row by row,
            // either a value or an explicit null. In each column j the magnitude is 5004 + j and
            // only the sign varies; for example, column 3 holds 5007 or -5007 and column 9 holds
            // 5013 or nothing.
            RequestDuplicateArray = new int?[10, 10];

            #region  "ترک اداری" &"عذر موجه" &"عطف بماقبل" & "بیماری" & "استعلاجی بارداری"

            #region Product Line 1
            // Rows 0 and 2 hold identical values, so a change meant for both has to be made in
            // both places.
            RequestDuplicateArray[0, 0] = -5004;
            RequestDuplicateArray[0, 1] = 5005;
            RequestDuplicateArray[0, 2] = -5006;
            RequestDuplicateArray[0, 3] = 5007;
            RequestDuplicateArray[0, 4] = 5008;
            RequestDuplicateArray[0, 5] = null;
            RequestDuplicateArray[0, 6] = null;
            RequestDuplicateArray[0, 7] = -5011;
            RequestDuplicateArray[0, 8] = null;
            RequestDuplicateArray[0, 9] = 5013;
            #endregion

            #region Product Line 2
            // Row 1 leaves column 9 null and is negative in columns 1 and 3, where rows 0 and 2
            // are positive.
            RequestDuplicateArray[1, 0] = -5004;
            RequestDuplicateArray[1, 1] = -5005;
            RequestDuplicateArray[1, 2] = -5006;
            RequestDuplicateArray[1, 3] = -5007;
            RequestDuplicateArray[1, 4] = 5008;
            RequestDuplicateArray[1, 5] = null;
            RequestDuplicateArray[1, 6] = null;
            RequestDuplicateArray[1, 7] = -5011;
            RequestDuplicateArray[1, 8] = null;
            RequestDuplicateArray[1, 9] = null;
            #endregion

            #region Product Line 3
            RequestDuplicateArray[2, 0] = -5004;
            RequestDuplicateArray[2, 1] = 5005;
            RequestDuplicateArray[2, 2] = -5006;
            RequestDuplicateArray[2, 3] = 5007;
            RequestDuplicateArray[2, 4] = 5008;
            RequestDuplicateArray[2, 5] = null;
            RequestDuplicateArray[2, 6] = null;
            RequestDuplicateArray[2, 7] = -5011;
            RequestDuplicateArray[2, 8] = null;
            RequestDuplicateArray[2, 9] = 5013;
            #endregion

            #region Product Line 4
            // Row 3 differs from row 0 only in column 3, which is negative here, and column 7,
            // which is positive here.
            RequestDuplicateArray[3, 0] = -5004;
            RequestDuplicateArray[3, 1] = 5005;
            RequestDuplicateArray[3, 2] = -5006;
            RequestDuplicateArray[3, 3] = -5007;
            RequestDuplicateArray[3, 4] = 5008;
            RequestDuplicateArray[3, 5] = null;
            RequestDuplicateArray[3, 6] = null;
            RequestDuplicateArray[3, 7] = 5011;
            RequestDuplicateArray[3, 8] = null;
            RequestDuplicateArray[3, 9] = 5013;
            #endregion

            #region Product Line 5
            // Row 4 is the only row other than row 5 with a value in column 5. It is also the only
            // row with a positive value in column 8.
            RequestDuplicateArray[4, 0] = -5004;
            RequestDuplicateArray[4, 1] = -5005;
            RequestDuplicateArray[4, 2] = -5006;
            RequestDuplicateArray[4, 3] = -5007;
            RequestDuplicateArray[4, 4] = 5008;
            RequestDuplicateArray[4, 5] = -5009;
            RequestDuplicateArray[4, 6] = null;
            RequestDuplicateArray[4, 7] = -5011;
            RequestDuplicateArray[4, 8] = 5012;
            RequestDuplicateArray[4, 9] = null;
            #endregion

            #region Product Line 6
            // Rows 5, 6 and 9 each carry a single value on the diagonal, and every other cell in
            // them is null.
            RequestDuplicateArray[5, 0] = null;
            RequestDuplicateArray[5, 1] = null;
            RequestDuplicateArray[5, 2] = null;
            RequestDuplicateArray[5, 3] = null;
            RequestDuplicateArray[5, 4] = null;
            RequestDuplicateArray[5, 5] = 5009;
            RequestDuplicateArray[5, 6] = null;
            RequestDuplicateArray[5, 7] = null;
            RequestDuplicateArray[5, 8] = null;
            RequestDuplicateArray[5, 9] = null;
            #endregion

            #region Product Line 7
            RequestDuplicateArray[6, 0] = null;
            RequestDuplicateArray[6, 1] = null;
            RequestDuplicateArray[6, 2] = null;
            RequestDuplicateArray[6, 3] = null;
            RequestDuplicateArray[6, 4] = null;
            RequestDuplicateArray[6, 5] = null;
            RequestDuplicateArray[6, 6] = -5010;
            RequestDuplicateArray[6, 7] = null;
            RequestDuplicateArray[6, 8] = null;
            RequestDuplicateArray[6, 9] = null;
            #endregion

            #region Product Line 8
            // Row 7 matches row 3 except in columns 7 and 8, where both values are negative here.
            RequestDuplicateArray[7, 0] = -5004;
            RequestDuplicateArray[7, 1] = 5005;
            RequestDuplicateArray[7, 2] = -5006;
            RequestDuplicateArray[7, 3] = -5007;
            RequestDuplicateArray[7, 4] = 5008;
            RequestDuplicateArray[7, 5] = null;
            RequestDuplicateArray[7, 6] = null;
            RequestDuplicateArray[7, 7] = -5011;
            RequestDuplicateArray[7, 8] = -5012;
            RequestDuplicateArray[7, 9] = 5013;
            #endregion

            #region Product Line 9
            // Row 8 leaves columns 2 and 3 null. Otherwise it matches row 7.
            RequestDuplicateArray[8, 0] = -5004;
            RequestDuplicateArray[8, 1] = 5005;
            RequestDuplicateArray[8, 2] = null;
            RequestDuplicateArray[8, 3] = null;
            RequestDuplicateArray[8, 4] = 5008;
            RequestDuplicateArray[8, 5] = null;
            RequestDuplicateArray[8, 6] = null;
            RequestDuplicateArray[8, 7] = -5011;
            RequestDuplicateArray[8, 8] = -5012;
            RequestDuplicateArray[8, 9] = 5013;
            #endregion

            #region Product Line 10
            RequestDuplicateArray[9, 0] = null;
            RequestDuplicateArray[9, 1] = null;
            RequestDuplicateArray[9, 2] = null;
            RequestDuplicateArray[9, 3] = null;
            RequestDuplicateArray[9, 4] = null;
            RequestDuplicateArray[9, 5] = null;
            RequestDuplicateArray[9, 6] = null;
            RequestDuplicateArray[9, 7] = null;
            RequestDuplicateArray[9, 8] = null;
            RequestDuplicateArray[9, 9] = 5013;
            #endregion


            #endregion

            #endregion
        }

        #endregion

        #region Methods

        #region Request Actions

        #region public List<RequestType> GetRequestTypes()

        /// <summary>
        /// Gets the request types.
        /// </summary>
        /// <returns>List&lt;RequestType&gt;.</returns>
        public static List<RequestType> GetRequestTypes()
        {
            // The list is created before the try block so the catch block can still append to it
            // and return whatever was added.
            var requestTypes = new List<RequestType>();
            try
            {
                // The LawUtility is constructed inside the try block, so an exception from it is
                // logged below and the result then holds only the 255 fallback entry.
                var law = new LawUtility(LawType.Operation);
                // Entries with a null ParentID and IDs 1 to 8 form the top level. They are all
                // added before any child, and each later entry names one of IDs 1 to 6 as its
                // parent. The list keeps this insertion order.
                requestTypes.Add(new RequestType
                {
                    ParentID = null,
                    RequestTypeID = 1,
                    IsGroup = false,
                    EditableForTarget = true
                });

                requestTypes.Add(new RequestType
                {
                    ParentID = null,
                    RequestTypeID = 2,
                    IsGroup = false,
                    EditableForTarget = true
                });

                requestTypes.Add(new RequestType
                {
                    ParentID = null,
                    RequestTypeID = 3,
                    IsGroup = false,
                    EditableForTarget = true
                });

                requestTypes.Add(new RequestType
                {
                    ParentID = null,
                    RequestTypeID = 4,
                    IsGroup = false,
                    EditableForTarget = true
                });

                requestTypes.Add(new RequestType
                {
                    ParentID = null,
                    RequestTypeID = 5,
                    IsGroup = false,
                    EditableForTarget = true
                });

                // Type 6 is the only top-level entry marked as a group. Its four children below
                // are groups too, and all of them have EditableForTarget false.
                requestTypes.Add(new RequestType
                {
                    ParentID = null,
                    RequestTypeID = 6,
                    IsGroup = true,
                    EditableForTarget = true
                });

                // Types 7 and 8 get no children in this list. GetRequestsByCategory relabels
                // certain type 3 rows as 7 and certain type 2 rows as 8, so those IDs reach
                // callers through the request lists.
                requestTypes.Add(new RequestType
                {
                    ParentID = null,
                    RequestTypeID = 7,
                    IsGroup = false,
                    EditableForTarget = true
                });

                requestTypes.Add(new RequestType
                {
                    ParentID = null,
                    RequestTypeID = 8,
                    IsGroup = false,
                    EditableForTarget = true
                });

                // The children of type 1 set TrafficType but leave ToDateEnability at its default.
                // Entry -10003 also leaves TrafficType at its default.
                requestTypes.Add(new RequestType
                {
                    ParentID = 1,
                    RequestTypeID = -10001,
                    IsGroup = false,
                    EditableForTarget = true,
                    FromDate = true,
                    ToDate = false,
                    FromTime = false,
                    ToTime = true,
                    Value = false,
                    MonthList = false,
                    TrafficList = true,
                    TrafficType = true
                });
                requestTypes.Add(new RequestType
                {
                    ParentID = 1,
                    RequestTypeID = -10002,
                    IsGroup = false,
                    EditableForTarget = true,
                    FromDate = true,
                    ToDate = false,
                    FromTime = true,
                    ToTime = false,
                    Value = false,
                    MonthList = false,
                    TrafficList = false,
                    TrafficType = true
                });
                requestTypes.Add(new RequestType
                {
                    ParentID = 1,
                    RequestTypeID = -10003,
                    IsGroup = false,
                    EditableForTarget = true,
                    FromDate = true,
                    ToDate = false,
                    FromTime = false,
                    ToTime = false,
                    Value = false,
                    MonthList = false,
                    TrafficList = true
                });

                // The children of types 2, 3 and 4 with dates use one of two layouts. IDs 300, 30,
                // 61, 70, 83 and 100 set the date range with FromTime and ToTime on. IDs 320, 10,
                // 50, 60 and 80 set the date range with both time flags off.
                requestTypes.Add(new RequestType
                {
                    ParentID = 2,
                    RequestTypeID = 300,
                    IsGroup = false,
                    EditableForTarget = true,
                    FromDate = true,
                    ToDate = true,
                    ToDateEnability = true,
                    FromTime = true,
                    ToTime = true,
                    Value = false,
                    MonthList = false,
                    TrafficList = false
                });
                requestTypes.Add(new RequestType
                {
                    ParentID = 2,
                    RequestTypeID = 320,
                    IsGroup = false,
                    EditableForTarget = true,
                    FromDate = true,
                    ToDate = true,
                    ToDateEnability = true,
                    FromTime = false,
                    ToTime = false,
                    Value = false,
                    MonthList = false,
                    TrafficList = false
                });

                requestTypes.Add(new RequestType
                {
                    ParentID = 3,
                    RequestTypeID = 30,
                    IsGroup = false,
                    EditableForTarget = true,
                    FromDate = true,
                    ToDate = true,
                    ToDateEnability = true,
                    FromTime = true,
                    ToTime = true,
                    Value = false,
                    MonthList = false,
                    TrafficList = false
                });
                requestTypes.Add(new RequestType
                {
                    ParentID = 3,
                    RequestTypeID = 10,
                    IsGroup = false,
                    EditableForTarget = true,
                    FromDate = true,
                    ToDate = true,
                    ToDateEnability = true,
                    FromTime = false,
                    ToTime = false,
                    Value = false,
                    MonthList = false,
                    TrafficList = false
                });
                requestTypes.Add(new RequestType
                {
                    ParentID = 3,
                    RequestTypeID = 50,
                    IsGroup = false,
                    EditableForTarget = true,
                    FromDate = true,
                    ToDate = true,
                    ToDateEnability = true,
                    FromTime = false,
                    ToTime = false,
                    Value = false,
                    MonthList = false,
                    TrafficList = false
                });
                requestTypes.Add(new RequestType
                {
                    ParentID = 3,
                    RequestTypeID = 61,
                    IsGroup = false,
                    EditableForTarget = true,
                    FromDate = true,
                    ToDate = true,
                    ToDateEnability = true,
                    FromTime = true,
                    ToTime = true,
                    Value = false,
                    MonthList = false,
                    TrafficList = false
                });
                requestTypes.Add(new RequestType
                {
                    ParentID = 3,
                    RequestTypeID = 60,
                    IsGroup = false,
                    EditableForTarget = true,
                    FromDate = true,
                    ToDate = true,
                    ToDateEnability = true,
                    FromTime = false,
                    ToTime = false,
                    Value = false,
                    MonthList = false,
                    TrafficList = false
                });
                requestTypes.Add(new RequestType
                {
                    ParentID = 3,
                    RequestTypeID = 70,
                    IsGroup = false,
                    EditableForTarget = true,
                    FromDate = true,
                    ToDate = true,
                    ToDateEnability = true,
                    FromTime = true,
                    ToTime = true,
                    Value = false,
                    MonthList = false,
                    TrafficList = false
                });
                requestTypes.Add(new RequestType
                {
                    ParentID = 3,
                    RequestTypeID = 80,
                    IsGroup = false,
                    EditableForTarget = true,
                    FromDate = true,
                    ToDate = true,
                    ToDateEnability = true,
                    FromTime = false,
                    ToTime = false,
                    Value = false,
                    MonthList = false,
                    TrafficList = false
                });
                requestTypes.Add(new RequestType
                {
                    ParentID = 3,
                    RequestTypeID = 83,
                    IsGroup = false,
                    EditableForTarget = true,
                    FromDate = true,
                    ToDate = true,
                    ToDateEnability = true,
                    FromTime = true,
                    ToTime = true,
                    Value = false,
                    MonthList = false,
                    TrafficList = false
                });
                // Entries -10010 and -10011 differ only in EditableForTarget. Both turn every date
                // and time flag off and turn Value and MonthList on.
                requestTypes.Add(new RequestType
                {
                    ParentID = 3,
                    RequestTypeID = -10010,
                    IsGroup = false,
                    EditableForTarget = false,
                    FromDate = false,
                    ToDate = false,
                    ToDateEnability = false,
                    FromTime = false,
                    ToTime = false,
                    Value = true,
                    MonthList = true,
                    TrafficList = false
                });
                requestTypes.Add(new RequestType
                {
                    ParentID = 3,
                    RequestTypeID = -10011,
                    IsGroup = false,
                    EditableForTarget = true,
                    FromDate = false,
                    ToDate = false,
                    ToDateEnability = false,
                    FromTime = false,
                    ToTime = false,
                    Value = true,
                    MonthList = true,
                    TrafficList = false
                });

                requestTypes.Add(new RequestType
                {
                    ParentID = 4,
                    RequestTypeID = 100,
                    IsGroup = false,
                    EditableForTarget = true,
                    FromDate = true,
                    ToDate = true,
                    ToDateEnability = true,
                    FromTime = true,
                    ToTime = true,
                    Value = false,
                    MonthList = false,
                    TrafficList = false
                });
                // Entries -10004 and -10005 use the same Value and MonthList layout as -10010,
                // except that ToDateEnability is true.
                requestTypes.Add(new RequestType
                {
                    ParentID = 4,
                    RequestTypeID = -10004,
                    IsGroup = false,
                    EditableForTarget = false,
                    FromDate = false,
                    ToDate = false,
                    ToDateEnability = true,
                    FromTime = false,
                    ToTime = false,
                    Value = true,
                    MonthList = true,
                    TrafficList = false
                });

                requestTypes.Add(new RequestType
                {
                    ParentID = 5,
                    RequestTypeID = -10005,
                    IsGroup = false,
                    EditableForTarget = false,
                    FromDate = false,
                    ToDate = false,
                    ToDateEnability = true,
                    FromTime = false,
                    ToTime = false,
                    Value = true,
                    MonthList = true,
                    TrafficList = false
                });

                // Entries -10006 and -10007 are identical apart from their IDs. Both are groups
                // with the full date and time range and no Value or MonthList.
                requestTypes.Add(new RequestType
                {
                    ParentID = 6,
                    RequestTypeID = -10006,
                    IsGroup = true,
                    EditableForTarget = false,
                    FromDate = true,
                    ToDate = true,
                    ToDateEnability = false,
                    FromTime = true,
                    ToTime = true,
                    Value = false,
                    MonthList = false,
                    TrafficList = false
                });

                requestTypes.Add(new RequestType
                {
                    ParentID = 6,
                    RequestTypeID = -10007,
                    IsGroup = true,
                    EditableForTarget = false,
                    FromDate = true,
                    ToDate = true,
                    ToDateEnability = false,
                    FromTime = true,
                    ToTime = true,
                    Value = false,
                    MonthList = false,
                    TrafficList = false
                });

                requestTypes.Add(new RequestType
                {
                    ParentID = 6,
                    RequestTypeID = -10008,
                    IsGroup = true,
                    EditableForTarget = false,
                    FromDate = false,
                    ToDate = false,
                    ToDateEnability = true,
                    FromTime = false,
                    ToTime = false,
                    Value = true,
                    MonthList = true,
                    TrafficList = false
                });

                // Entry -10009 is identical to -10008 apart from its ID.
                requestTypes.Add(new RequestType
                {
                    ParentID = 6,
                    RequestTypeID = -10009,
                    IsGroup = true,
                    EditableForTarget = false,
                    FromDate = false,
                    ToDate = false,
                    ToDateEnability = true,
                    FromTime = false,
                    ToTime = false,
                    Value = true,
                    MonthList = true,
                    TrafficList = false
                });
            }
            catch (Exception ex)
            {
                // The exception is logged at General level and not rethrown, so this method
                // returns a list instead of failing.
                Framework.Result.Logger.AddLog("GetRequestTypes :", ex, LoggingLevel.General);
                // The fallback entry sets only the ID 255 and the name NAN. It is appended after
                // any entries already added, so it is always last.
                requestTypes.Add(new RequestType {RequestTypeID = 255, RequestTypeName = "NAN"});
            }
            return requestTypes;
        }

        #endregion

        #region public List<RequestCategory> GetRequestCategories(int actorID)

        /// <summary>
        /// Gets the request categories.
        /// </summary>
        /// <param name="actorID">The user identifier.</param>
        /// <returns>List&lt;RequestCategory&gt;.</returns>
        public static List<RequestCategory> GetRequestCategories(int actorID)
        {
            // The result is built one category at a time. After a failure it holds the categories
            // counted so far, followed by the 255 entry.
            var requestCategories = new List<RequestCategory>();
            try
            {
                DateTime curMonthStart, monthEnd, tzreleMonthStart;
                // ShamsiDate.Today supplies the year and month of the Solar Hijri calendar. The
                // two UserUtil calls below derive their windows from this year and month.
                var sd = ShamsiDate.Today;

                // This call asks for the month before the current Shamsi month and wraps from
                // month 1 to month 12 of the previous year. For example, month 1 of year Y becomes
                // month 12 of Y - 1, and month 7 of Y becomes month 6 of Y. The start lands in
                // curMonthStart, which only categories 7 and 8 use.
                UserUtil.GetCurrentMonthByUserID(actorID,
                    (byte)(sd.Month == 1 ? 12 : sd.Month - 1),
                    (ushort)(sd.Month == 1 ? sd.Year - 1 : sd.Year), null, out curMonthStart, out monthEnd);
                // This call asks for the same month one year back, so the window for the other
                // categories reaches about twelve months into the past. For example, month 7 of Y
                // becomes month 7 of Y - 1. The start lands in tzreleMonthStart.
                UserUtil.GetCurrentMonthByUserID(actorID, sd.Month, (ushort)(sd.Year - 1), null,
                    out tzreleMonthStart, out monthEnd);

                #region Category1

                // One adapter serves every count query below. Each query returns a single value,
                // which is converted to int for RequestCount.
                RequestListTableAdapter adapter = new RequestListTableAdapter();
                // Category 1 counts from ApplicationStartDate in TimeSettings rather than from
                // either computed window.
                requestCategories.Add(new RequestCategory
                {
                    RequestCategoryID = 1,
                    RequestCount = (int)adapter
                        .GetCountStatus1(actorID, TimeSettings.Instance.ApplicationStartDate)
                });

                #endregion

                #region Category2

                // Category 2 depends on the actor's role. Roles 2 to 5 each have their own query,
                // and any other role adds no category 2 entry, so the result can lack ID 2. Only
                // the role 2 query also takes today as an upper bound.
                switch (UserUtil.GetRoleIDByUserID(actorID))
                {
                    case 2:
                        {
                            requestCategories.Add(new RequestCategory
                            {
                                RequestCategoryID = 2,
                                RequestCount = (int)adapter
                                    .GetCountStatus2Role2(actorID, tzreleMonthStart, DateTime.Today)
                            });
                            break;
                        }
                    case 3:
                        {
                            requestCategories.Add(new RequestCategory
                            {
                                RequestCategoryID = 2,
                                RequestCount = (int)adapter.GetCountStatus2Role3(actorID, tzreleMonthStart)
                            });
                            break;
                        }
                    case 4:
                        {
                            requestCategories.Add(new RequestCategory
                            {
                                RequestCategoryID = 2,
                                RequestCount = (int)adapter.GetCountStatus2Role4(actorID, tzreleMonthStart)
                            });
                            break;
                        }
                    case 5:
                        {
                            requestCategories.Add(new RequestCategory
                            {
                                RequestCategoryID = 2,
                                RequestCount = (int)adapter.GetCountStatus2Role5(actorID, tzreleMonthStart)
                            });
                            break;
                        }
                }

                #endregion

                #region Category3,4

                // When IsChoiceVerifierMode is on, category 3 counts by target instead of by
                // status. This query takes the date before the actor, unlike the others.
                // GetRequestsByCategory makes the same choice for its list.
                if (TimeSettings.Instance.IsChoiceVerifierMode)
                {
                    requestCategories.Add(new RequestCategory
                    {
                        RequestCategoryID = 3,
                        RequestCount = (int)adapter.GetCountByTarget(tzreleMonthStart, actorID)
                    });
                }
                else
                {
                    requestCategories.Add(new RequestCategory
                    {
                        RequestCategoryID = 3,
                        RequestCount = (int)adapter.GetCountStatus3(actorID, tzreleMonthStart)
                    });
                }

                // Category 4 is always added, whatever the mode or role.
                requestCategories.Add(new RequestCategory
                {
                    RequestCategoryID = 4,
                    RequestCount = (int)adapter.GetCountStatus4(actorID, tzreleMonthStart)
                });

                #endregion

                #region Category5,6

                // Categories 5 and 6 use the one-year-back window, like categories 3 and 4.
                requestCategories.Add(new RequestCategory
                {
                    RequestCategoryID = 5,
                    RequestCount = (int)adapter.GetCountStatus5ReferedTo(actorID, tzreleMonthStart)
                });

                requestCategories.Add(new RequestCategory
                {
                    RequestCategoryID = 6,
                    RequestCount = Convert.ToInt32(adapter.GetCountStatus6TargetIsMe(actorID, tzreleMonthStart))
                });

                #endregion

                #region Category7,8

                // Categories 7 and 8 are the only counts taken from the previous month's start.
                // The single-date GetRequestsByCategory picks the same window for them.
                requestCategories.Add(new RequestCategory
                {
                    RequestCategoryID = 7,
                    RequestCount = Convert.ToInt32(adapter.GetCountStatus7(actorID, curMonthStart))
                });

                requestCategories.Add(new RequestCategory
                {
                    RequestCategoryID = 8,
                    RequestCount =
                        Convert.ToInt32(adapter.GetCountStatus8(actorID, curMonthStart))
                });

                #endregion

                #region Category9

                // Category 9 appears only when some user has delegated to the actor. Its count is
                // that user's status 3 count plus their status 4 count. It uses the status query
                // even in choice-verifier mode.
                var delegatedUserID = UserUtil.GetUserIDDelegatedToMe(actorID);
                if (delegatedUserID != null)
                {
                    requestCategories.Add(new RequestCategory
                    {
                        RequestCategoryID = 9,
                        RequestCount =
                            (int)adapter.GetCountStatus3(delegatedUserID.Value, tzreleMonthStart) +
                            (int)adapter.GetCountStatus4(delegatedUserID.Value, tzreleMonthStart)
                    });
                }

                #endregion
            }
            catch (Exception ex)
            {
                // The fallback category carries ID 255 and a count of 0, appended after whatever
                // categories were already added.
                Framework.Result.Logger.AddLog("GetRequestCategories :", ex, LoggingLevel.General);
                requestCategories.Add(new RequestCategory {RequestCategoryID = 255, RequestCount = 0});
            }

            return requestCategories;
        }

        #endregion

        #region GetRequestsByCategory

        /// <summary>
        /// Gets the requests by category.
        /// </summary>
        /// <param name="categoryID">The category identifier.</param>
        /// <param name="actorID">The user identifier.</param>
        /// <param name="tr">The Optional SqlTransaction</param>
        /// <returns>List&lt;RequestInfo&gt;.</returns>
        public static List<RequestInfo> GetRequestsByCategory(byte categoryID, int actorID, SqlTransaction tr = null)
        {
            // This overload repeats the two-window computation of GetRequestCategories. It runs
            // outside any try block, so a failure in UserUtil propagates to the caller instead of
            // producing the -1 entry.
            DateTime curMonthStart;
            DateTime monthEnd;
            DateTime tzreleMonthStart;

            var sd = ShamsiDate.Today;

            UserUtil.GetCurrentMonthByUserID(actorID,
                    (byte)(sd.Month == 1 ? 12 : sd.Month - 1),
                    (ushort)(sd.Month == 1 ? sd.Year - 1 : sd.Year), null, out curMonthStart, out monthEnd);
            UserUtil.GetCurrentMonthByUserID(actorID, sd.Month, (ushort)(sd.Year - 1), null,
                out tzreleMonthStart, out monthEnd);

            // Categories 7 and 8 get the previous month's start and every other ID gets the
            // one-year-back start, so each list lines up with its count. The optional transaction
            // passes through unchanged.
            if (categoryID == 7 || categoryID == 8)
            {
                return GetRequestsByCategory(categoryID, curMonthStart, actorID, tr);
            }
            return GetRequestsByCategory(categoryID, tzreleMonthStart, actorID, tr);
        }

        /// <summary>
        /// Gets the requests by category.
        /// </summary>
        /// <param name="categoryID">The category identifier.</param>
        /// <param name="monthStart">The month start.</param>
        /// <param name="actorID">The user identifier.</param>
        /// <param name="tr"></param>
        /// <returns>List&lt;RequestInfo&gt;.</returns>
        public static List<RequestInfo> GetRequestsByCategory(byte categoryID, DateTime monthStart, int actorID, SqlTransaction tr = null)
        {
            // The list is created before the try block so the catch block can append the -1 marker
            // after any rows already converted.
            var requests = new List<RequestInfo>();
            try
            {
                // The table starts empty, so the result is an empty list for an unknown category
                // ID, for category 2 with a role outside 2 to 5, and for category 9 when nobody
                // has delegated.
                RequestDataSet.RequestListDataTable data = new RequestDataSet.RequestListDataTable();
                RequestListTableAdapter adapter = new RequestListTableAdapter();
                // With a transaction, the adapter reuses its connection and enlists in it. Every
                // query here then runs inside that transaction and sees its uncommitted changes,
                // including the per-row InCartable lookups. The UserUtil lookups receive no
                // transaction.
                if (tr != null)
                {
                    adapter.Connection = tr.Connection;
                    adapter.Transaction = tr;
                }
                adapter.ClearBeforeFill = false;
                // Each case matches the count query for the same ID in GetRequestCategories, with
                // monthStart in place of the window computed there. Category 1 ignores monthStart
                // and uses ApplicationStartDate.
                switch (categoryID)
                {
                    case 1:
                        {
                            data = adapter.GetRequestsStatus1(actorID, TimeSettings.Instance.ApplicationStartDate);
                            break;
                        }
                    case 2:
                        {
                            // As with the counts, only role 2 bounds the list at today. Any other
                            // role outside 3 to 5 leaves the table empty.
                            switch (UserUtil.GetRoleIDByUserID(actorID))
                            {
                                case 2:
                                    {
                                        data = adapter.GetRequestsStatus2Role2(actorID, monthStart, DateTime.Today);
                                        break;
                                    }
                                case 3:
                                    {
                                        data = adapter.GetRequestsStatus2Role3(actorID, monthStart);
                                        break;
                                    }
                                case 4:
                                    {
                                        data = adapter.GetRequestsStatus2Role4(actorID, monthStart);
                                        break;
                                    }
                                case 5:
                                    {
                                        data = adapter.GetRequestsStatus2Role5(actorID, monthStart);
                                        break;
                                    }
                            }
                            break;
                        }
                    case 3:
                        {
                            // The by-target query takes monthStart before the actor, the reverse
                            // of the status queries.
                            if (TimeSettings.Instance.IsChoiceVerifierMode)
                            {
                                data = adapter.GetRequestsByTarget(monthStart, actorID);
                            }
                            else
                            {
                                data = adapter.GetRequestsStatus3(actorID, monthStart);
                            }
                            break;
                        }
                    case 4:
                        {
                            data = adapter.GetRequestsStatus4(actorID, monthStart);
                            break;
                        }
                    case 5:
                        {
                            data = adapter.GetRequestsStatus5ReferedTo(actorID, monthStart);
                            break;
                        }
                    case 6:
                        {
                            data = adapter.GetRequestsStatus6TargetIsMe(actorID, monthStart);
                            break;
                        }
                    case 7:
                        {
                            data = adapter.GetRequestsStatus7(actorID, monthStart);
                            break;
                        }
                    case 8:
                        {
                            data = adapter.GetRequestsStatus8(actorID, monthStart);
                            break;
                        }
                    case 9:
                        {
                            // The delegation is looked up again at fetch time, so it can differ
                            // from the one seen when the categories were counted.
                            var delegatedUserID = UserUtil.GetUserIDDelegatedToMe(actorID);
                            if (delegatedUserID != null)
                            {
                                data = adapter.GetRequestsStatus3(delegatedUserID.Value, monthStart);
                                // DataTable.Merge adds the status 4 rows to the status 3 table. If
                                // the table defines a primary key, a request present in both is
                                // kept once rather than twice.
                                data.Merge(adapter.GetRequestsStatus4(delegatedUserID.Value, monthStart));
                            }
                            break;
                        }
                }
                // The LawUtility supplies the subtype checks that relabel type IDs below.
                var law = new LawUtility(LawType.Operation);
                foreach (var row in data)
                {
                    RequestInfo req;
                    // Each nullable column is tested with its Is...Null method first, because
                    // reading a DBNull column through a typed row throws. A missing target becomes
                    // an empty string, while a missing requester or date becomes null.
                    req = new RequestInfo
                    {
                        RequestID = row.RequestID,
                        RequestDate = row.RequestDate,
                        RequestTypeID = row.RequestTypeID,
                        RequestSubTypeID = row.RequestSubTypeID,
                        IsGroup = row.IsGroup,
                        TargetPersonel = (row.IsTargetNull() ? string.Empty : row.Target),
                        Requester = row.IsRequesterNull() ? null : row.Requester,
                        StartDate = row.IsStartDateNull() ? (DateTime?)null : row.StartDate,
                        EndDate = row.IsEndDateNull() ? (DateTime?)null : row.EndDate,
                        ConcurrencyData = row.ConcurrencyData
                    };
                    // Type 2 rows whose subtype is an other daily or hourly mission are reported
                    // as type 8. Type 3 rows with an other daily or hourly vacation are reported
                    // as type 7. The subtype is kept. For example, a type 3 row with such a
                    // subtype leaves with RequestTypeID 7 and its original RequestSubTypeID.
                    if (req.RequestTypeID == 2
                        && (law.IsOtherDailyMision(req.RequestSubTypeID)
                            || law.IsOtherHourlyMission(req.RequestSubTypeID)))
                        req.RequestTypeID = 8;
                    else if (req.RequestTypeID == 3
                                && (law.IsOtherDailyVacation(req.RequestSubTypeID)
                                    || law.IsOtherHourlyVacation(req.RequestSubTypeID)))
                        req.RequestTypeID = 7;

                    // Include InCartable
                    if (categoryID == 6 || categoryID == 5)
                    {
                        // Categories 5, 6 and 1 each cost one extra query per row on the same
                        // adapter and transaction. Categories 5 and 6 share the Category6 query.
                        // The null-conditional call keeps a null result as null, and other
                        // categories never set InCartable.
                        req.InCartable = adapter.GetInCartableCategory6(row.RequestID)?.ToString();
                    }
                    else if (categoryID == 1)
                    {
                        req.InCartable = adapter.GetInCartableCategory1(row.RequestID)?.ToString();
                    }

                    // Rows are added in the order the table yields them. For category 9 that order
                    // is the status 3 rows followed by the merged status 4 rows.
                    requests.Add(req);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown. Rows converted before the failure stay
                // in the list, followed by one entry whose only set field is RequestID -1.
                Framework.Result.Logger.AddLog("GetRequestsByCategory :", ex, LoggingLevel.General);
                requests.Add(new RequestInfo { RequestID = -1 });
            }
            return requests;
        }

        #endregion

        #region public bool? CheckRequestConflict(...)

        /// <summary>
        /// Checks the request conflict.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="transaction"></param>
        /// <returns>System.Nullable&lt;System.Boolean&gt;.</returns>
        public static bool? CheckRequestConflict(Request request, SqlTransaction transaction)
        {
            return null;
        }

        #endregion

        #region Check Concurrency

        /// <summary>
        /// Checks the concurrency.
        /// </summary>
        /// <param name="requestID">The request identifier.</param>
        /// <param name="concurrencyData">The concurrency data.</param>
        /// <param name="adapter">The adapter.</param>
        /// <returns><c>true</c> if the concurrency data is unchanged; otherwise <c>false</c>.</returns>
        private static bool CheckConcurrency(int requestID, byte[] concurrencyData, RequestTableAdapter adapter)
        {
            // The stored concurrency data is compared by the adapter's query, and the result comes
            // back as a nullable number.
            var result = adapter.HasConcurrency(requestID, concurrencyData);
            // Only a non-null zero counts as unchanged. For example, 0 returns true, while 1 or
            // null returns false.
            if (result != null && result.Value == 0)
            {
                return true;
            }

            return false;
        }

        #endregion

        #region public List<int> GetRequests
        /// <summary>
        /// Returns only the IDs of the user's requests between start and end, in the order the
        /// query yields them. The list is empty when no rows match.
        /// </summary>
        public static List<int> GetRequests(int userID, DateTime start, DateTime end)
        {
            RequestIDTableAdapter adapter = new RequestIDTableAdapter();
            // GetData takes the end before the start and then the user ID, so the argument order
            // here must follow that signature.
            RequestDataSet.RequestIDDataTable data = adapter.GetData(end, start, userID);
            // Only the RequestID column is projected. The typed table is discarded after the IDs
            // are copied into a new list.
            return data.Select(n => n.RequestID).ToList();
        }
        #endregion
    }

    #endregion

    #endregion
}
