/*
 * One member row, with a plain ID and a Name stored through DataEntity.
 */
namespace Minolin.CreditManagement.UI
{
    using Solmevel;

    public class GroupMemberViewModel : DataEntity
    {
        public int ID { get; set; }
        public string Name
        {
            get { return this.GetValue<string>("Name"); }
            set { this.SetValue<string>("Name", value); }
        }
    }
}
