using System.Collections.Generic;
using System.Windows;
using Solmevel.Silverlight.Markup;

namespace Minolin.Time.Silverlight
{
    /// <summary>
    /// Reads the user lists (statuses, roles, connection states) at sign-in. ResourceUtility keeps
    /// each list by name, so the later lookups by name alone (092 UserInfo, 101 ExtendedUser) find it.
    /// </summary>
    public static class UserResourceUtility
    {
        public static List<NameIDPair> CreateNameIDPair(DependencyObject root, string resourceName)
        {
            return ResourceUtility.CreateNameIDPair(root, resourceName);
        }
    }
}
