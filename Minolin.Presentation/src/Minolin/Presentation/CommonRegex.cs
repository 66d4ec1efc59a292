/*
 * Supplies regular expressions for validating email addresses, person names and XML names. The
 * pattern strings are composed from shared character-class fragments, and each Regex property
 * builds a new Regex on every access.
 */
using System.Text.RegularExpressions;

namespace Minolin.Presentation
{
    public static class CommonRegex
    {
        public static readonly string EmailRegex = @"^[a-zA-Z0-9_]+[a-zA-Z0-9_\.]*\@[0-9A-Za-z_]+[0-9A-Za-z_\-]*(\.[0-9A-Za-z_]+[0-9A-Za-z_\-]*)*$";
        /// <summary>
        /// The name is one character from XmlFirstChar followed by any number from XmlMiddleChar;
        /// XmlFullName adds an optional second name after a colon, so "a:b" matches and "a:" does
        /// not.
        /// </summary>
        public static Regex XmlName { get { return new Regex($"^{XmlNameString}$"); } }
        public static Regex XmlFullName { get { return new Regex($"^{XmlNameString}([\\:]{XmlNameString})?$"); } }
        public static Regex Email { get { return new Regex(EmailRegex); } }
        public static Regex HumanName { get { return new Regex(HumanNameRegex); } }

        private static readonly string Letter = @"A-Za-z\u00C0-\u00D6\u00D8-\u00F6\u00F8-\u02FF\u0370-\u037D\u037F-\u1FFF\u200C-\u200D\u2070-\u218F\u2C00-\u2FEF\u3001-\uD7FF\uF900-\uFDCF\uFDF0-\uFFFD";
        /// <summary>
        /// Matches one or more words of at least two Letter characters, separated by single spaces:
        /// "Ab Cd" matches, "A Bc" and "Ab  Cd" do not.
        /// </summary>
        public static readonly string HumanNameRegex = $@"^[{Letter}]{{2,}}(\x20[{Letter}]{{2,}})*$";

        private static readonly string XmlFirstChar = $"{Letter}_";
        private static readonly string XmlMiddleChar = $@"{XmlFirstChar}0-9\u00B7\u0300-\u036F\u203F-\u2040\.\-";
        private static readonly string XmlNameString = $@"[{XmlFirstChar}][{XmlMiddleChar}]*";
    }
}
