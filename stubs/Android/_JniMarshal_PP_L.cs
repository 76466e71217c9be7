// Stands in for the _JniMarshal_PP_L delegate that Xamarin.Android generates for binding callbacks:
// a Java call into managed code; P is a pointer, L a reference, J a long, Z a boolean, V no result.
using System;

public delegate IntPtr _JniMarshal_PP_L(IntPtr a0, IntPtr a1);
