/*
 * Names the barcode shortcut commands. The 32 members have no explicit values, so they are
 * numbered by position from LaunchFullSetup at 0 to SubAssemblyOut at 31, and inserting or
 * reordering a member shifts every later number.
 */
namespace Zaldazo.Utilities.Barcode
{
    public enum BarcodeShortcutType
    {
        LaunchFullSetup, LaunchOfflineSetup, LaunchOverrideRecipe, LaunchBOPManagement, LaunchBuild, LaunchInventory
        , LaunchTestDiag, LaunchRevalidateBOP, LaunchReplenishPart, LaunchChecklists, LaunchApprove, LaunchPackout, LaunchReference
        , RevalidateStartOver, LaunchRevalidateSetup, LaunchSplicePart, LaunchKitting, LaunchTrace, LaunchQC, LaunchMonitor
        , SkipFeederorSlot, CreateNewBox, SkipQuantityEntry, ClickCancelButton, ClickOkButton, LaunchUnload
        , PackoutPackMode, PackoutUnpackMode, LaunchDepletedMaterial, FinishProcessing, SubAssemblyIn, SubAssemblyOut
    }
}
