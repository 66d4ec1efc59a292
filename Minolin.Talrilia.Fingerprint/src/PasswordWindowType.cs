/*
 * Lists three password-window modes: Authenticate, ChangePassword and FirstTime.
 */
using System.Windows.Controls;

namespace Minolin.Talrilia.Fingerprint
{
    public enum PasswordWindowType
    {
        Authenticate,
        ChangePassword,
        FirstTime
    }
}
