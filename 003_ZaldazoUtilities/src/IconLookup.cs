namespace Zaldazo.Utilities
{
	#region Using Directives

	using System;
	using System.Drawing;
	using System.Runtime.InteropServices;

	#endregion //Using Directives

	/// <summary>
	/// Provides extended file icon lookup functionality.
	/// </summary>
	public static class IconLookup
	{
		#region Enums

		/// <summary>
		/// The file explorer icon size to retrieve.
		/// </summary>
		public enum IconSize : int
		{
			/// <summary>
			/// Large size.
			/// </summary>
			Large,

			/// <summary>
			/// Small size.
			/// </summary>
			Small,

			/// <summary>
			/// Medium size.
			/// </summary>
			Medium,

			/// <summary>
			/// ExtraLarge size.
			/// </summary>
			ExtraLarge
		}

		#endregion //Enums

		#region Methods

		/// <summary>
		/// Gets the file icon for the specified file extension.
		/// </summary>
		/// <param name="extension">The file extension.</param>
		/// <param name="size">The size of the file icon to retrieve.</param>
		/// <param name="linkOverlay">if set to <c>true</c> the link overlay is appended to the icon.</param>
		/// <returns></returns>
		public static Icon GetFileIcon(string extension, IconSize size, bool linkOverlay)
		{
			//Add the '.' if necessary
			if (!extension.StartsWith("."))
			{
				extension = $".{extension}";
			}

			//Use the SHGetFileInfo function to get the icon.
			Shell32.SHFILEINFO shellFileInfo = new Shell32.SHFILEINFO();
			uint flags = 16400u;

			// Check the size specified for return. 
			if (IconSize.Small == size)
			{
				flags |= 256u | 1u;
			}
			else
			{
				flags |= 256u;
			}

			//Check if the icon should contain a link overlay
			if (linkOverlay)
			{
				flags += 32768u;
			}

			Shell32.SHGetFileInfo(extension, 128u, ref shellFileInfo, (uint)Marshal.SizeOf(shellFileInfo), flags);

			//Copy (clone) the returned icon to a new object, thus allowing us to clean-up properly
			Icon icon = (Icon)Icon.FromHandle(shellFileInfo.hIcon).Clone();
			User32.DestroyIcon(shellFileInfo.hIcon);		// Cleanup 

			return icon;
		}

		#endregion //Methods
	}
}
