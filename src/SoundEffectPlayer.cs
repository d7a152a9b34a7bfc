using System.Collections.Generic;
using Microsoft.Xna.Framework.Audio;

namespace MaskUp.Shared
{
    /// <summary>
    /// Plays sound effects at the saved sound-effect volume; Update, called once per frame, lets go
    /// of the ones that have finished.
    /// </summary>
    public static class SoundEffectPlayer
    {
        internal static List<SoundEffectInstance> Playing = new List<SoundEffectInstance>();

        public static void Play(SoundEffect sound, float volume = 1f, float pitch = 0f)
        {
            // The loading screen's buttons play the menu sound before the menus have loaded it.
            if (sound == null)
            {
                return;
            }
            SoundEffectInstance instance = sound.CreateInstance();
            instance.Volume = volume * MaskGame.Save.Instance.SEVolume;
            instance.Pitch = pitch;
            instance.Play();
            Playing.Add(instance);
        }

        public static void Update()
        {
            for (int i = Playing.Count - 1; i >= 0; i--)
            {
                if (Playing[i].State == SoundState.Stopped)
                {
                    Playing[i].Dispose();
                    Playing.RemoveAt(i);
                }
            }
        }
    }
}
