/*
 * Beep kinds and sound-setting keys, numbered implicitly from 0.
 */
namespace Zaldazo.Utilities.Sounds
{
    public enum BeepType
    {
        Error, Success
    }

    public enum SoundSettingsEnum
    {
        InterimSuccess, StatusFailed, StatusLoaded, StatusComplete, ScanCompleted, SetupIncomplete, BankComplete
    }
}
