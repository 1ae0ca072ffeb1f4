/*
 * Declare the native callback signatures; n_Build and n_SetBarcodeFormats_I are wrapped in two of
 * them.
 */
using System;

internal delegate IntPtr _JniMarshal_PPI_L(IntPtr jnienv, IntPtr klass, int p0);
internal delegate void _JniMarshal_PPLI_V(IntPtr jnienv, IntPtr klass, IntPtr p0, int p1);
internal delegate IntPtr _JniMarshal_PP_L(IntPtr jnienv, IntPtr klass);
