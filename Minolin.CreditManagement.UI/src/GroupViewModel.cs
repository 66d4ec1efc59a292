/*
 * One group row. Grouping turns Target into the heading label that the list's
 * PropertyGroupDescription uses to separate item groups from card groups.
 */
namespace Minolin.CreditManagement.UI
{
    using Solmevel;
    using Minolin.CreditManagement.ClientSocket;

    public class GroupViewModel:DataEntity
    {
        public Group GroupObject { get; set; }
        public int ID { get; set; }

        public string Grouping => Target ? "گروه های آیتم  " : "گروه های کارت";

        public string Group
        {
            get { return this.GetValue<string>("Group"); }
            set { this.SetValue<string>("Group", value); }
        }

        public bool Target { get; set; }
    }
}
