using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Gms.Vision;
using Android.Gms.Vision.Barcodes;
using Android.Runtime;
using StandIn;
using Xunit;
using Code = ZXing.BarcodeFormat;

public class BarcodeDetectorTests
{
    /// <summary>
    /// Counts Build calls and keeps the last format, so a test can see whether a call made from the
    /// Java side ran these overrides rather than the Java methods directly.
    /// </summary>
    class MyBuilder : BarcodeDetector.Builder
    {
        public BarcodeFormat Format;
        public int Builds;

        public MyBuilder(Context context) : base(context) { }

        public override BarcodeDetector.Builder SetBarcodeFormats(BarcodeFormat format)
        {
            Format = format;
            return base.SetBarcodeFormats(format);
        }

        public override BarcodeDetector Build()
        {
            Builds++;
            return base.Build();
        }
    }

    /// <summary>A white frame with each code drawn by ZXing's writer, side by side.</summary>
    static Frame Draw(params (Code format, string text)[] codes)
    {
        var matrices = codes.Select(c => new ZXing.MultiFormatWriter().encode(c.text, c.format, 200, 200)).ToList();
        // With no codes the sum is 0 and DefaultIfEmpty gives height 1, so Draw() is a 1 by 1
        // white frame; with codes the extra column is white padding on the right.
        int width = matrices.Sum(m => m.Width) + 1, height = matrices.Select(m => m.Height).DefaultIfEmpty(1).Max();
        var grey = Enumerable.Repeat((byte)255, width * height).ToArray();
        int left = 0;
        foreach (var matrix in matrices)
        {
            for (int y = 0; y < matrix.Height; y++)
                for (int x = 0; x < matrix.Width; x++)
                    if (matrix[x, y])
                        grey[y * width + left + x] = 0;
            left += matrix.Width;
        }
        return Java.Lang.Object.GetObject<Frame>(Camera.CreateFrame(grey, width, height), JniHandleOwnership.TransferLocalRef);
    }

    static List<string> Values(BarcodeDetector detector, Frame frame)
    {
        var found = detector.Detect(frame);
        // Sorting makes the comparison independent of the order in which the detector reports
        // codes.
        return Enumerable.Range(0, found.Size()).Select(i => found.ValueAt(i).ToString()).Order().ToList();
    }

    [Fact]
    public void BuilderIsCreatedFromAContext()
    {
        Assert.NotEqual(IntPtr.Zero, new BarcodeDetector.Builder(new Context()).Handle);
    }

    [Fact]
    public void SetBarcodeFormatsChains()
    {
        var builder = new BarcodeDetector.Builder(new Context());
        Assert.Same(builder, builder.SetBarcodeFormats(BarcodeFormat.QrCode));
    }

    [Fact]
    public void BuiltDetectorIsOperationalUntilReleased()
    {
        var detector = new BarcodeDetector.Builder(new Context()).Build();
        Assert.True(detector.IsOperational);
        detector.Release();
        Assert.False(detector.IsOperational);
    }

    [Fact]
    public void DetectFindsEveryCodeInTheFrameAndRefusesNull()
    {
        var detector = new BarcodeDetector.Builder(new Context()).Build();
        Assert.Equal(new[] { "4006381333931", "hello" },
            Values(detector, Draw((Code.QR_CODE, "hello"), (Code.EAN_13, "4006381333931"))));
        // A blank 1 by 1 frame must give an empty result rather than fail.
        Assert.Empty(Values(detector, Draw()));
        Assert.Throws<ArgumentNullException>(() => detector.Detect(null));
    }

    [Fact]
    public void FormatsLimitWhatIsFound()
    {
        var qrOnly = new BarcodeDetector.Builder(new Context()).SetBarcodeFormats(BarcodeFormat.QrCode).Build();
        Assert.Empty(Values(qrOnly, Draw((Code.EAN_13, "4006381333931"))));
        var all = new BarcodeDetector.Builder(new Context()).SetBarcodeFormats(BarcodeFormat.AllFormats).Build();
        var codes = new (Code, string)[]
        {
            (Code.CODE_128, "code128"), (Code.CODE_39, "CODE39"), (Code.CODE_93, "CODE93"), (Code.CODABAR, "123456"),
            (Code.DATA_MATRIX, "matrix"), (Code.EAN_13, "4006381333931"), (Code.EAN_8, "96385074"), (Code.ITF, "12345678"),
            (Code.QR_CODE, "qr"), (Code.UPC_A, "036000291452"), (Code.UPC_E, "01234565"), (Code.PDF_417, "pdf417"),
            (Code.AZTEC, "aztec"),
        };
        foreach (var (format, text) in codes)
            Assert.Equal(new[] { text }, Values(all, Draw((format, text))));
    }

    [Fact]
    public void JavaCallsReachTheSubclassOverrides()
    {
        var builder = new MyBuilder(new Context());
        var chained = JavaVM.Call(builder.Handle, "setBarcodeFormats", "(I)Lcom/google/android/gms/vision/barcode/BarcodeDetector$Builder;", 288);
        Assert.Equal(BarcodeFormat.QrCode | BarcodeFormat.Ean13, builder.Format);
        Assert.Same(builder, Java.Lang.Object.GetObject<BarcodeDetector.Builder>(chained, JniHandleOwnership.TransferLocalRef));
        var built = JavaVM.Call(builder.Handle, "build", "()Lcom/google/android/gms/vision/barcode/BarcodeDetector;");
        // build must pass through the override exactly once and still return a working detector.
        Assert.Equal(1, builder.Builds);
        Assert.True(Java.Lang.Object.GetObject<BarcodeDetector>(built, JniHandleOwnership.TransferLocalRef).IsOperational);
    }
}
