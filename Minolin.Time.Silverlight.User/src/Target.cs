namespace Minolin.Time.Silverlight.User
{
    /// <summary>
    /// A work group, office or organization an operator may be given (ExtendedUser.Targets), with
    /// the tick the user window shows for it.
    /// </summary>
    public class Target : Solmevel.Silverlight.CommonBase
    {
        public int TargetID { get; set; }
        public string TargetName { get; set; }

        private bool prvIsSelected;
        public bool IsSelected
        {
            get { return prvIsSelected; }
            set { if (prvIsSelected != value) { prvIsSelected = value; RaisePropertyChanged("IsSelected"); } }
        }
    }
}
