/*
 * Holds one region of query text fenced by the ignore marker, with its start and length; setting
 * Value strips every marker and ignores null.
 */
namespace Minolin.Core.SqlHelper.Entity
{
    public class Ignore
    {
        public const string IgnoreValue = "--IGNORE--";

        private string prvValue;

        public int Start { get; set; }
        public int Length { get; set; }
        public string Value
        {
            get
            {
                return prvValue;
            }
            set
            {
                if (value != null)
                    prvValue = value.Replace(IgnoreValue, "");
            }
        }
    }
}
