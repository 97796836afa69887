namespace CalroTix.xTend.DataObjects
{
    //Note: scanLoadSubassembly function expects this as a UShort parameter
    //  An error detail of 0 will be returned on success.
    //  This allows for the SubAssemblyLoadAttribute detail to be returned in the warning attribute.
    //  This will allow for the consumer to handle process it, if desired.
    public enum SubAssemblyLoadResultDetail
    {
        Success, ExistingSubInPosition, AlreadyUnloaded, NotOnBOM, MissingKittedMaterials
    }
}
