namespace Zaldazo.Utilities
{
	#region Using Directives

	using System;
	using System.Drawing;
	using System.Drawing.Imaging;

	#endregion //Using Directives

	/// <summary>
	/// Contains helper methods for capturing an image of the screen or a specificed window.
	/// </summary>
	public static class CaptureUtilities
	{
		#region Methods

		public static Image CaptureScreen()
		{
			return CaptureWindow(User32.GetDesktopWindow());
		}

		public static Image CaptureWindow(System.IntPtr handle)
		{
			// get te hDC of the target window
			System.IntPtr hdcSrc = User32.GetWindowDC(handle);

			// get the size
			RECT windowRect = new RECT();
			User32.GetWindowRect(handle, ref windowRect);

			int width = windowRect.right - windowRect.left;
			int height = windowRect.bottom - windowRect.top;

			// create a device context we can copy to
			System.IntPtr hdcDest = Gdi32.CreateCompatibleDC(hdcSrc);

			// create a bitmap we can copy it to
			System.IntPtr hBitmap = Gdi32.CreateCompatibleBitmap(hdcSrc, width, height);

			// select the bitmap object
			System.IntPtr hOld = Gdi32.SelectObject(hdcDest, hBitmap);

			// bitblt over
			Gdi32.BitBlt(hdcDest, 0, 0, width, height, hdcSrc, 0, 0, SRCCOPY);

			// restore selection
			Gdi32.SelectObject(hdcDest, hOld);

			// clean up 
			Gdi32.DeleteDC(hdcDest);
			User32.ReleaseDC(handle, hdcSrc);

			// get a .NET image object for it
			Image img = Image.FromHbitmap(hBitmap);
			// free up the Bitmap object
			Gdi32.DeleteObject(hBitmap);

			return img;
		}

		#endregion //Methods

		#region Constants

		public const int SRCCOPY = 13369376;

		#endregion //Constants
	}
}
