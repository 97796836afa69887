/*
 * Gathers shared compile-time constants: frame rates, bitmap-cache zoom limits, a
 * deleted-inventory prefix, and clipboard and service names. Because they are const, each value is
 * copied into every assembly that uses it when that assembly is compiled.
 */
using System;

namespace Zaldazo.Utilities
{
    /// <summary>
    /// ZaldazoCostants - This static class encapsulates all Zaldazo
    /// constant values.
    /// </summary>
    public class ZaldazoConstants
    {
        public const string COMPANY_NAME = "Northwind Plant Systems Ltd.";

        public const string ZALDAZO_XLINK_GUID = "B2E9ADF3-3563-48dc-B2AF-D8FF20EC3FA9";
        public const int FRAMERATE = 12;

        public const int FRAMERATE_FILM = 24;

        public const Double BITMAPCACHEMAXZOOM = 5;

        public const Double BITMAPCACHEDEFAULTSCALE = 3;

        public const String DELETED_INVENTORY_PREFIX = "DELETED";

        public const string OLEClipboardSyncName = "Zaldazo_OLEClipboardSync";

        public const string xLinkTransmitterService = "CalroTix xLink Service";
    }
}
