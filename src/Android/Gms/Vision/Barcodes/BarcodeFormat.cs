/*
 * Lists the barcode kinds that SetBarcodeFormats sends as ints; after AllFormats, each is a
 * distinct power of two, so QrCode | Ean13 is 288. Also lists the kinds of data a barcode value
 * can carry.
 */
using Android.Runtime;

namespace Android.Gms.Vision.Barcodes {
	public enum BarcodeFormat {
		AllFormats = 0, Code128 = 1, Code39 = 2, Code93 = 4,
		Codabar = 8, DataMatrix = 16, Ean13 = 32, Ean8 = 64,
		Itf = 128, QrCode = 256, UpcA = 512, UpcE = 1024,
		Pdf417 = 2048, Aztec = 4096
	}

	public enum BarcodeValueFormat {
		CalendarEvent = 11, ContactInfo = 1, DriverLicense = 12,
		Email = 2, Geo = 10, Isbn = 3, Phone = 4, Product = 5, Sms = 6,
		Text = 7, Url = 8, Wifi = 9
	}
}
