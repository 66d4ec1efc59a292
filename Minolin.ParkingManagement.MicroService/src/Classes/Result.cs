/*
 * Outcome objects with a success flag and message, where the generic subclass adds a returned
 * value, as Global.GetAsync fills them.
 */
namespace Minolin.ParkingManagement.MicroService.Classes
{
    public class Result
    {
        public bool IsSuccess { get; set; }
        public string? Message { get; set; }
    }
    public class Result<T> : Result
    {
        public T? Value { get; set; }

    }
}
