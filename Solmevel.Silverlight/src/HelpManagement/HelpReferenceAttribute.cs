/*
 * Holds, once per assembly, the base address of the help pages and the key combination that opens
 * them, plus an optional IHelpUriMaker that builds help URIs. The three-argument constructor
 * chains to the two-argument one, which chains to the parameterless one, so HelpKey is set to F1
 * before BaseAddress is parsed and before the maker is created.
 */
using System;
using System.Windows.Input;
namespace Solmevel.Silverlight.HelpManagement
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false, Inherited = false)]
    public sealed class HelpReferenceAttribute : Attribute
    {
        public HelpReferenceAttribute(string baseAddress, UriKind uriKind, Type helpUriMaker)
            : this(baseAddress, uriKind)
        {
            if (helpUriMaker == null)
            {
                throw new ArgumentNullException("helpUriMaker");
            }

            // The type is checked before Activator.CreateInstance so a wrong type fails with a
            // message naming both types; CreateInstance also needs a public parameterless
            // constructor on that type.
            if (!typeof(IHelpUriMaker).IsAssignableFrom(helpUriMaker))
            {
                throw new InvalidOperationException("The type '" + helpUriMaker.AssemblyQualifiedName + "' must implement interface '" + typeof(IHelpUriMaker).AssemblyQualifiedName + "'.");
            }

            UriHelpMaker = Activator.CreateInstance(helpUriMaker) as IHelpUriMaker;


        }

        public HelpReferenceAttribute(string baseAddress, UriKind uriKind)
            : this()
        {
            if (baseAddress == null)
            {
                throw new ArgumentNullException("baseAddress");
            }

            // Absolute strings are parsed directly; any other UriKind, including
            // RelativeOrAbsolute, goes through UriUtil.ConvertToAbsolute.
            if (uriKind == UriKind.Absolute)
                BaseAddress = new Uri(baseAddress);
            else
                BaseAddress = UriUtil.ConvertToAbsolute(baseAddress);
        }

        public HelpReferenceAttribute()
        {
            HelpKey = Key.F1;
        }

        public IHelpUriMaker UriHelpMaker { get; private set; }

        public Uri BaseAddress { get; private set; }


        public Key HelpKey { get; set; }


        /// <summary>
        /// No constructor sets this, so it stays ModifierKeys.None unless the attribute usage names
        /// it.
        /// </summary>
        public ModifierKeys Modifier { get; set; }
    }
}
