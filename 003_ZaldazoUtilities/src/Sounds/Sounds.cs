/*
 * Turns a Sound configuration into output. FireErrorSound and FireSuccessSound check EnableSound.
 * When it is false they only stop any WAV that is playing. When it is true they call PlaySound,
 * which stops the current WAV first and then dispatches on SourceType. Beeps go through the
 * Kernel32 Beep call, speech through a new SpeechSynthesizer on a background thread, and WAV data
 * through WSounds with flags built from Looping and PlaySynchronously. The Error or Success
 * BeepType picks the beep pattern and which stored text is spoken.
 */
namespace Zaldazo.Utilities.Sounds {
using System;
   using System.Linq;
   using System.Xml.Serialization;
   using Zaldazo.Utilities;
   using Zaldazo.Utilities.Logging;
   using System.Threading;
   using System.Media;
   using System.Speech.Synthesis;
   using System.Speech.Synthesis.TtsEngine;
   using System.Windows;

   public class Sounds {
      /// <summary>
      /// Win32 Beep takes a frequency in hertz and a duration in milliseconds, and blocks the
      /// calling thread for that duration.
      /// </summary>
      [System.Runtime.InteropServices.DllImport("Kernel32.dll")]
      public static extern bool Beep(UInt32 frequency, UInt32 duration);

      public void FireErrorSound(Sound soundObj, string message = null) {
         if(soundObj.EnableSound) {
            this.PlaySound(soundObj, BeepType.Error, message);
         } else {
            // Disabled sounds still purge playback, so a looping WAV started by an earlier call
            // stops here.
            Sounds.ResetSounds();
         }
      }

      public void FireSuccessSound(Sound soundObj, string message = null) {
         if(soundObj.EnableSound) {
            this.PlaySound(soundObj, BeepType.Success, message);
         } else {
            Sounds.ResetSounds();
         }
      }

      public static void ResetSounds() {
         WSounds wSounds = new WSounds();
         wSounds.StopPlay();
      }

      private void PlaySound(Sound soundObj, BeepType beepType, string message = null) {
         // Purging first keeps the new sound from overlapping the old one. StopPlay also releases
         // the pinned buffer of the previous WAV.
         Sounds.ResetSounds();
         switch(soundObj.SourceType) {
            case Zaldazo.Utilities.Sounds.SourceType.SystemBeep:
               this.PlayBeep(beepType, soundObj);
               break;
            // SpeakErrorMessage speaks the caller's message. Speech drops that message and always
            // speaks the stored ErrorText or SuccessText.
            case Zaldazo.Utilities.Sounds.SourceType.SpeakErrorMessage:
               PlaySpeech(beepType, soundObj, message);
               break;
            case Zaldazo.Utilities.Sounds.SourceType.Speech:
               PlaySpeech(beepType, soundObj);
               break;
            case Zaldazo.Utilities.Sounds.SourceType.WAVFile:
               PlayWAV(beepType, soundObj);
               break;
            default:
               break;
         }
      }

      #region SystemBeep
      private void PlayBeep(BeepType beepType, Sound soundObj) {
         if(soundObj.PlaySynchronously) {
            PlayBeep((object)beepType);
         } else {
            // The thread is not marked as background, so the process stays alive until the beeps
            // finish: about 800 ms for the error pattern.
            Thread runnerThread = new Thread(new ParameterizedThreadStart(PlayBeep));
            runnerThread.Start(beepType);
         }
      }

      /// <summary>
      /// The object parameter matches ParameterizedThreadStart, so the same method serves both the
      /// synchronous and the threaded path. Any failure is swallowed without logging.
      /// </summary>
      private void PlayBeep(object beepType) {
         try {
             BeepType castBeepType = (BeepType)beepType;
            switch(castBeepType) {
               // Error plays eight 100 ms tones alternating 2000 and 1000 Hz. Every other BeepType
               // falls to the five-tone pattern, about 500 ms.
               case BeepType.Error:
                  Beep(2000, 100);
                  Beep(1000, 100);
                  Beep(2000, 100);
                  Beep(1000, 100);
                  Beep(2000, 100);
                  Beep(1000, 100);
                  Beep(2000, 100);
                  Beep(1000, 100);
                  break;
               default:
                  Beep(1000, 100);
                  Beep(1500, 100);
                  Beep(4000, 100);
                  Beep(4000, 100);
                  Beep(750, 100);
                  break;
            }
         } catch {

         }
      }
      #endregion

