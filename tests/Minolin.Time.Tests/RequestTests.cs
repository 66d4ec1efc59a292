using System;
using System.Collections.Generic;
using Minolin.Time.Framework;
using Minolin.Time.Request;
using Xunit;

namespace Minolin.Time.Tests
{
    /// <summary>
    /// 087 request workflow. Every 087 job reads its laws and rows from SQL Server, which does not
    /// run here, so the jobs are followed to the answers they give when the database cannot be
    /// reached.
    /// </summary>
    public class RequestTests
    {
        [Fact]
        public void WithoutTheDatabaseRequestJobsAnswerWithTheirFailureMarkers()
        {
            var request = new Request.Request
            {
                RequestTypeID = (byte)Process.RequestType.Vacation,
                RequestSubTypeID = 10,
                RequestDate = DateTime.Today,
                StartDate = DateTime.Today.AddDays(5),
                EndDate = DateTime.Today.AddDays(6),
                RequesterID = 2,
                RequestTargets = new List<RequestTarget> { new RequestTarget { UserID = 2, Selected = true } },
            };

            // Filing is refused as a database error before any right or law is read.
            var added = RequestClass.AddRequest(request, 2, false);
            Assert.False(added.IsSucceeded);
            Assert.Equal(ErrorType.DBError, added.ErrorType);

            // The client recognises a failed cartable by the single category 255 and a failed
            // request load by RequestID -1.
            var categories = RequestClass.GetRequestCategories(2);
            Assert.Equal(255, Assert.Single(categories).RequestCategoryID);
            var loaded = RequestClass.GetRequest(7);
            Assert.Equal(-1, loaded.RequestID);
            Assert.Equal("Nan", loaded.Comment);
        }

        [Fact]
        public void ARequestSearchByAPersonnelCodeThatIsNoNumberAnswersWithTheFailureMarker()
        {
            // The search passes the personnel code as typed; one that is no number fails the
            // search like any other error, with the single RequestID -1 entry.
            var infos = RequestClass.GetRequestDataInfos(4, null, null, "12a", null, null, 2);

            Assert.Equal(-1, Assert.Single(infos).RequestID);
        }
    }
}
