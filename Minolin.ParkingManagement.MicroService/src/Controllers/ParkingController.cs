/*
 * Serves parking records with their doors, floors and places, and stores them through stored
 * procedures. Actions marked with HTTP attributes validate the header token first, and the write
 * actions also require the permission flag returned by that check. GetParkings then delegates to
 * an overload that loads parkings and fills their child lists one query at a time. AddParking and
 * EditParking write a parking and its children inside one SqlHelper transaction, committing only
 * after every child write has succeeded. RemoveParking and the capacity methods each make a single
 * procedure call.
 */
using Minolin.Core;
using Minolin.Core.SqlHelper;
using Minolin.MicroService.ServiceModel;
using Minolin.ParkingManagement.Definition;
using Minolin.ParkingManagement.MicroService.Classes;
using Minolin.ParkingManagement.Shared;
using System.Data.SqlClient;

namespace Minolin.ParkingManagement.MicroService.Controllers
{
    [Controller("Parking")]
    public class ParkingController
    {
        private readonly LoggerBase _logger;
        public ParkingController(FileLogger loggerBase) => _logger = loggerBase;

        [HttpGet]
        public IResult GetParkings(bool? hasFloors, long? id, string? name, int? capacity, bool? type, [Header("token")] string token, out List<Parking>? parkings)
        {
            IResult? result;
            // The permission flag is discarded here, so any valid token may read parkings.
            if ((result = Global.ValidateToken(token, _logger, out _)) != null)
            {
                parkings = null;
                return result;
            }
            return GetParkings(hasFloors, id, name, capacity, type, out parkings);
        }

        /// <summary>
        /// Loads parkings matching the filters, then always attaches doors to each parking, and
        /// floors with their places only when hasFloors is true; hasFloors itself is not sent to
        /// GetParkings. With 2 parkings of 3 floors each and hasFloors true, this makes 1 + 2 + 2 +
        /// 6 = 11 reader calls. The first failing call's result is returned at once and the
        /// remaining calls are skipped.
        /// </summary>
        public IResult GetParkings(bool? hasFloors, long? id, string? name, int? capacity, bool? type, out List<Parking>? parkings)
        {
            IResult? result = SqlWrapper.ExecuteReader(new Dictionary<string, object?>() { { "ID", id }, { "Name", name }, { "Capacity", capacity }, { "Type", type } }, _logger, out parkings, "GetParkings");
            if (result != null) return result;
            if (parkings?.Count > 0)
            {
                for (int i = 0; i < parkings.Count; i++)
                {
                    result = SqlWrapper.ExecuteReader(new Dictionary<string, object?>() { { "ParkingID", parkings[i].ID } }, _logger, out List<ParkingDoor>? doors, "GetParkingDoors");
                    if (result != null) return result;
                    // The with expression builds a copy, so the list element must be replaced for
                    // the doors to stay attached.
                    parkings[i] = parkings[i] with { Doors = doors };
                }
            }
            if (hasFloors == true && parkings?.Count > 0)
            {
                for (int i = 0; i < parkings.Count; i++)
                {
                    result = SqlWrapper.ExecuteReader(new Dictionary<string, object?>() { { "ParkingID", parkings[i].ID } }, _logger, out List<ParkingFloor>? floors, "GetParkingFloors");
                    if (result != null) return result;
                    parkings[i] = parkings[i] with { Floors = floors };
                    if (floors != null)
                    {
                        for (int j = 0; j < floors.Count; j++)
                        {
                            result = SqlWrapper.ExecuteReader(new Dictionary<string, object?>() { { "FloorID", floors[j].ID } }, _logger, out List<ParkingPlace>? places, "GetParkingPlaces");
                            if (result != null) return result;
                            // floors is the same list object now held by parkings[i].Floors, so
                            // replacing its elements here is also visible through the parking.
                            floors[j] = floors[j] with { Places = places };
                        }
                    }
                }
            }
            return TypedResults.Ok();
        }
        
        /// <summary>
        /// Takes no token, unlike the attributed actions, and passes the bare ID to the procedure;
        /// a null wrapper result means success.
        /// </summary>
        public IResult IncreaseParkingFreeCapacity(long parkingID)
        {
            var result = SqlWrapper.ExecuteNonQuery(parkingID, _logger, "IncreaseParkingFreeCapacity");
            if (result != null) return result;
            return TypedResults.Ok();
        }

        /// <summary>
        /// Mirrors IncreaseParkingFreeCapacity, using the decreasing procedure.
        /// </summary>
        public IResult DecreaseParkingFreeCapacity(long parkingID)
        {
            var result = SqlWrapper.ExecuteNonQuery(parkingID, _logger, "DecreaseParkingFreeCapacity");
            if (result != null) return result;
            return TypedResults.Ok();
        }

