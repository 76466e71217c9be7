// Stands in for the _JniMarshal_PPLLL_V delegate that Xamarin.Android generates for binding callbacks:
// a Java call into managed code; P is a pointer, L a reference, J a long, Z a boolean, V no result.
using System;

public delegate void _JniMarshal_PPLLL_V(IntPtr a0, IntPtr a1, IntPtr a2, IntPtr a3, IntPtr a4);
