// Scans a binary grey PGM (P5) image for barcodes: example image.pgm [BarcodeFormat names...]
using System;
using System.IO;
using Android.Content;
using Android.Gms.Vision;
using Android.Gms.Vision.Barcodes;
using Android.Runtime;
using StandIn;

var data = File.ReadAllBytes(args[0]);
int position = 0;
// Reads the next ASCII header token as an int: skips whitespace and # comments up to their
// newline, then takes letters and digits, leaving position just past the token.
int Number()
{
    while (char.IsWhiteSpace((char)data[position]) || data[position] == '#')
        position = data[position] == '#' ? Array.IndexOf(data, (byte)'\n', position) : position + 1;
    int start = position;
    while (char.IsAsciiLetterOrDigit((char)data[position]))
        position++;
    return int.Parse(System.Text.Encoding.ASCII.GetString(data, start, position - start));
}
if (data[0] != 'P' || data[1] != '5')
    throw new InvalidDataException("not a binary grey PGM (P5)");
position = 2;
int width = Number(), height = Number();
Number();
// The maximum value is read and ignored; +1 steps over the single whitespace byte ending the
// header, then one byte per pixel is taken, e.g. 640 by 480 gives 307200 bytes.
var grey = data.AsSpan(position + 1, width * height).ToArray();
var frame = Java.Lang.Object.GetObject<Frame>(Camera.CreateFrame(grey, width, height), JniHandleOwnership.TransferLocalRef);

var formats = BarcodeFormat.AllFormats;
foreach (var name in args[1..])
    formats |= Enum.Parse<BarcodeFormat>(name);
var detector = new BarcodeDetector.Builder(new Context()).SetBarcodeFormats(formats).Build();
Console.WriteLine("operational: " + detector.IsOperational);
var found = detector.Detect(frame);
for (int i = 0; i < found.Size(); i++)
    Console.WriteLine(found.ValueAt(i));
if (found.Size() == 0)
    Console.WriteLine("no barcode found");
detector.Release();
