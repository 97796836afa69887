   /*
    * Container for a list of Sound settings and a separate list of WAV byte arrays. Both lists
    * start empty, not null, and nothing here links entries in one list to entries in the other.
    */
   namespace Zaldazo.Utilities.Sounds {
   using System.Collections.Generic;
   using System.Xml.Serialization;
   using Zaldazo.Utilities;
   using System.Media;
   using System.Windows;

   public class SoundsCollection {
      #region Properties
      private List<Sound> soundList = new List<Sound>();
      public List<Sound> SoundList {
         get { return soundList; }
         set { soundList = value; }
      }
        
      private List<byte[]> wavList = new List<byte[]>();
      public List<byte[]> WAVList {
         get { return wavList; }
         set { wavList = value; }
      }
        
      #endregion
   }
}
