/*
 * Wraps a parking tariff definition in an observable UI model so that views can bind to it and see
 * edits. The CommunityToolkit source generator turns each underscore-prefixed field marked with
 * ObservableProperty into a public property, for example _ID into ID, that raises PropertyChanged
 * when its value changes. The copying constructor fills every one of these properties from a
 * definition Tariff.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.Collections.Generic;
using System.Linq;

namespace Minolin.Core.ParkingManagement.UI.Model
{
    public partial class Tariff : ObservableObject
    {
        /// <summary>
        /// Leaves every property at its default, so TariffDetails stays null until a list is
        /// assigned.
        /// </summary>
        public Tariff() { }
        /// <summary>
        /// The tariff argument must not be null, because its members are read at once and a null
        /// argument throws NullReferenceException.
        /// </summary>
        public Tariff(Minolin.ParkingManagement.Definition.Tariff tariff)
        {
            // These assignments go through the generated setters, but no handler can be attached
            // while the constructor runs, so none of them notifies anyone.
            ID = tariff.ID;
            Name = tariff.Name;
            TimingType = tariff.TimingType;            
            TariffType = tariff.TariffType;
            EntranceFee = tariff.EntranceFee;
            CancellationTime = tariff.CancellationTime;
            DailyType = tariff.DailyType;
            WeeklyType = tariff.WeeklyType;
            Coefficient = tariff.Coefficient;
            FixedPrice = tariff.FixedPrice;
            StairCaseType = tariff.StairCaseType;
            HourlyPrice = tariff.HourlyPrice;
            HourlyTariffID = tariff.HourlyTariffID;
            DailyLessThanWeekHourPrice = tariff.DailyLessThanWeekHourPrice;
            DailyLessThanWeekHourlyTariffID = tariff.DailyLessThanWeekHourlyTariffID;
            DailyMoreThanWeekDayPrice = tariff.DailyMoreThanWeekDayPrice;
            DailyMoreThanWeekHourPrice = tariff.DailyMoreThanWeekHourPrice;
            DailyMoreThanWeekWeeklyTariffID = tariff.DailyMoreThanWeekWeeklyTariffID;
            WeeklyDailyTariffID = tariff.WeeklyDailyTariffID;
            WeeklyDayPrice = tariff.WeeklyDayPrice;
            WeeklyHourPrice = tariff.WeeklyHourPrice;
            WeeklyMonthlyTariffID = tariff.WeeklyMonthlyTariffID;
            MonthlyDailyTariffID= tariff.MonthlyDailyTariffID;
            MonthlyDayPrice = tariff.MonthlyDayPrice;
            MonthlyHourPrice = tariff.MonthlyHourPrice;
            IsObservable = tariff.IsObservable;
            CalculateInMinutes = tariff.CalculateInMinutes;
            // When the definition has no details, TariffDetails stays null rather than becoming an
            // empty list, so callers must check for null before iterating.
            if (tariff.TariffDetails != null)
            {
                // Builds a new list with one TariffDetaile for each definition detail, in the same
                // order, so adding or removing items here leaves the definition's collection
                // unchanged.
                TariffDetails = new List<TariffDetaile>(tariff.TariffDetails.Select(n => new TariffDetaile(n)));
            }            
        }

        [ObservableProperty]
        private long _ID;

        [ObservableProperty]
        private string _Name;

        [ObservableProperty]
        private byte _TimingType;

        [ObservableProperty]
        private int _EntranceFee;

        [ObservableProperty]
        private int _CancellationTime;

        [ObservableProperty]
        private bool _TariffType;

        [ObservableProperty]
        private bool _DailyType;

        [ObservableProperty]
        private bool _CalculateInMinutes;

        [ObservableProperty]
        private bool _WeeklyType;

        [ObservableProperty]
        private float? _Coefficient;

        [ObservableProperty]
        private int? _FixedPrice;

        [ObservableProperty]
        private bool? _StairCaseType;

        [ObservableProperty]
        private int? _HourlyPrice;

        [ObservableProperty]
        private long? _HourlyTariffID;

        [ObservableProperty]
        private int? _DailyLessThanWeekHourPrice;

        [ObservableProperty]
        private long? _DailyLessThanWeekHourlyTariffID;

        [ObservableProperty]
        private int? _DailyMoreThanWeekDayPrice;

        [ObservableProperty]
        private int? _DailyMoreThanWeekHourPrice;

        [ObservableProperty]
        private long? _DailyMoreThanWeekWeeklyTariffID;

        [ObservableProperty]
        private int? _WeeklyHourPrice;

        [ObservableProperty]
        private int? _WeeklyDayPrice;

        [ObservableProperty]
        private long? _WeeklyDailyTariffID;

        [ObservableProperty]
        private long? _WeeklyMonthlyTariffID;

        [ObservableProperty]
        private int? _MonthlyDayPrice;

        [ObservableProperty]
        private int? _MonthlyHourPrice;

        [ObservableProperty]
        private long? _MonthlyDailyTariffID;

        [ObservableProperty]
        private bool _IsObservable;

        /// <summary>
        /// Assigning a new list raises PropertyChanged, but adding or removing items in place does
        /// not, because List&lt;T&gt; sends no collection-change notifications.
        /// </summary>
        [ObservableProperty]
        private List<TariffDetaile> _TariffDetails;
    }
}
