/*
 * Captures window images through Win32 GDI calls, compares screenshots with ImageComparer and
 * encodes images into in-memory JPEG streams wrapped in ApplicationView objects. GetImage raises
 * the window, moves it to the screen origin and copies its device context into a memory bitmap,
 * which becomes a managed Image. CreateApplicationView encodes such a capture at quality 50.
 * CompareImage returns a marked copy of the reference image, or null when the two match within
 * tolerance.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace DevExpress.EasyTest.Framework {
	public class ImageHelper {
		private class GDI32 {
			public const int SRCCOPY = 0x00CC0020;
			[DllImport("gdi32.dll")]
			public static extern bool BitBlt(IntPtr hObject, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hObjectSource, int nXSrc, int nYSrc, int dwRop);
			[DllImport("gdi32.dll")]
			public static extern IntPtr CreateCompatibleBitmap(IntPtr hDC, int nWidth, int nHeight);
			[DllImport("gdi32.dll")]
			public static extern IntPtr CreateCompatibleDC(IntPtr hDC);
			[DllImport("gdi32.dll")]
			public static extern bool DeleteDC(IntPtr hDC);
			[DllImport("gdi32.dll")]
			public static extern bool DeleteObject(IntPtr hObject);
			[DllImport("gdi32.dll")]
			public static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);
		}

		private class User32 {
			public struct RECT {
				public int left;
				public int top;
				public int right;
				public int bottom;
			}

			[DllImport("user32.dll")]
			public static extern IntPtr GetDesktopWindow();
			[DllImport("user32.dll")]
			public static extern IntPtr GetWindowDC(IntPtr hWnd);
			[DllImport("user32.dll")]
			public static extern IntPtr ReleaseDC(IntPtr hWnd, IntPtr hDC);
			[DllImport("user32.dll")]
			public static extern IntPtr GetWindowRect(IntPtr hWnd, ref RECT rect);
			[DllImport("user32.dll")]
			public static extern bool SetForegroundWindow(IntPtr hWnd);
			[DllImport("user32.dll")]
			public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint uFlags);
		}

		public static Image GetImage(IntPtr handle) {
			if(handle == IntPtr.Zero) {
				// A zero handle means the whole desktop window is captured.
				return GetImage(User32.GetDesktopWindow());
			}
			User32.SetForegroundWindow(handle);
			// The pauses give the raised and then moved window time to repaint before it is
			// copied.
			Thread.Sleep(200);
			IntPtr hWindowDC = User32.GetWindowDC(handle);
			User32.RECT windowRect = new User32.RECT();
			User32.GetWindowRect(handle, ref windowRect);
			int width = windowRect.right - windowRect.left;
			int height = windowRect.bottom - windowRect.top;
			if(handle != IntPtr.Zero) {
				// Moves the window to the screen origin while keeping the size read from
				// GetWindowRect.
				User32.SetWindowPos(handle, IntPtr.Zero, 0, 0, width, height, 0);
				System.Threading.Thread.Sleep(500);
			}
			IntPtr hMemoryDC = GDI32.CreateCompatibleDC(hWindowDC);
			IntPtr hBitmap = GDI32.CreateCompatibleBitmap(hWindowDC, width, height);
			IntPtr hOldBitmap = GDI32.SelectObject(hMemoryDC, hBitmap);
			GDI32.BitBlt(hMemoryDC, 0, 0, width, height, hWindowDC, 0, 0, GDI32.SRCCOPY);
			// The old bitmap is selected back before the memory DC is deleted, leaving hBitmap
			// free to be converted and deleted.
			GDI32.SelectObject(hMemoryDC, hOldBitmap);
			GDI32.DeleteDC(hMemoryDC);
			User32.ReleaseDC(handle, hWindowDC);
			// FromHbitmap makes a GDI+ copy, so the GDI bitmap handle can be deleted right after.
			Image result = Image.FromHbitmap(hBitmap);
			GDI32.DeleteObject(hBitmap);
			return result;
		}
		public static void SetWindowSize(IntPtr hWnd, int width, int height) {
			User32.SetWindowPos(hWnd, IntPtr.Zero, 0, 0, width, height, 0);
		}
		public static Image CompareImage(Image etalonImage, Image image) {
			bool areEqual;
			// Tolerance 20 on ImageComparer's 0 to 172 distance scale.
			ImageComparer imageComparer = new ImageComparer(20, "FF0000");
			// The mask is disposed once used; the returned marked image is a new bitmap that the
			// caller must dispose.
			using(Bitmap bitmapDiffs = imageComparer.GetImagesDiffs(etalonImage, image, out areEqual)) {
				if(!areEqual)
					return imageComparer.AddDiffsToImage(etalonImage, bitmapDiffs);
				else
					return null;
			}
		}

		public const string ApplicationViewExtension = "jpeg";
		public static ApplicationView CreateApplicationView(IntPtr handle) {
			using(Image image = GetImage(handle)) {
				// The capture is disposed after encoding. The MemoryStream is left positioned at
				// its end, which is why FileLogger rewinds it before copying.
				Stream stream = GetStreamForImage(image);
				return new ApplicationView() { applicationViewStream = stream, fileExtension = ApplicationViewExtension };
			}
		}

		public static Stream GetStreamForImage(Image img, string mimeImageType, long imageQuality) {
			Encoder encoderQuality = Encoder.Quality;
			EncoderParameters encodingParameters = new EncoderParameters(1);
			EncoderParameter encodingParameter = new EncoderParameter(encoderQuality, imageQuality);
			encodingParameters.Param[0] = encodingParameter;
			MemoryStream imageStream = new MemoryStream();
			img.Save(imageStream, GetEncoderInfo(mimeImageType), encodingParameters);
			return imageStream;
		}
		public static Stream GetStreamForImage(Image img) {
			return GetStreamForImage(img, "image/jpeg", 50);
		}

		/// <summary>
		/// Returns the first installed encoder whose MIME type matches exactly, or null when none
		/// does.
		/// </summary>
		private static ImageCodecInfo GetEncoderInfo(String mimeType) {
			int j;
			ImageCodecInfo[] encoders;
			encoders = ImageCodecInfo.GetImageEncoders();
			for(j = 0; j < encoders.Length; ++j) {
				if(encoders[j].MimeType == mimeType)
					return encoders[j];
			}
			return null;
		}
	}
}
