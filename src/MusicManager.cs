/*
 * Picks and plays background music each frame from the menu state, the room the player stands in
 * and the player's form, and scales volume by a fade factor. LoadContent must run first: it loads
 * every song, turns on repeat and reads the saved user volume. Update, called per frame, reacts to
 * menu state changes, then during play chooses tutorial, shop, dark shop or boss tracks, or a form
 * track when the form changes. playedmusic records the last requested song and is shared by
 * Update, PlaySong and the worker threads that start shop, boss and form tracks.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Content;

using Microsoft.Xna.Framework.Graphics;
using MaskUp.Shared;
using MaskGame;

namespace MaskUp.Shared
{
    public static class MusicManager
    {

        public static Song tuto_song;
        public static Song form1;
        public static Song form2;
        public static Song form3;
        public static Song form4;
        public static Song menu;
        public static Song shop_song;
        public static Song dark_shop_song;
        public static Song boss_song;

        /// <summary>
        /// Set by PlaySong before MediaPlayer.Play is tried, so it names the song last asked for
        /// even when playback threw.
        /// </summary>
        public static Song playedmusic = null;
        /// <summary>
        /// Fade factor multiplied with the user volume in Update; capped at 1 there, and forced to
        /// 0 in purgatory.
        /// </summary>
        public static float special_music_volume = 1;
        public static float user_music_volume;
        /// <summary>
        /// A difference between form and oldform triggers a form track switch; oldform starts as
        /// unhabited, so the first form seen in play counts as a change.
        /// </summary>
        public static Player.PlayerForm form;
        public static Player.PlayerForm oldform;
        /// <summary>
        /// Holds the last shop, dark shop or boss start thread; a new one starts only when this is
        /// null or has finished.
        /// </summary>
        static System.Threading.Thread ShopThread;
        static TimeSpan ts;

        public static void LoadContent(ContentManager Content)
        {
            tuto_song = Content.Load<Song>("music/editorsong");
            menu = Content.Load<Song>("music/phase 0 - menu");
            form1 = Content.Load<Song>("music/phase 1");
            form2 = Content.Load<Song>("music/phase 2");
            form3 = Content.Load<Song>("music/phase 3");
            form4 = Content.Load<Song>("music/phase 4");
            shop_song = Content.Load<Song>("music/shop");
            dark_shop_song = Content.Load<Song>("music/dark_shop");
            boss_song = Content.Load<Song>("music/boss_music");
            special_music_volume=1;
            
            // Repeat makes each track loop until another is played.
            MediaPlayer.IsRepeating = true;
            oldform = Player.PlayerForm.unhabited;
            user_music_volume = Save.Instance.MusicVolume;
            MediaPlayer.Volume = user_music_volume;
        }


        public static void Update(Player player, World world)
        {
            // Effective volume is the product, e.g. user 0.6 with fade 0.5 gives 0.3; it uses the
            // fade left by the previous Update.
            MediaPlayer.Volume = user_music_volume*special_music_volume;
            form = player.CurrentForm;

            // MUSIC MENU
            if (MenuManager.State == MenuManager.MenuState.gameover) { MediaPlayer.Stop(); }
            else if (MenuManager.State != MenuManager.PreviousState)
            {
                // On a menu transition, going from play to pause pauses the track, closing the
                // pause menu resumes it at the same spot, and other changes may start the menu
                // song.
                Console.WriteLine("from " + MenuManager.PreviousState.ToString() + " to " + MenuManager.State.ToString());
                if (MenuManager.State == MenuManager.MenuState.gameover) MediaPlayer.Pause();
                else if (MenuManager.State == MenuManager.MenuState.pause && MenuManager.PreviousState == MenuManager.MenuState.closed) MediaPlayer.Pause();
                else if (MenuManager.State == MenuManager.MenuState.closed && MenuManager.PreviousState == MenuManager.MenuState.pause) { MediaPlayer.Resume(); Console.WriteLine("Resume music"); }
                else
                {
                    // Settings screens keep whatever track is current instead of switching to the
                    // menu song.
                    if (MenuManager.State != MenuManager.MenuState.closed && MenuManager.State != MenuManager.MenuState.pause && MenuManager.State != MenuManager.MenuState.gameover && MenuManager.State != MenuManager.MenuState.settings && MenuManager.State != MenuManager.MenuState.settings2)
                    {
                        if (playedmusic != menu) PlaySong(menu,TimeSpan.Zero);
                    }
                }
            }

            // MUSIC GAME
            else if (MenuManager.State == MenuManager.MenuState.closed)
            {

                // TUTORIAL
                if (player.ObjectRoom is Tutorial)
                {
                    // Comparing with playedmusic starts the tutorial song once rather than every
                    // frame.
                    if (playedmusic != tuto_song)
                    {
                        PlaySong(tuto_song);
                    }
                }

                // SHOP / CUISINE
                else if (player.ObjectRoom is Shop)
                {
                    // Starting on a worker thread keeps MediaPlayer.Play off the update thread.
                    // playedmusic is only set once that thread runs, so no other starts while
                    // one is still running.
                    if (playedmusic != shop_song && MediaPlayer.Volume>0 && (ShopThread == null || !ShopThread.IsAlive))
                    {
                        ShopThread = new System.Threading.Thread(new System.Threading.ThreadStart(PlayShopSong));
                        ShopThread.Start();
                    }
                }
                else
                {
                    var dshop = player.ObjectRoom as DarkShop;
                    if (dshop != null)
                    {
                        // During a dark shop fight before boss music, each frame loses 0.08 here
                        // and regains 0.05 below, a net 0.03, so from 1 the track is near silent
                        // after about 33 frames.
                        if(!dshop.boss_music && dshop.is_in_fight && !dshop.boss_beaten && special_music_volume > 0)
                        {   special_music_volume -= 0.08f; }
                        if(dshop.boss_music && playedmusic!=boss_song)
                        {
                            // Boss music resets the fade to full before the boss track starts.
                            special_music_volume = 1;
                        }
                        // Boss and dark shop tracks start on a worker thread gated by the same
                        // ShopThread as the shop song, so only one such start runs at a time, and
                        // none starts at volume 0.
                        if (dshop.boss_music && playedmusic!= boss_song && MediaPlayer.Volume > 0 && (ShopThread == null || !ShopThread.IsAlive)) { ShopThread = new System.Threading.Thread(new System.Threading.ThreadStart(PlayBossSong)); ShopThread.Start(); }
                        else if (!dshop.boss_music && playedmusic!=dark_shop_song && MediaPlayer.Volume > 0 && (ShopThread == null || !ShopThread.IsAlive)) { ShopThread = new System.Threading.Thread(new System.Threading.ThreadStart(PlayDarkShopSong)); ShopThread.Start(); }
                    }
                    else if (playedmusic == shop_song || playedmusic==dark_shop_song || playedmusic == boss_song)
                    {
                        Console.WriteLine("resume normal music over shop music");
                        // With volume at zero no switch is made, so the shop track stays recorded
                        // and the switch is retried when volume returns. Otherwise the record is
                        // cleared at once, so one switch starts, whatever form it finds.
                        if (MediaPlayer.Volume > 0) { playedmusic = null; ChangeMusic(); }
                    }

                    // SWITCH FORME NORMAL MUSIC
                    else if(form != oldform && MenuManager.State == MenuManager.MenuState.closed && MediaPlayer.Volume > 0)
                    {
                           // With volume 0 this is skipped, and since oldform is updated below,
                           // the switch is not retried until the form changes again.
                           ChangeMusic();
                    }
                }

            }

            // SOUND TRANSITIONS
            if (special_music_volume < 1)
            {
                // Recovers the fade by 0.05 per frame; from 0 it takes 20 frames to reach 1, and
                // the next line caps any overshoot at 1.
                special_music_volume += 0.05f;
            }
            if (special_music_volume > 1) special_music_volume = 1;

            // Applied after the recovery step, so the next frame's volume is 0 while in purgatory.
            if (world.purgatoire)
                special_music_volume = 0;

            // Stored last so the next Update can detect a form change.
            oldform = form;

        }

        public static void PlayMenuMusic()
        {
            MediaPlayer.Play(menu);
            playedmusic = menu;
        }

        public static void ChangeMusic()
        {
            Console.WriteLine("SWITCH FORM MUSIC");
            // A new thread per call with no handle kept, so unlike the shop starts these are not
            // gated against each other.
            System.Threading.Thread formthread = new System.Threading.Thread(MusicSwitch);
            formthread.Start();
        }

        static void MusicSwitch()
        {
            Console.WriteLine("SWITCH FORM MUSIC THREAD");
            // The form track starts at the old track's position, keeping form tracks in step as
            // the form changes; dead stops playback and any other form leaves the current track as
            // is.
            TimeSpan ts = MediaPlayer.PlayPosition;
            if (form == Player.PlayerForm.slug) { PlaySong(form1, ts); }
            else if (form == Player.PlayerForm.human) { PlaySong(form2, ts); }
            else if (form == Player.PlayerForm.buff) { PlaySong(form3, ts); }
            else if (form == Player.PlayerForm.shoot) { PlaySong(form4, ts); }
            else if(form == Player.PlayerForm.dead)
            {
                MediaPlayer.Stop();
            }
        }

        /// <summary>
        /// Only stores the value; it takes effect at the next Update, which multiplies it with the
        /// fade.
        /// </summary>
        public static void UpdateUserVolume(float v)
        {
            user_music_volume = v;
        }

        public static void PlaySong(Song song, TimeSpan timeSpan)
        {

            // Recording first means a song that fails to play still counts as current and is not
            // retried every frame; the failure only logs the song name.
            playedmusic = song;
            try { MediaPlayer.Play(song, timeSpan); } catch 
            {
                Console.WriteLine(song.Name);
            }
            
        }

        public static void PlaySong(Song song)
        {
            playedmusic = song;
            try
            {
                MediaPlayer.Play(song);
            }
            catch
            {
                Console.WriteLine(song.Name);
            }
        }


        static void PlayShopSong()
        {
            // Volume is checked again on this thread before playing; ts keeps the old position,
            // but the shop song starts from the beginning.
            ts = MediaPlayer.PlayPosition;
            if(MediaPlayer.Volume > 0)
                PlaySong(shop_song);
        }
        static void PlayBossSong()
        {
            ts = MediaPlayer.PlayPosition;
            if (MediaPlayer.Volume > 0)
                PlaySong(boss_song);
        }
        static void PlayDarkShopSong()
        {
            ts = MediaPlayer.PlayPosition;
            if (MediaPlayer.Volume > 0)
                PlaySong(dark_shop_song);
         }

        public static void Pause()
        {
            MediaPlayer.Pause();
        }

        public static void Resume()
        {
            MediaPlayer.Resume();
        }
    }
}
