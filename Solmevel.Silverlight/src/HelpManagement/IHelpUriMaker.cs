/*
 * Contract for building a Uri from a base address and destination string.
 */
using System;
using System.Windows;
using Solmevel.Silverlight.HelpManagement;

namespace Solmevel.Silverlight.HelpManagement
{
    public interface IHelpUriMaker
    {
        Uri Make(Uri baseAddress, string destination);
    }
}
