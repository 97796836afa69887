/*
 * Both enumerations use implicit numbering. CADImporterSection runs from UNDEFINED at 0 and HEADER
 * at 1 up to CUSTOM9 at 20.
 */
namespace Zaldazo.Utilities.ECAD
{
    public enum CADImporterSection
    {
        UNDEFINED = 0,
        HEADER,
        PADS,
        PANEL,
        PACKAGES,
        PARTTYPES,
        NUMBERS,
        COMPONENTS,
        CIRCUITS,
        SIGNALS,
        TRACES,
        OTHER,
        CUSTOM1,
        CUSTOM2,
        CUSTOM3,
        CUSTOM4,
        CUSTOM5,
        CUSTOM6,
        CUSTOM7,
        CUSTOM8,
        CUSTOM9,
    }

    public enum ECADImportOptionEditType
    {
        Boolean,
        Double,
        Int,
        SelectionList,
        String,
        DateTime,
        FolderSelection,
        Password,
        FileSelection,
        CheckBoxList,
    }
}
