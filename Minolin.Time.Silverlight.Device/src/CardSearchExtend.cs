/*
 * A search-criteria model whose target and keyword properties read and write through the base
 * class's GetValue and SetValue, while card type and status are plain fields.
 */
using Solmevel.Silverlight;
using Minolin.Time.Silverlight.General.GeneralServiceReference;

namespace Minolin.Time.Silverlight.Device
{
    public class CardSearchExtend :NotifyPropertyChangedBase
    {
        public byte? SearchTargetID
        {
            get { return GetValue<byte?>("SearchTargetID"); }
            set { SetValue("SearchTargetID", value); }
        }

        public string KeyWord
        {
            get { return GetValue<string>("KeyWord"); }
            set { SetValue("KeyWord", value); }
        }

	    /// <summary>
	    /// Unlike the two properties above, these auto-properties bypass the base class's SetValue
	    /// store.
	    /// </summary>
	    public byte? CardTypeID { get; set; }

	    public byte? CardStatusID { get; set; }
    }
}
