namespace Zaldazo.Utilities
{
	#region Using Directives

	using System;
	using System.Runtime.InteropServices;
	using System.Drawing.Imaging;

	#endregion //Using Directives

	/// <summary>
	/// Provides GDI32 interop methods.
	/// </summary>
	public class Gdi32
	{
		/// <summary>
		/// Bitblts the specified h dest.
		/// </summary>
		/// <param name="hObject">The destination device context.</param>
		/// <param name="nXDest">The n X dest.</param>
		/// <param name="nYDest">The n Y dest.</param>
		/// <param name="nWidth">Width of the n.</param>
		/// <param name="nHeight">Height of the n.</param>
		/// <param name="hObjectSource">The source device context.</param>
		/// <param name="nXSrc">The n X SRC.</param>
		/// <param name="nYSrc">The n Y SRC.</param>
		/// <param name="dwRop">The dw rop.</param>
		/// <returns></returns>
		[DllImport("gdi32.dll")]
		public static extern bool BitBlt(IntPtr hObject, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hObjectSource, int nXSrc, int nYSrc, int dwRop);

		/// <summary>
		/// Creates the compatible bitmap.
		/// </summary>
		/// <param name="hDC">The HDC.</param>
		/// <param name="nWidth">Width of the n.</param>
		/// <param name="nHeight">Height of the n.</param>
		/// <returns></returns>
		[DllImport("gdi32.dll")]
		public static extern IntPtr CreateCompatibleBitmap(IntPtr hDC, int nWidth, int nHeight);

		/// <summary>
		/// Creates the compatible DC.
		/// </summary>
		/// <param name="hDC">The HDC.</param>
		/// <returns></returns>
		[DllImport("gdi32.dll")]
		public static extern IntPtr CreateCompatibleDC(IntPtr hDC);

		/// <summary>
		/// Deletes the DC.
		/// </summary>
		/// <param name="hDC">The HDC.</param>
		/// <returns></returns>
		[DllImport("gdi32.dll")]
		public static extern bool DeleteDC(IntPtr hDC);

		/// <summary>
		/// Deletes the object.
		/// </summary>
		/// <param name="hObject">The object identifier.</param>
		/// <returns></returns>
		[DllImport("gdi32.dll")]
		public static extern bool DeleteObject(IntPtr hObject);

		/// <summary>
		/// Selects the object.
		/// </summary>
		/// <param name="hDC">The HDC.</param>
		/// <param name="hObject">The object identifier.</param>
		/// <returns></returns>
		[DllImport("gdi32.dll")]
		public static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);
	}
}
