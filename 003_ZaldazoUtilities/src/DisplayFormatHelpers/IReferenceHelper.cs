/*
 * Declares a COM-visible contract, pinned to a fixed interface GUID, for reformatting reference
 * strings and counting them.
 */
using System;
using System.Runtime.InteropServices;

namespace Zaldazo.Utilities.DisplayFormatHelpers
{
    [ComVisible( true ),Guid( "D2556DB6-5D96-4197-A6E9-044EAFD6F661" )]
    public interface IReferenceHelper
    {
        String NormalizeDelimiters( String source );
        String ConsolidateReferences( String source );
        String ExpandReferences( String source );

        Double GetCount( String source );
    }
}
