/*
 * Gathers shared enumerations, a synchronization contract and Win32 interop declarations. The
 * structs mirror native layouts so the P/Invoke methods in User32 and Shell32 can fill them
 * through ref parameters: GetWindowRect fills a RECT and SHGetFileInfo fills a SHFILEINFO, while
 * TIME_ZONE_INFORMATION nests two SYSTEMTIME values. Every enumeration except UnitType uses
 * implicit numbering, so its first member is the default value of a fresh variable.
 */
using System;
using System.Runtime.InteropServices;

namespace Zaldazo.Utilities
{
    #region Enums

    public enum ApplicationType
    {
        Unknown
        , CalroTixUserPortal
        , ShopFloorUserPortal
        , iMonitorViewer
        , Analytics
        , RealTimeAnalysisService
        , AlarmService
        , xLinkTransmitterService
        , ReportSchedulerService
        , IntegrationService
        , LogisticsUserPortal
        , xTendAPIService
    }

    public enum BarcodeResult
    {
        Success,
        Warning,
        Error
    }

    public enum BarcodeSoftwareType
    {
        Bartender, NiceLabel
    }

    public enum CompressedFileType
    {
        Unknown, Zip, Rar, GZip, Tar, PkZip
    }

    public enum GerberFileType
    {
        Unknown, _274X, _274D, Aperture
    }

    public enum UnitSystem
    {
        Metric, English
    }

    /// <summary>
    /// Codes are grouped by hundreds: English units start at 100, with MIL at 100, 101 unused, INCH
    /// at 102 and FT at 103, and metric units run from NM at 200 to M at 204. UNKNOWN is 0, so an
    /// unset UnitType is UNKNOWN.
    /// </summary>
    public enum UnitType
    {
        UNKNOWN = 0,
        MIL = 100,
        INCH = 102,
        FT = 103,
        NM = 200,
        UM = 201,
        MM = 202,
        CM = 203,
        M = 204
    }

    public enum WildCard
    {
        Slot, Feeder, Track, Cart, CartSlot
    }

    #endregion

    #region Interfaces

    public interface ISynchronize
    {
        void Synchronize();
        ZaldazoVersion SyncVersion { get; }
    }

    #endregion

    #region Structs
    /// <summary>
    /// The field order left, top, right, bottom matches the native RECT, and a C# struct uses
    /// sequential layout by default, so GetWindowRect can write into it directly.
    /// </summary>
    public struct RECT
    {
        public Int32 left;
        public Int32 top;
        public Int32 right;
        public Int32 bottom;
    }

    internal struct SYSTEMTIME
    {
        public Int16 wYear;
        public Int16 wMonth;
        public Int16 wDayOfWeek;
        public Int16 wDay;
        public Int16 wHour;
        public Int16 wMinute;
        public Int16 wSecond;
        public Int16 wMilliseconds;
    }

    /// <summary>
    /// Unicode and the fixed 32-character name buffers give this struct the same marshaled size as
    /// the native structure. Changing a SizeConst or the field order would misalign every field
    /// after it.
    /// </summary>
    [StructLayout( LayoutKind.Sequential, CharSet = CharSet.Unicode )]
    internal struct TIME_ZONE_INFORMATION
    {
        public Int32 Bias;
        [MarshalAs( UnmanagedType.ByValTStr, SizeConst = 32 )]
        public string StandardName;
        public SYSTEMTIME StandardDate;
        public Int32 StandardBias;
        [MarshalAs( UnmanagedType.ByValTStr, SizeConst = 32 )]
        public string DaylightName;
        public SYSTEMTIME DaylightDate;
        public Int32 DaylightBias;
    }
    #endregion

    #region Classes

    public static class ThemeHelper
    {
        public const string ThemeName = "Office2013";
        public const string WinFormsThemeName = "Office 2013";
    }

    public static class User32
    {
        [DllImport( "user32.dll", EntryPoint = "GetDesktopWindow" )]
        public static extern IntPtr GetDesktopWindow();

        /// <summary>
        /// A device context returned here has to be given back with ReleaseDC, using the same
        /// window handle.
        /// </summary>
        [DllImport( "user32.dll", EntryPoint = "GetWindowDC" )]
        public static extern IntPtr GetWindowDC( IntPtr hWnd );

        [DllImport( "user32.dll", EntryPoint = "GetWindowRect" )]
        public static extern IntPtr GetWindowRect( IntPtr hWnd, ref RECT rect );

        [DllImport( "user32.dll", EntryPoint = "ReleaseDC" )]
        public static extern IntPtr ReleaseDC( IntPtr hWnd, IntPtr hDC );

        [DllImport( "User32.dll", EntryPoint = "DestroyIcon" )]
        public static extern int DestroyIcon( IntPtr hIcon );
    }

    public static class Shell32
    {
        /// <summary>
        /// Sequential layout with inline buffers of 260 and 80 characters reproduces the native
        /// structure. Its marshaled size is the value to pass as cbFileInfo.
        /// </summary>
        [StructLayout( LayoutKind.Sequential, CharSet = CharSet.Auto )]
        public struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs( UnmanagedType.ByValTStr, SizeConst = 260 )]
            public string szDisplayName;
            [MarshalAs( UnmanagedType.ByValTStr, SizeConst = 80 )]
            public string szTypeName;
        }

        /// <summary>
        /// When the flags request an icon, the hIcon returned in psfi belongs to the caller and
        /// must be freed with User32.DestroyIcon.
        /// </summary>
        [DllImport( "shell32.dll", CharSet = CharSet.Auto )]
        public static extern IntPtr SHGetFileInfo( string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags );
    }

    #endregion
}
