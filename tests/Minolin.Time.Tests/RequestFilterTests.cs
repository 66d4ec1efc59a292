using System;
using Minolin.Time.Process;
using Xunit;

namespace Minolin.Time.Tests
{
    /// <summary>
    /// Whether the engine accepts a request on a stretch of work (ProcessClass.FilterRequest, the
    /// step that picks the request applying to a work item). 087's own validation (ValidateRequest
    /// and the Validate* methods) reads its laws through Settings, whose only constructor queries
    /// SQL Server, so it is not reachable on rows built in memory. Marking the day as a leave day
    /// needs a LawUtility, whose static Instance field loads from SQL Server when the type is first
    /// used under Mono, so these calls pass no day and no law lookups.
    /// </summary>
    public class RequestFilterTests
    {
        private static readonly DateTime Day = new DateTime(2024, 5, 4);

        /// <summary>
        /// An 08:00-16:00 request of one item, authorised or not by the law profile.
        /// </summary>
        private static ProcessedRequest Request(RequestType type, int subType, bool authorized = true)
        {
            var request = new ProcessedRequest { Start = Day.AddHours(8), End = Day.AddHours(16) };
            request.Items.Add(new RequestItem { RequestID = 7, RequestTypeID = type, RequestSubTypeID = subType, RequestVerifyDate = Day, IsAuthorized = authorized });
            return request;
        }

        private static ProcessedWorkItem Work(WorkType type)
        {
            return new ProcessedWorkItem { WorkTypeID = type, ProcessedStart = Day.AddHours(8), ProcessedEnd = Day.AddHours(16) };
        }

        [Fact]
        public void LeaveRequestOnDutyTimeIsAccepted()
        {
            var request = Request(RequestType.Vacation, 10);

            ProcessClass.FilterRequest(request, Work(WorkType.Duty));

            Assert.True(request.IsValid);
            Assert.Equal(7, request.RequestID);
            Assert.Equal(RequestType.Vacation, request.RequestTypeID);
            Assert.Equal(10, request.RequestSubTypeID);
        }

        [Fact]
        public void OvertimeOnDutyTimeAndLeaveTheLawsDoNotAllowAreRejected()
        {
            var overtime = Request(RequestType.Over, 100);
            ProcessClass.FilterRequest(overtime, Work(WorkType.Duty));
            Assert.False(overtime.IsValid);

            var leave = Request(RequestType.Vacation, 10, authorized: false);
            ProcessClass.FilterRequest(leave, Work(WorkType.Duty));
            Assert.False(leave.IsValid);
        }
    }
}
