using System;
using System.Text;
using System.Text.RegularExpressions;


namespace Solmevel.Silverlight
{
    public static class CommonRegex
    {
        /// <summary>
        /// Requires a local part starting with a letter, digit or underscore, and a domain whose
        /// labels may contain hyphens but not start with one.
        /// </summary>
        public static readonly String EmailRegex = @"^[a-zA-Z0-9_]+[a-zA-Z0-9_\.]*\@[0-9A-Za-z_]+[0-9A-Za-z_\-]*(\.[0-9A-Za-z_]+[0-9A-Za-z_\-]*)*$";

        private static readonly String Letter = "A-Za-z" // Ascii Letter
                        + @"\u00C0-\u00D6\u00D8-\u00F6\u00F8-\u02FF" // European (Excluding (U+00D7 and U+00F7)
                        + @"\u0370-\u037D\u037F-\u1FFF" // Continued European + Greek and Coptic + Cyrillic + Armenian + Hebrew + Arabic
                        + @"\u200C-\u200D" // Zero-width non-joiner U+200C + Zero-width joiner U+200D
                        + @"\u2070-\u218F" // Subscripts and Superscripts + Etc
                        + @"\u2C00-\u2FEF" // Glagolitic + Coptic + Georgian + Tifinagh + Etc
                        + @"\u3001-\uD7FF" // CJK Symbols and Punctuation + Chinese + Korean + Japanese + Etc
                        + @"\uF900-\uFDCF\uFDF0-\uFFFD"; // CJK Compatibility Ideographs + Arabic + etc
        /// <summary>
        /// Each word needs at least two letters, and words are separated by exactly one space; e.g.
        /// "Jo Ann" matches, "J Ann" and "Jo  Ann" do not.
        /// </summary>
        public static readonly String HumanNameRegex = @"^[" + Letter + @"]{2,}(\x20[" + Letter + "]{2,})*$";
        private static readonly String XmlFirstChar = Letter + @"_";
        private static readonly String XmlMiddleChar = XmlFirstChar + @"0-9\u00B7\u0300-\u036F\u203F-\u2040\.\-";
        /// <summary>
        /// An XML name: a letter or underscore first, then letters, digits, combining marks, '.',
        /// '-' and similar characters.
        /// </summary>
        private static readonly String XmlNameString = "[" + XmlFirstChar + "][" + XmlMiddleChar + "]*";

        public static Regex XmlName
        {
            // A new Regex is built on every access, so callers that match often should keep the
            // instance.
            get { return new Regex("^" + XmlNameString + "$"); }
        }
        public static Regex XmlFullName
        {
            // Allows at most one colon, as a prefix:local name pair.
            get { return new Regex("^" + XmlNameString + @"([\:]" + XmlNameString + ")?$"); }
        }
        public static Regex Email
        {
            get { return new Regex(EmailRegex); }
        }
        public static Regex HumanName
        {
            get { return new Regex(HumanNameRegex); }
        }
    }
}
