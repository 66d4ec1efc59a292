/*
 * COM event handler type for enroll-finger events: it receives the enroll number as a BSTR plus
 * three integers, and TypeIdentifier matches it by GUID and name.
 */
namespace zkemkeeper
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("fe9ded34-e159-408e-8490-b720a5e632c7", "zkemkeeper._IZKEMEvents_OnEnrollFingerExEventHandler")]
    public delegate void _IZKEMEvents_OnEnrollFingerExEventHandler([In, MarshalAs(UnmanagedType.BStr)] string EnrollNumber, [In] int FingerIndex, [In] int ActionResult, [In] int TemplateLength);
}
