/*
 * Declares a delegate for an attendance transaction event from the zkemkeeper COM library.
 * TypeIdentifier matches it to the library's type by GUID and name. EnrollNumber is marshaled as a
 * BSTR, and the other arguments carry validity, state, verify method, date and time parts, and
 * work code as ints.
 */
using System.Runtime.InteropServices;

namespace zkemkeeper
{
    [TypeIdentifier("fe9ded34-e159-408e-8490-b720a5e632c7", "zkemkeeper._IZKEMEvents_OnAttTransactionExEventHandler")]
    public delegate void _IZKEMEvents_OnAttTransactionExEventHandler([In, MarshalAs(UnmanagedType.BStr)] string EnrollNumber, [In] int IsInValid, [In] int AttState, [In] int VerifyMethod, [In] int Year, [In] int Month, [In] int Day, [In] int Hour, [In] int Minute, [In] int Second, [In] int WorkCode);
}
