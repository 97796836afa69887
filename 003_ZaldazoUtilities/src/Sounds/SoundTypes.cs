/*
 * Lists sound sources and sound categories. None is declared last, so a default SourceType is
 * SystemBeep (0), not None (4).
 */
using System.Speech.Synthesis;

namespace Zaldazo.Utilities.Sounds
{
    public enum SourceType
    {
        SystemBeep,
        WAVFile,
        Speech,
        SpeakErrorMessage,

        None
    }

    public enum SoundTypes
    {
        Information
        , Warning
        , Error
        , Alert
        , Message
        , AssemblyFailure
        , Packout
        , MaterialSetup
        , MaterialEntered
        , MaterialFound
        , InBOP
        , AGIStatus
        , MPNCheck
        , ExpiredCheck
        , RoHSCheck
        , UsageCheck
        , PositionCheck
    }
}
