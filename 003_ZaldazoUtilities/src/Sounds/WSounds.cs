namespace Zaldazo.Utilities.Sounds {
   using System;
   using System.Runtime.InteropServices;

   public class WSounds {
      #region windows playsound wrapper
      /// <remarks>
      /// See http://msdn.microsoft.com/en-us/library/aa909766.aspx for more info
      ///  
      /// Summary of Values for sndPlaySound: 
      /// SND_SYNC = 0 = play sound synchronously (default). 
      /// SND_ASYNC = 1 = play sound asynchronously (use for MP3) 
      /// SND_FILENAME = $20000 = filename to play FROM. (use for MP3) 
      /// SND_PURGE = $40 = Stop all sounds 
      /// SND_LOOP = 8 = Specifies that the sound should loop until the next sndPlaySound. You must also specify the SND_ASYNC flag to indicate an asynchronous sound event. 
      /// SND_MEMORY = 4 = Indicates that lpszSoundName points to a sound loaded in memory. See http://groups.google.com/group/microsoft.public.vb.winapi/browse_thread/thread/a92c9fadb13875fa 
      /// SND_NOSTOP = $10 = Specifies that the sound will not stop if another sound is played. 
      /// </remarks>

      public int SND_SYNC = 0; //play sound sync (default) 
      public int SND_ASYNC = 1; //play sound async (for MP3) 
      public int SND_FILENAME = 0x00020000; // name 
      public int SND_PURGE = 0x40; // stop all previous sounds 
      public int SND_LOOP = 8; // loop sound until next sndPlaySound 
      public int SND_MEMORY = 4; // lpszSoundName points to a memory file 
      public int SND_NOSTOP = 0x10; // don't stop any currently playing sounds 

      // wav data an asynchronous sound may still be reading: pinned, so the garbage collector can't move it,
      // until the next sound or a stop replaces it
      private static GCHandle playingWav;
      private static object playingLock = new object();

      [DllImport("WinMM.dll", EntryPoint = "PlaySound")]
      private static extern bool PlaySound(string fname, int Mod, int flag);
      [DllImport("WinMM.dll", EntryPoint = "sndPlaySound")]
      private static extern bool sndPlaySound(
            [MarshalAs(UnmanagedType.LPArray)] //'sound' is a pointer to a wav file
                  byte[] sound,                //in memory.  
            int flags);                        //For flags values see Summary above
      [DllImport("WinMM.dll", EntryPoint = "sndPlaySound")] //same as above but different params: 
      private static extern bool sndPlaySound(string filename, int flags);

      /// <summary>
      /// wav data in memory: example: play wav resource
      ///  load the .wav file as a resource, then...
      ///  IntPtr hResource = FindResource(hinst, wav, "WAVE");
      ///  byte[] wavBytes = null;
      ///  UInt32 len=SizeofResource(hinst,hResource);
      ///  IntPtr hWaveResource=LoadResource(hinst, hResource);
      ///  IntPtr w=LockResource(hWaveResource);
      ///  wavBytes=new byte[len];
      ///  System.Runtime.InteropServices.Marshal.Copy(w, wavBytes, 0, (int)len);
      ///  UnlockResource(hWaveResource);
      ///  FreeResource(hWaveResource);
      /// </summary>
      public void Play(byte[] wavData, int soundFlags) {
         int flags = soundFlags | SND_MEMORY;
         lock(playingLock) {
            GCHandle previousWav = playingWav;
            playingWav = GCHandle.Alloc(wavData, GCHandleType.Pinned);
            sndPlaySound(wavData, flags);
            if(previousWav.IsAllocated) {
               previousWav.Free();
            }
         }
      }

      /// <summary>
      /// wav by filename
      /// </summary>

      public void Play(string fname, int SoundFlags) {
         //SND_FILENAME - fname is not memory, it is a file name 
         //SND_ASYNC - play asynchronously (allow current sound to be interrupted) 

         PlaySound(fname, 0, SoundFlags);
      }

      /// <summary>
      /// stop playing current wav sound
      /// </summary>
      public void StopPlay() {
         lock(playingLock) {
            PlaySound(null, 0, SND_PURGE); //stop playing currently playing sound
            if(playingWav.IsAllocated) {
               playingWav.Free();
            }
         }
      }

      #endregion
   }
}
