/*
 * Stand-in for the Java side of the detector classes and for the camera that hands frames to it;
 * the served ZXing.Net package decodes the frame's grey pixels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZXing;

namespace StandIn
{
    /// <summary>Stands in for the camera: makes a Java frame from grey pixels, one byte each.</summary>
    public static class Camera
    {
        public static IntPtr CreateFrame(byte[] grey, int width, int height) =>
            JavaVM.NewRef(new JavaFrame { Grey = grey, Width = width, Height = height });
    }

    sealed class JavaFrame : JavaObject
    {
        internal byte[] Grey;
        internal int Width;
        internal int Height;
    }

    sealed class JavaBuilder : JavaObject
    {
        int formats;

        internal override object Call(string name, object[] args)
        {
            switch (name)
            {
                case "setBarcodeFormats":
                    formats = (int)args[0];
                    return this;
                case "build":
                    return new JavaDetector(formats);
                default:
                    return base.Call(name, args);
            }
        }
    }

    sealed class JavaDetector : JavaObject
    {
        /// <summary>ZXing's format for each BarcodeFormat bit, lowest bit first.</summary>
        static readonly BarcodeFormat[] Formats =
        {
            BarcodeFormat.CODE_128, BarcodeFormat.CODE_39, BarcodeFormat.CODE_93, BarcodeFormat.CODABAR,
            BarcodeFormat.DATA_MATRIX, BarcodeFormat.EAN_13, BarcodeFormat.EAN_8, BarcodeFormat.ITF,
            BarcodeFormat.QR_CODE, BarcodeFormat.UPC_A, BarcodeFormat.UPC_E, BarcodeFormat.PDF_417,
            BarcodeFormat.AZTEC,
        };

        readonly BarcodeReaderGeneric reader = new BarcodeReaderGeneric();
        /// <summary>
        /// Starts true and only release clears it; Google's detector reports false while its native
        /// parts are not yet downloaded, which never happens here.
        /// </summary>
        bool operational = true;

        internal JavaDetector(int formats)
        {
            reader.Options.TryHarder = true;
            reader.Options.PossibleFormats = Enumerable.Range(0, Formats.Length)
                .Where(i => formats == 0 || (formats & (1 << i)) != 0).Select(i => Formats[i]).ToList();
        }

        internal override object Call(string name, object[] args)
        {
            switch (name)
            {
                case "isOperational":
                    return operational;
                case "release":
                    operational = false;
                    return null;
                case "detect":
                    var frame = (JavaFrame)args[0] ?? throw new ArgumentNullException("frame");
                    var source = new RGBLuminanceSource(frame.Grey, frame.Width, frame.Height, RGBLuminanceSource.BitmapFormat.Gray8);
                    var found = reader.DecodeMultiple(source) ?? new Result[0];
                    return new JavaSparseArray(found.Select(result => (JavaObject)new JavaBarcode(result.Text)).ToList());
                default:
                    return base.Call(name, args);
            }
        }
    }

    sealed class JavaSparseArray(List<JavaObject> values) : JavaObject
    {
        internal override object Call(string name, object[] args)
        {
            switch (name)
            {
                case "size":
                    return values.Count;
                case "valueAt":
                    return values[(int)args[0]];
                default:
                    return base.Call(name, args);
            }
        }
    }

    sealed class JavaBarcode(string rawValue) : JavaObject
    {
        public override string ToString() => rawValue;
    }
}
