/*
 * Builds one summary row per employee for a date range and returns the rows as a DataTable whose
 * columns come from the report profile. The filter values are read from the conditions by
 * OutputID. The set of employees comes from a user query that depends on the actor's role. For
 * each employee, the method loads daily records and occurred items for the range, skips anyone
 * with no records or without a matching day status, and then fills each profile column from counts
 * or sums over that data. The hasInvalidProcess output reports whether any processed employee had
 * a day marked not valid.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using Minolin.Time.Report.ReportDataSetTableAdapters;
using Minolin.Time.Process;
using Minolin.Time.Framework;
using Minolin.Time.General;

namespace Minolin.Time.Report
{
    public class CardexReport
    {
        /// <summary>
        /// Every OutputID from 1 to 7 and 10 to 11 must appear in conditions, or First throws. Each
        /// ConditionValue must be null or box exactly the type it is cast to, or the unboxing cast
        /// throws. The from-date must be non-null whenever a profile row uses OutputID 500 to 530,
        /// because those cases call fromDate.Value.
        /// </summary>
        public static DataTable GetDataTable(int reportID, ReportDataSet.ReportTemplateDetailDataTable profile,
            List<ReportCondition> conditions, ExportTemplate ex, string uiCulture, bool isGregorian, int actorID, out bool hasInvalidProcess)
        {
            hasInvalidProcess = false;
            var isExport = ex != null;
            var retval = new DataTable();

            var lu = new LawUtility(LawType.General);
            var hourlyMissions = lu.HourlyMissions.ToList();
            hourlyMissions.Add(300);

            // The value is unboxed as int? only to test it for null, then converted to a byte. A
            // missing day type therefore becomes a null byte? rather than zero.
            var dayType = (int?)conditions.First(n => n.OutputID == 1).ConditionValue != null ? Convert.ToByte(conditions.First(n=>n.OutputID==1).ConditionValue):(byte?)null;
            var orgChartID = (int?)conditions.First(n => n.OutputID == 2).ConditionValue;
            var locationID = (int?)conditions.First(n => n.OutputID == 3).ConditionValue;
            var departmentID = (int?)conditions.First(n => n.OutputID == 4).ConditionValue;
            var fromDate = (DateTime?)conditions.First(n => n.OutputID == 5).ConditionValue;
            var toDate = (DateTime?)conditions.First(n => n.OutputID == 6).ConditionValue;
            var personelCode = conditions.First(n => n.OutputID == 7).ConditionValue;
            var dayStatusID = (byte?)conditions.First(n => n.OutputID == 10).ConditionValue;
            // This is a plain bool cast, so a null value in condition 11 throws instead of
            // defaulting to false.
            var includeAbort = (bool) conditions.First(n => n.OutputID == 11).ConditionValue;
            // This local is never set to true, so the coefficient reset further down runs for
            // every employee.
            var confirmCoef = false;

            int? personelVersionID = null;


            var adapterLogOc = new DailyOccuredItemsTableAdapter();
            var dailyInfoAdapter = new TrafficDateTableAdapter();
            var userAdapter = new UserTableAdapter();
            var uidAdapter = new UserDailyInfoTableAdapter();
            var mdAdapter = new UserMonthlyInfoTableAdapter();
            // Normalises the personnel code to a zero-padded digit string of the configured
            // length. For example, a value of 123 with a maximum length of 6 becomes "000123". A
            // non-numeric value makes long.Parse throw.
            var personelCodeStr = personelCode == null ? null : long.Parse(personelCode.ToString()).ToString($"D{Setting.TimeSettings.Instance.MaxPersonelCodeLength}");
            ReportDataSet.UserDataTable dt = null;

            // This holds the actor's role ID despite its name, and the switch below picks the user
            // query from it.
            var userID = General.UserUtil.GetRoleIDByUserID(actorID);

            switch (userID)
            {
                // For roles 2 and 3, the actor's own code gets the unrestricted query. Any other
                // code goes through the role-specific query, which also receives actorID.
                case 2:
                    if (personelCodeStr != null && General.UserUtil.GetUserIDByPersonelCode(personelCodeStr) == actorID)
                    {
                        dt = userAdapter.GetUsers(dayType, orgChartID, departmentID, locationID, personelCodeStr, fromDate, personelVersionID, DateTime.Today);
                    }
                    else
                    {
                        dt = userAdapter.GetUsersByRoleID2(dayType, orgChartID, departmentID, locationID, personelCodeStr,
                        actorID, fromDate, personelVersionID, DateTime.Today);
                    }
                    break;

                case 3:
                    if (personelCodeStr != null && General.UserUtil.GetUserIDByPersonelCode(personelCodeStr) == actorID)
                    {
                        dt = userAdapter.GetUsers(dayType, orgChartID, departmentID, locationID, personelCodeStr, fromDate, personelVersionID, DateTime.Today);
                    }
                    else
                    {
                        dt = userAdapter.GetUsersByRoleID3(dayType, orgChartID, departmentID, locationID, personelCodeStr,
                        actorID, fromDate, personelVersionID, DateTime.Today);
                    }
                    break;

                // Roles 1, 4 and 5 always use the unrestricted query with the given filters.
                case 1:
                case 4:
                case 5://developer
                    dt = userAdapter.GetUsers(dayType, orgChartID, departmentID, locationID, personelCodeStr, fromDate, personelVersionID, DateTime.Today);
                    break;
            }

            // Both branches drop profile rows with OutputID 1, which is only a filter and never a
            // column. Only the non-export table gets the non-null integer UserID column.
            if (!isExport)
            {

                foreach (var m in profile.OrderBy(n => n.Sequence).Where(n => !n.IsOutputIDNull() && n.OutputID != 1))
                {
                    retval.Columns.Add(m.ColumnName);
                }
                retval.Columns.Add(new DataColumn("UserID", typeof(int)));
                retval.Columns["UserID"].AllowDBNull = false;
            }
            else
            {
                // In export mode, profile rows with no OutputID still take a place in the column
                // order, under generated names A5000, A5001 and so on in sequence order. The row
                // loop never writes to these columns, so they stay DBNull.
                var colNum = 5000;
                foreach (var m in profile.OrderBy(n => n.Sequence).Where(n => n.IsOutputIDNull() || (n.OutputID!=1 && n.IsExport)))
                {
                    if (m.IsOutputIDNull())
                    {
                        retval.Columns.Add($"A{colNum++}");
                    }
                    else
                    {
                        retval.Columns.Add(m.ColumnName);
                    }
                    
                }
            }

            // The zero-value check reads only the included profile columns that are flagged
            // WithoutZeroValue and have a column in the table.
            var zeroValueColumns = profile.Where(n => (!isExport || n.IsExport) && n.WithoutZeroValue && retval.Columns.Contains(n.ColumnName)).ToList();

            // Each employee's data is loaded separately here, so one employee with no daily
            // records for the range adds no row at all.
            foreach (var user in dt)
            {
                var dr = uidAdapter.GetUserDailyInfos(fromDate, toDate, user.UserID);
                if (dr == null || dr.Count == 0)
                {
                    continue;
                }

                // When a day-status filter is set and aborted entries are not included, an
                // employee is kept only if at least one day in the range has exactly that status.
                if (!includeAbort && dayStatusID != null && !dr.Any(n => n.DayStatus == dayStatusID.Value))
                    continue;

                // The items are materialised into a list so the coefficient reset below changes
                // the same objects that every later sum reads.
                var occuredItems = adapterLogOc.GetUserOccuredInfos(fromDate, toDate, user.UserID).ToList();

                // This accumulates over users, so after the loop it reflects any user that got
                // this far in the report.
                hasInvalidProcess |= dr.Any(n => !n.IsValid);
                // Because confirmCoef is always false, each Length * Coefficient sum below comes
                // to the plain total of Length.
                if (!confirmCoef)
                    occuredItems.ForEach(n => n.Coefficient = 1);

                var newRow = retval.NewRow();
                newRow.BeginEdit();

                if (!isExport)
                {
                    // This column exists only in non-export mode, so writing it in export mode
                    // would throw.
                    newRow["UserID"] = user.UserID;
                }

                // This sum is computed once per employee and is only used by OutputID 278. It
                // covers seven InfoIDs, while case 268 adds two more to the same set.
                var totalMission = occuredItems.Where(n => n.InfoID == -6400 || n.InfoID == -6405 || n.InfoID == -6410 || n.InfoID == -6415 || n.InfoID == -6420
                                        || n.InfoID == -6425 || n.InfoID == -6430)
                    .Sum(n => n.Length * n.Coefficient);

                // The filter mirrors the column creation above. Every written ColumnName therefore
                // exists in the table, and OutputIDs with no matching case leave their cell
                // DBNull.
                foreach (var rt in profile.OrderBy(n => n.Sequence).Where(n => !n.IsOutputIDNull() && n.OutputID != 1 && (!isExport || n.IsExport)))
                {
                    switch (rt.OutputID)
                    {
                        case 12://PersonelCode
                            newRow[rt.ColumnName] = user.PersonelCode ;
                            break;
                        case 13://FirstName
                            newRow[rt.ColumnName] = General.GlobalClass.ConvertFromXML(user.FirstName, uiCulture);
                            break;
                        case 14://LastName
                            newRow[rt.ColumnName] = General.GlobalClass.ConvertFromXML(user.LastName, uiCulture);
                            break;
                        case 17: //روز کاری
                            // Counts the days whose status is 1, 2, 3 or 6, plus days with status
                            // 5 unless their DayStatusID is 60. Those status-5 days with ID 60 are
                            // counted separately by case 560.
                            newRow[rt.ColumnName] = dr.Count( n => n.DayStatus == 1 || n.DayStatus == 2 || n.DayStatus == 3 || n.DayStatus == 6 || (n.DayStatus == 5 && n.DayStatusID != 60));
                            break;
                        case 18: //غیبت
                            newRow[rt.ColumnName] =dr.Count(n => n.DayStatus == 4);
                            break;
                        case 110: //کارت خوانده نشده
                            newRow[rt.ColumnName] = user.IsCardLabelNull() ? string.Empty : user.CardLabel;
                            break;
                        case 250: //مأموریت ساعتی خارج
                            // These sums are written as strings in "F0" format, so fractional
                            // totals are rounded to whole numbers. Count cases, by contrast, store
                            // integers.
                            newRow[rt.ColumnName] =
                                occuredItems.Where(n => n.InfoID == -6400 || n.InfoID == -6405 || n.InfoID == -6410)
                                    .Sum(n => n.Length*n.Coefficient).ToString("F0");
                            break;
                        case 258: //مأموریت ساعتی داخل
                            newRow[rt.ColumnName] =
                                occuredItems.Where(n => n.InfoID == -6420 || n.InfoID == -6425 || n.InfoID == -6430)
                                    .Sum(n => n.Length * n.Coefficient).ToString("F0");
                            break;
                        case 266: //مأموریت ساعتی در حال انجام
                            newRow[rt.ColumnName] =
                                occuredItems.Where(n => n.InfoID == -6415)
                                    .Sum(n => n.Length * n.Coefficient).ToString("F0");
                            break;
                        case 268: //جمع کل ساعت های مأموریت
                            newRow[rt.ColumnName] =
                                occuredItems.Where(
                                    n =>
                                        n.InfoID == -6400 || n.InfoID == -6405 || n.InfoID == -6410 || n.InfoID == -6415 || n.InfoID == -6420
                                        || n.InfoID == -6425 || n.InfoID == -6430 || n.InfoID == -6435 || n.InfoID == -6440)
                                    .Sum(n => n.Length * n.Coefficient).ToString("F0");
                            break;
                        case 278:
                            newRow[rt.ColumnName] = totalMission.ToString("F0");
                            break;
                        case 300: //اضافه کار
                            newRow[rt.ColumnName] = occuredItems.Where(n => n.InfoID == -6550 || n.InfoID == -6575)
                                .Sum(n => n.Length * n.Coefficient).ToString("F0");
                            break;
                        case 302: //تعطیلات کار
                            newRow[rt.ColumnName] = occuredItems.Where(n => n.InfoID == -6555 || n.InfoID == -6580)
                                .Sum(n => n.Length * n.Coefficient).ToString("F0");
                            break;
                        case 304: //کشیک
                            newRow[rt.ColumnName] = occuredItems.Where(n => n.InfoID == -6560 || n.InfoID == -6585)
                                .Sum(n => n.Length * n.Coefficient).ToString("F0");
                            break;
                        case 370: //کار تعطیل رسمی
                            // This adds only the -6555 items that carry a holiday type. That makes
                            // it a subset of what case 302 adds up.
                            newRow[rt.ColumnName] = occuredItems.Where(n =>!n.IsHolidayTypeIDNull()&&n.InfoID==-6555)
                                .Sum(n => n.Length * n.Coefficient).ToString("F0");
                            break;
                        case 401: //جدول تجمیع
                            newRow[rt.ColumnName] = occuredItems.Where
                                (n => n.InfoID == -6050 || n.InfoID == -6055 || n.InfoID == -6060 || n.InfoID == -6061 ||
                                n.InfoID == -6060 || n.InfoID == -6065 || n.InfoID == -6500 || n.InfoID == -6505 ||
                                n.InfoID == -6510 || n.InfoID == -6515 || n.InfoID == -6520 || n.InfoID == -6520 ||
                                n.InfoID == -6530 || n.InfoID == -6531 || n.InfoID == -6532 || n.InfoID == -6534 ||
                                n.InfoID == -6535 ||
                                n.InfoID == -6550 || n.InfoID == -6555 || n.InfoID == -6560 ||
                                n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6565 ||
                                n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585
                                ).Sum(n => n.Length * n.Coefficient).ToString("F0");
                            break;
                        case 416: //تاکسی
                            newRow[rt.ColumnName] = occuredItems.Where
                                (n => n.InfoID == -6565 || n.InfoID == -6550 || n.InfoID == -6555 || n.InfoID == -6560)
                                    .Sum(n => n.Length * n.Coefficient).ToString("F0");
                            break;
                        case 500: //وضعیت روز ۱
                        case 501://وضعیت روز ۲
                        case 502://وضعیت روز ۳
                        case 503://وضعیت روز ۴
                        case 504:
                        case 505:
                        case 506:
                        case 507:
                        case 508:
                        case 509:
                        case 510:
                        case 511:
                        case 512:
                        case 513:
                        case 514:
                        case 515:
                        case 516:
                        case 517:
                        case 518:
                        case 519:
                        case 520:
                        case 521:
                        case 522:
                        case 523:
                        case 524:
                        case 525:
                        case 526:
                        case 527:
                        case 528:
                        case 529:
                        case 530:
                            // The last two digits give the day offset from the from-date. For
                            // example, 500 is fromDate itself and 503 is fromDate + 3 days. A day
                            // with no record gets 0.
                            var day = rt.OutputID % 100;
                            var info = dr.FirstOrDefault(n => n.Date == fromDate.Value.AddDays(day));
                            if (info != null)
                            {
                                // With a day-status filter set, a day whose status differs is
                                // shown as 0 instead of its real status.
                                if (dayStatusID != null)
                                {
                                    newRow[rt.ColumnName] = (info.DayStatus == dayStatusID.Value ? info.DayStatus : 0);
                                }
                                else
                                {
                                    newRow[rt.ColumnName] = info.DayStatus;
                                }
                            }
                            else
                            {
                                newRow[rt.ColumnName] = 0;
                            }
                            break;
                        case 550://مجموع مرخصی استحقاقی
                            // This adds two sources: the TotalVacation values from the daily
                            // records and the lengths of the -6140 and -6145 items. The total is
                            // then formatted as a whole number.
                            newRow[rt.ColumnName] =
                                (dr.Sum(n => n.TotalVacation) +
                                occuredItems.Where(n => n.InfoID == -6140 || n.InfoID == -6145)
                                    .Sum(n => n.Length * n.Coefficient)).ToString("F0");
                            break;
                        case 552://مرخصی استعلاجی غیرکامل
                            newRow[rt.ColumnName] =
                                dr.Count(n => n.DayStatus == 5 && n.DayStatusID == 10);
                            break;
                        case 554://مجموع مرخصی تشویقی
                            newRow[rt.ColumnName] =
                                occuredItems.Where(n => n.InfoID == -6140 || n.InfoID == -6145 || n.InfoID == -6511)
                                    .Sum(n => n.Length * n.Coefficient).ToString("F0");
                            break;
                        case 560://مرخصی استعلاجی کامل
                            newRow[rt.ColumnName] =
                                dr.Count(n => n.DayStatus == 5 && n.DayStatusID == 60);
                            break;
                        case 650://کسری ساعات
                            newRow[rt.ColumnName] =
                                occuredItems.Where(n => n.InfoID == -99700 || n.InfoID == -199700 || n.InfoID == 300)
                                    .Sum(n => n.Length*n.Coefficient).ToString("F0");
                            break;
                        case 660://غیبت بدلی
                            newRow[rt.ColumnName] =
                                dr.Count(n => n.DayStatus == 6 && n.DayStatusID == 320);
                            break;
                    }
                }

                // The row is still detached here. It joins the table only through Rows.Add below,
                // so a row dropped by the zero check never appears in the result.
                newRow.EndEdit();
                // A row is dropped only when there is at least one such column and every one of
                // them renders as "0".
                if (zeroValueColumns.Count > 0 && zeroValueColumns.All(n => newRow[n.ColumnName].ToString() == "0"))
                {
                    continue;
                }
                retval.Rows.Add(newRow);

            }
            return retval;
        }
    }
}
