namespace Minolin.Time.Silverlight.Controls
{
    /// <summary>
    /// One row of a shift day's tooltip grid (IShiftDay.SetToolTip): request type, sub type,
    /// start and end.
    /// </summary>
    public class ToolTip
    {
        public string FieldOne { get; set; }
        public string FieldTwo { get; set; }
        public string FieldThree { get; set; }
        public string FieldFour { get; set; }
    }
}