        /// <summary>
        /// Requires a valid token with permission and at least one door; an empty door list yields
        /// a Problem with an empty detail, and parkingID stays 0.
        /// </summary>
        [HttpPost]
        public IResult AddParking(Parking parking, [Header("token")] string token, out long parkingID)
        {
            IResult? result;
            if ((result = Global.ValidateToken(token, _logger, out bool? hasPermission)) != null)
            {
                parkingID = 0;
                return result;
            }
            if (hasPermission != true)
            {
                parkingID = 0;
                return TypedResults.Unauthorized();
            }
            if (parking.Doors == null || parking.Doors.Count == 0)
            {
                parkingID = 0;
                return TypedResults.Problem("");
            }

            using (SqlHelper sqlHelper = new())
            {
                parkingID = 0;
                // Every insert below shares this transaction, so the parking and its doors, floors
                // and places are committed together at Commit.
                sqlHelper.BeginTransaction();
                try
                {
                    var result2 = sqlHelper.ExecuteScalar<long?, Parking>(parking, null, "AddParking");
                    // Turns the scalar into the new ID or into an error result, given the name
                    // field and its value; on an error the method returns before Commit.
                    result = Global.CheckSqlResult(result2, nameof(parking.Name), parking.Name, out parkingID);
                    if (result != null)
                    {
                        parkingID = 0;
                        return result;
                    }

                    foreach (var door in parking.Doors)
                    {
                        // Each door is copied with the new parking ID, because the incoming doors
                        // cannot carry it yet.
                        sqlHelper.ExecuteNonQuery(door with { ParkingID = parkingID }, "AddParkingDoor");
                    }
                    if (parking.Floors != null && parking.Floors.Count > 0)
                    {
                        foreach (var floor in parking.Floors)
                        {
                            // The floor insert returns the floor's generated ID, and each place of
                            // that floor is stamped with it.
                            var floorID = sqlHelper.ExecuteScalar<long, ParkingFloor>(floor with { ParkingID = parkingID }, null, "AddParkingFloor");
                            if (floor.Places != null && floor.Places.Count > 0)
                            {
                                foreach (var place in floor.Places)
                                {
                                    sqlHelper.ExecuteNonQuery(place with { FloorID = floorID }, "AddParkingPlace");
                                }
                            }
                        }
                    }

                    sqlHelper.Commit();
                }
                catch (InvalidOperationException ex)
                {
                    _logger.AddLog(ex.Message, ex);
                    result = TypedResults.Problem();
                }
                catch (SqlException ex)
                {
                    _logger.AddLog(ex.Message, ex);
                    result = TypedResults.Problem();
                }
                catch (Exception ex)
                {
                    _logger.AddLog(ex.Message, ex);
                    result = TypedResults.Problem();
                }
            }

            // result is null only when CheckSqlResult passed and nothing threw.
            if (result != null) return result;
            return TypedResults.Ok();
        }

        /// <summary>
        /// Replaces a parking's doors entirely and, only when the request has floors, its floors
        /// and places; with a null or empty floor list the stored floors are left unchanged. It
        /// applies the same token, permission and door checks as AddParking.
        /// </summary>
        [HttpPut]
        public IResult EditParking(Parking parking, [Header("token")] string token)
        {
            IResult? result;
            if ((result = Global.ValidateToken(token, _logger, out bool? hasPermission)) != null)
            {
                return result;
            }
            if (hasPermission != true)
            {
                return TypedResults.Unauthorized();
            }
            if (parking.Doors == null || parking.Doors.Count == 0)
            {
                return TypedResults.Problem("");
            }

            using (SqlHelper sqlHelper = new())
            {
                sqlHelper.BeginTransaction();
                try
                {
                    var result2 = sqlHelper.ExecuteScalar<object, Parking>(parking, null, "EditParking");
                    // result2 is reused as the out target because the edit needs no new ID; an
                    // error returns before any child rows change.
                    result = Global.CheckSqlResult(result2, nameof(parking.Name), parking.Name, out result2);
                    if (result != null) return result;

                    // Old doors are removed before the request's doors are inserted, so after the
                    // edit the stored door set matches the request.
                    sqlHelper.ExecuteNonQuery(new Dictionary<string, object>() { { "ParkingID", parking.ID } }, "RemoveParkingDoor");
                    foreach (var door in parking.Doors)
                    {
                        sqlHelper.ExecuteNonQuery(door with { ParkingID = parking.ID }, "AddParkingDoor");
                    }

                    if (parking.Floors != null && parking.Floors.Count > 0)
                    {
                        sqlHelper.ExecuteNonQuery(new Dictionary<string, object>() { { "ParkingID", parking.ID } }, "RemoveParkingFloor");
                        foreach (var floor in parking.Floors)
                        {
                            var floorID = sqlHelper.ExecuteScalar<long, ParkingFloor>(floor with { ParkingID = parking.ID }, null, "AddParkingFloor");
                            // Clears places under the just-inserted floor ID before adding the
                            // request's places for that floor.
                            sqlHelper.ExecuteNonQuery(new Dictionary<string, object>() { { "FloorID", floorID } }, "RemoveParkingPlace");
                            if (floor.Places != null && floor.Places.Count > 0)
                            {
                                foreach (var place in floor.Places)
                                {
                                    sqlHelper.ExecuteNonQuery(place with { FloorID = floorID }, "AddParkingPlace");
                                }
                            }
                        }
                    }

                    sqlHelper.Commit();
                }
                catch (InvalidOperationException ex)
                {
                    _logger.AddLog(ex.Message, ex);
                    result = TypedResults.Problem();
                }
                catch (SqlException ex)
                {
                    _logger.AddLog(ex.Message, ex);
                    result = TypedResults.Problem();
                }
                catch (Exception ex)
                {
                    _logger.AddLog(ex.Message, ex);
                    result = TypedResults.Problem();
                }
            }

            if (result != null) return result;
            return TypedResults.Ok();
        }

        /// <summary>
        /// Checks the token and permission, then makes a single RemoveParking call with the ID.
        /// </summary>
        [HttpDelete]
        public IResult RemoveParking(long parkingID, [Header("token")] string token)
        {
            IResult? result;
            if ((result = Global.ValidateToken(token, _logger, out bool? hasPermission)) != null)
            {
                return result;
            }
            if (hasPermission != true)
            {
                return TypedResults.Unauthorized();
            }

            result = SqlWrapper.ExecuteNonQuery(parkingID, _logger, "RemoveParking");
            if (result != null) return result;
            return TypedResults.Ok();
        }
    }
}
