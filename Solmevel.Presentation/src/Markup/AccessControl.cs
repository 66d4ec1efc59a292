using System.Collections.Generic;

namespace Solmevel.Presentation.Markup
{
    /// <summary>
    /// The access IDs the signed-in user holds, set at sign-in.
    /// </summary>
    public static class AccessControl
    {
        public static List<int> Accesses { get; set; }
    }
}