      #region Speech
      private void PlaySpeech(BeepType beepType, Sound soundObj, string message = null) {
         // A blank message falls back to the stored text matching beepType. If that text is blank
         // too, nothing is spoken.
         if(string.IsNullOrWhiteSpace(message)) {
            if(beepType == BeepType.Error) {
               message = soundObj.ErrorText;
            } else {
               message = soundObj.SuccessText;
            }
         }

         if(!string.IsNullOrWhiteSpace(message)) {
            message = FormatMessage(message);
            // A background thread lets the caller return at once, but speech still in progress is
            // cut off when the process exits.
            Thread runnerThread = new Thread(new ParameterizedThreadStart(RunSpeech)) {
               IsBackground = true
            };
            runnerThread.Start(message);
         }
      }

      /// <summary>
      /// Each call creates its own synthesizer, and Speak blocks this worker thread until the text
      /// is finished. Exceptions are logged, not rethrown.
      /// </summary>
      private void RunSpeech(Object oMessage) {
         try {
            string message = oMessage as string;
            PromptBuilder pb = new PromptBuilder();
            pb.AppendText(message);
            SpeechSynthesizer synth = new SpeechSynthesizer();
            synth.Speak(pb);
         } catch(Exception x) {
            AppLog.Error(x);
         }
      }

      /// <summary>
      /// Puts a space after every digit so the synthesizer reads digits one by one, for example
      /// "Bin 42" becomes "Bin 4 2 ". Then only one of "AGI" or "UID" is spelled out, with AGI
      /// checked first. Replace changes every occurrence of it, for example "UID7" becomes "UID7 "
      /// and then "U I D 7 ".
      /// </summary>
      private string FormatMessage(string message) {
         string retVal = "";
         for(int i = 0; i < message.Length; i++) {
            string s = message.Substring(i, 1);
            if(Char.IsDigit(Convert.ToChar(s))) {
               retVal += s + " ";
            } else {
               retVal += s;
            }

         }

         if(retVal.Contains("AGI")) {
            int iFind = retVal.IndexOf("AGI");
            if(iFind > -1) {
               string sReplace = retVal.Substring(iFind, 3);
               string sReplaceWith = "";
               for(int i = 0; i < sReplace.Length; i++) {
                  sReplaceWith += sReplace.Substring(i, 1);
                  sReplaceWith += " ";
               }
               retVal = retVal.Replace(sReplace, sReplaceWith);
            }
         } else if(retVal.Contains("UID")) {
            int iFind = retVal.IndexOf("UID");
            if(iFind > -1) {
               string sReplace = retVal.Substring(iFind, 3);
               string sReplaceWith = "";
               for(int i = 0; i < sReplace.Length; i++) {
                  sReplaceWith += sReplace.Substring(i, 1);
                  sReplaceWith += " ";
               }
               retVal = retVal.Replace(sReplace, sReplaceWith);
            }
         }
         

         return retVal;
      }
      #endregion

      #region WAV
      /// <summary>
      /// WSounds.Play adds SND_MEMORY to these flags. A looping asynchronous sound therefore ends
      /// up as 8|1 = 9, then 9|4 = 13.
      /// </summary>
      private void PlayWAV(BeepType beepType, Sound soundObj) {
         WSounds wSounds = new WSounds();
         int soundFlags = 0;
         if(soundObj.Looping) {
            soundFlags = soundFlags | wSounds.SND_LOOP;
         }

         if(soundObj.PlaySynchronously) {
            soundFlags = soundFlags | wSounds.SND_SYNC;
         } else {
            soundFlags = soundFlags | wSounds.SND_ASYNC;
         }

         wSounds.Play(soundObj.WAVObject, soundFlags);
      }
      #endregion
   }
}
