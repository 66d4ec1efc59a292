namespace Minolin.Time.Process
{
    /// <summary>
    /// What a stretch of a processed day counts as. Stored as ProcessResultTypeID in DailyOccuredItems.
    /// </summary>
    public enum ProcessResultType : byte
    {
        None = 0,
        NoProblem = 1,
        Duty = 2,
        Mandatory = 3,
        Lack = 4,
        MandatoryLack = 5,
        First = 6,
        Last = 7,
        Over = 8,
        Extra = 9,
        Vacation = 10,
        MissionIn = 11,
        MissionOut = 12,
    }

    /// <summary>
    /// The kind of work time an extra or over stretch falls in.
    /// </summary>
    public enum ExtraWorkType : byte
    {
        None = 0,
        Duty = 1,
        Mandatory = 2,
        Over = 3,
        Off = 4,
        OnCall = 5,
        Mission = 6,
    }

    /// <summary>
    /// The shift-item kind of the irregular (turn) work filter.
    /// </summary>
    public enum FilterTurnWork : byte
    {
        First = 1,
        Secand = 2,
        Three = 3,
        Four = 4,
        Nooty = 5,
        OnCall = 6,
        LongShift = 7,
    }

    /// <summary>
    /// A work item's type: WorkTypeID of the WorkType table.
    /// </summary>
    public enum WorkType : byte
    {
        Invalid = 0,
        Duty = 1,
        Mandatory = 2,
        Over = 3,
        Off = 4,
        OnCall = 5,
        DutyPeriod = 6,
    }

    /// <summary>
    /// A processed day's status (DayStatus of UserDailyInfo); the clients colour 1 and 2 red, 3 blue,
    /// 5 green and 6 yellow, and the cardex counts 4 as absence.
    /// </summary>
    public enum DayStatus : byte
    {
        Invalid = 0,
        Holiday = 1,
        Off = 2,
        Normal = 3,
        Absence = 4,
        Mission = 5,
        Vacation = 6,
        Suspend = 7,
    }

    /// <summary>
    /// A punch's type (TrafficeTypeID), with the values of the device service and the client.
    /// </summary>
    public enum TrafficType : byte
    {
        Unknown = 0,
        General = 1,
        Enter = 2,
        Exit = 3,
        Vacation = 4,
        Mission = 5,
        TransportDelay = 6,
        OrganizationDelay = 7,
    }

    /// <summary>
    /// How punches are matched to a day (setting DailyProcessType).
    /// </summary>
    public enum DailyProcessType : byte
    {
        MatchDay = 0,
        MatchShiftItemStart = 1,
        MathcShiftItemEnd = 2,
    }

    /// <summary>
    /// RequestTypeID of a request: the top-level types 087's GetRequestTypes lists (traffic 1,
    /// mission 2, vacation 3, over 4, ...; 7 and 8 are the client's other vacations and missions).
    /// </summary>
    public enum RequestType : byte
    {
        Normal = 0,
        Traffic = 1,
        Mission = 2,
        Vacation = 3,
        Overtime = 4,
        Over = Overtime,
        Extra = Overtime,
        SpendCorrective = 5,
        Group = 6,
        DailyVacation = 7,
        DailyMission = 8,
        Sickness = 9,
        Daily = 10,
        Hourly = 11,
        OtherDailyVacationRequest = 12,
        OtherDailyMissionRequest = 13,
    }

    /// <summary>
    /// Why a request fails validation.
    /// </summary>
    public enum InvalidReason : byte
    {
        None = 0,
        NotAllowed,
        After,
        BeforeMax,
        BeforeMin,
        Employment,
        Holiday,
        InvalidCity,
        InvalidCount,
        InvalidFrequency,
        InvalidMonth,
        MonthlyLimitation,
        OnTheHour,
        OutOfDaytime,
        OutOfOffice,
        OutOfShift,
        ReachDaysLimitInYear,
        ReachHourlyLimitEmploymentTypeBase,
        ReachHourlyLimitInDay,
        ReachHourlyLimitInMonth,
        ReachHourlyLimitInWeek,
        ReachHourlyLimitInYear,
        ReachHourlyLimitPersonel,
        ReachRepetitionLimitInDay,
        ReachRepetitionLimitInMonth,
        ReachRepetitionLimitInYear,
        WorkGroup,
    }

    /// <summary>
    /// Colour code of a calendar day (DayOffColor column).
    /// </summary>
    public enum DayOffColor : byte
    {
        Normal = 0,
    }

    /// <summary>
    /// LawIDs of the work-group profile laws the engine reads by name (the others it reads by their
    /// literal IDs, all below 900).
    /// </summary>
    public enum LawProperty
    {
        MonthlyHour = 901,
        StandardVacation = 902,
        MandatoryDay = 903,
        DailyOverLimit = 904,
        ThursdayOverLimit = 905,
        FridayOnlyOverLimit = 906,
        LooseOverLimit = 907,
        IsAbsenceDeducted = 908,
        EnableUncompletedVacation = 909,
        UncompletedVacationEffective = 910,
        PartialVacationMode = 911,
        PartialVacationHourLimit = 912,
        EnableMandatoryVacationDeduction = 913,
        IsMedicalVacationRightful = 914,
        EnableMedicalCompulotary = 915,
    }

    /// <summary>
    /// LawTypeID: which law set a LawUtility loads.
    /// </summary>
    public enum LawType : byte
    {
        All = 0,
        Default = 0,
        General = 1,
        Ordinary = 2,
        Irregular = 3,
        Daily = 4,
        HourToHour = 5,
        Workhour = 6,
        Operation = 7,
        Executive = 8,
        Individula = 9,
        IndividulaIrregular = 10,
    }

    /// <summary>
    /// How a new request clashes with an existing one.
    /// </summary>
    public enum ConflictType : byte
    {
        Request = 0,
        ReferedRequest = 1,
        Warning = 2,
        Error = 3,
        // The names 087's UpdateRequest reads: a refused clash and one that only warns.
        withRequest = Error,
        withTraffic = Warning,
    }

    /// <summary>
    /// ShiftTypeID of a work group as the client (103) stores it: the irregular kind (3) is
    /// processed by IrregularProcessClass, the others by ProcessClass.
    /// </summary>
    public enum WorkGroupShiftType : byte
    {
        Regular = 1,
        IrregularShift = 3,
    }

    /// <summary>
    /// The side of a shift item a traffic or bound belongs to.
    /// </summary>
    public enum Alignment : byte
    {
        Left = 0,
        Right = 1,
    }

    /// <summary>
    /// HolidayTypeID of a calendar day that has its own over-work limit.
    /// </summary>
    public enum HolidayType : byte
    {
        Friday = 1,
        Thursday = 2,
    }

    /// <summary>
    /// Built-in law IDs that stand for a whole request category.
    /// </summary>
    public enum BuiltInCategory
    {
        NoSalaryRequest = 80,
    }
}
