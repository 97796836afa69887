/*
 * Holds the settings for one audible notification: whether it is enabled, which source plays it
 * (system beep, spoken text or in-memory WAV bytes), the texts to speak for error and success, and
 * whether playback loops or blocks. Sounds reads these properties each time it fires a sound.
 * Strings default to empty, the two indices to -1 and the flags to false.
 */
namespace Zaldazo.Utilities.Sounds {
using System;
   using System.ComponentModel;
   using System.Xml.Serialization;
   using Zaldazo.Utilities;
   using System.Media;
   using System.Speech.Synthesis;
   using System.Speech.Synthesis.TtsEngine;
   using System.Windows;

   public class Sound : ICloneable {
      public Sound() { }

      public Sound(SoundSettingsEnum soundSetting) {
         this.SoundSettings = soundSetting;
      }
      private SoundSettingsEnum soundSettings;
      public SoundSettingsEnum SoundSettings {
         get { return soundSettings; }
         set { soundSettings = value; }
      }

      private bool enableSound = false;
      public bool EnableSound {
         get { return enableSound; }
         set { enableSound = value; }
      }

      private string errorClientFileLocation = "";
      public string ErrorClientFileLocation {
         get { return errorClientFileLocation; }
         set { errorClientFileLocation = value; }
      }

      /// <summary>
      /// Raw WAV bytes that Sounds.PlayWAV hands to WSounds.Play when SourceType is WAVFile.
      /// </summary>
      private byte[] wavObject;
      public byte[] WAVObject {
         get { return wavObject; }
         set { wavObject = value; }
      }

      private string soundName = "";
      public string SoundName {
         get { return soundName; }
         set { soundName = value; }
      }

      private int errorIndex = -1;
      public int ErrorIndex {
         get { return errorIndex; }
         set { errorIndex = value; }
      }

      /// <summary>
      /// Spoken for an error when the caller passes no message, or only whitespace.
      /// </summary>
      private string errorText = "";
      public string ErrorText {
         get { return errorText; }
         set { errorText = value; }
      }

      private NotificationType notificationType = NotificationType.Information;
      public NotificationType NotificationType {
         get { return notificationType; }
         set { notificationType = value; }
      }

      private SourceType sourceType;
      public SourceType SourceType {
         get { return sourceType; }
         set { sourceType = value; }
      }

      /// <summary>
      /// Integer view of the same backing field as SourceType. The setter casts without a range
      /// check, so an undefined number is stored as is, and Sounds.PlaySound then hits its default
      /// case and plays nothing.
      /// </summary>
      public int SourceTypeInt {
         get { return (int)sourceType; }
         set { sourceType = (SourceType)value; }
      }


      private string successClientFileLocation = "";
      public string SuccessClientFileLocation {
         get { return successClientFileLocation; }
         set { successClientFileLocation = value; }
      }

      private int successIndex = -1;
      public int SuccessIndex {
         get { return successIndex; }
         set { successIndex = value; }
      }

      /// <summary>
      /// Spoken for a success when the caller passes no message, or only whitespace.
      /// </summary>
      private string successText = "";
      public string SuccessText {
         get { return successText; }
         set { successText = value; }
      }

      private bool showVisual = false;
      public bool ShowVisual {
         get { return showVisual; }
         set { showVisual = value; }
      }

      /// <summary>
      /// Read only on the WAV path, where it adds the SND_LOOP flag.
      /// </summary>
      private bool looping = false;
      public bool Looping {
         get { return looping; }
         set { looping = value; }
      }

      private string displayName = "";
      /// <summary>
      /// XmlIgnore keeps DisplayName out of XML, so after deserialization it keeps its default of
      /// "".
      /// </summary>
      [XmlIgnore]
      public string DisplayName {
         get { return displayName; }
         set { displayName = value; }
      }

      /// <summary>
      /// Beeps run on the calling thread when this is true, and WAVs play with SND_SYNC. Speech
      /// ignores it and always runs on a background thread.
      /// </summary>
      private bool playSynchronously = false;
      public bool PlaySynchronously {
          get { return playSynchronously; }
          set { playSynchronously = value; }
      }

      #region ICloneable Members

      /// <summary>
      /// MemberwiseClone makes a shallow copy, so the clone and the original share the same
      /// WAVObject array.
      /// </summary>
      public object Clone() {
         return this.MemberwiseClone() as Sound;
      }

      #endregion

   }
}
