/*
 * Holds a start and end time together with a FilterTurnWork turn.
 */
namespace Minolin.Time.Process
{
    class FillterWork
    {
        public System.DateTime Start { get; set; }
        public System.DateTime End { get; set; }
        public FilterTurnWork Turn { get; set; }
    }
}
