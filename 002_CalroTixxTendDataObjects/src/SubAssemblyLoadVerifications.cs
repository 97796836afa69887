using System;

namespace CalroTix.xTend.DataObjects
{
    //Note: scanLoadSubassembly function expects this as a UShort parameter.  See Stateless Engine UShortToEnableOptions

    [Flags]
    public enum SubAssemblyLoadVerifications
    {
        VerifyBOMCompatibility = 1, VerifyStatus = 2, VerifyCompleted = 4, VerifyNoDefects = 8, VerifyAll = 0xffff
    }
}
