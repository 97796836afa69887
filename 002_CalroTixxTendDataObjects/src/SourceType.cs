/*
 * Numbers the source kinds by position from SystemBeep = 0, so None is 4 and not the default.
 */
namespace CalroTix.xTend.DataObjects
{
    public enum SourceType { SystemBeep, WAVFile, Speech, SpeakErrorMessage, None }
}
