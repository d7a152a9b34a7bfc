/*
 * Loads the HUD sprites from one texture atlas and draws the item icon row, the corruption
 * vignette, the juice bar and the corruption chalice. The same file turns touch input into left
 * and right movement and double-tap flags, and defines two room objects that react to the player.
 * HUD.LoadContent must run first, because it fills the sprites that JuiceBar and Icon draw and it
 * calls JuiceBar.LoadContent. Each frame HUD.Update calls JuiceBar.Update, which caches the player
 * that JuiceBar.Draw reads, so Update has to come before Draw. GameInput needs UpdatePlayer and
 * ReadScreenSize before its touch Update, since Compute reads the player and To720 divides by the
 * screen size.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using MaskGame;
using System.Collections.Generic;
using System.Xml.Linq;

namespace MaskUp.Shared
{
    /// <summary>
    /// Static store for every HUD sprite. Update, Draw and DrawVignette read the fields that
    /// LoadContent fills, so LoadContent must run first.
    /// </summary>
    static class HUD
    {
        public static Sprite wings_icon, potted_flower_icon, default_icon, dispenser_icon, saber_icon, shotgun_icon, catfood_icon, box_empty_icon, box_full_icon, juicebox_icon, corrupt_statue_icon, uncorrupt_statue_icon, origami_icon, juicebar1_interior, juicebar2_interior, juicebar3_interior, juicebar4_interior, corruptbar_interior, special_upgrade, juicebar1, juicebar2, juicebar3, juicebar4, corrupt_bar, vignette, corrupt_bar_full, wine_juice;
        /// <summary>
        /// Insertion order here is the left-to-right order Draw uses for the enabled icons.
        /// </summary>
        static List<Icon> Icons = new List<Icon>();
        public static Icon SabreIcon, ShotgunIcon, CatfoodIcon, BoxIcon, OrigamiIcon;
        /// <summary>
        /// Read by JuiceBar.Draw to decide whether the corruption chalice is drawn.
        /// </summary>
        public static bool display_calice = false;
        /// <summary>
        /// Worked out in Update from player corruption and kept between 0 and 1.
        /// </summary>
        static float vignette_opacity;
        public static void LoadContent(ContentManager Content)
        {
            // Every sprite below cuts its own pixel rectangle from this single atlas texture, so
            // they all share one Texture2D.
            Texture2D texture = Content.Load<Texture2D>("hud_atlas");
        

            vignette = new Sprite(texture, new Rectangle(1, 1, 640, 360));
            juicebar3 = new Sprite(texture, new Rectangle(1, 363, 95, 188));
            juicebar4_interior = new Sprite(texture, new Rectangle(98, 363, 95, 188));
            juicebar4 = new Sprite(texture, new Rectangle(195, 363, 95, 188));
            juicebar1 = new Sprite(texture, new Rectangle(292, 363, 68, 188));
            juicebar1_interior = new Sprite(texture, new Rectangle(362, 363, 68, 188));
            juicebar3_interior = new Sprite(texture, new Rectangle(432, 363, 95, 188));
            juicebar2_interior = new Sprite(texture, new Rectangle(529, 363, 95, 188));
            juicebar2 = new Sprite(texture, new Rectangle(1, 553, 95, 188));
            corrupt_bar = new Sprite(texture, new Rectangle(98, 553, 80, 86));
            corruptbar_interior = new Sprite(texture, new Rectangle(98, 641, 80, 86));
            corrupt_bar_full = new Sprite(texture, new Rectangle(180, 553, 69, 78));
            wine_juice = new Sprite(texture, new Rectangle(626, 363, 6, 65));

            box_full_icon = new Sprite(texture, new Rectangle(180, 633, 58, 58));
            
            dispenser_icon = new Sprite(texture, new Rectangle(240, 633, 58, 58));
            catfood_icon = new Sprite(texture, new Rectangle(251, 553, 58, 58));
            corrupt_statue_icon = new Sprite(texture, new Rectangle(300, 613, 58, 58));
            juicebox_icon = new Sprite(texture, new Rectangle(311, 553, 58, 58));
            origami_icon = new Sprite(texture, new Rectangle(300, 673, 58, 58));
            potted_flower_icon = new Sprite(texture, new Rectangle(360, 613, 58, 58));
            saber_icon = new Sprite(texture, new Rectangle(371, 553, 58, 58));
            shotgun_icon = new Sprite(texture, new Rectangle(360, 673, 58, 58));
            box_empty_icon = new Sprite(texture, new Rectangle(420, 613, 58, 58));
            uncorrupt_statue_icon = new Sprite(texture, new Rectangle(431, 553, 58, 58));
            default_icon = new Sprite(texture, new Rectangle(420, 673, 58, 58));
            wings_icon = new Sprite(texture, new Rectangle(480, 613, 58, 58));
            special_upgrade = new Sprite(texture, new Rectangle(180, 693, 29, 37));

            // Only these sprites get scale 2 here. The bar interiors are drawn by JuiceBar and
            // DrawCalice through spriteBatch.Draw with an explicit scale of 2, so their Sprite
            // scale is not used.
            juicebar1.UpdateScale(2);
            juicebar2.UpdateScale(2);
            juicebar3.UpdateScale(2);
            juicebar4.UpdateScale(2);
            corrupt_bar.UpdateScale(2);
            saber_icon.UpdateScale(2);
            shotgun_icon.UpdateScale(2);
            catfood_icon.UpdateScale(2);
            box_full_icon.UpdateScale(2);
            box_empty_icon.UpdateScale(2);
            origami_icon.UpdateScale(2);
            vignette.UpdateScale(2);
            wine_juice.UpdateScale(2);
            corrupt_bar_full.UpdateScale(2);
            special_upgrade.UpdateScale(2);

            // Each Icon starts disabled, because the Icon state parameter defaults to false, so
            // nothing appears until the flag is set elsewhere. The list is not cleared, so each
            // call to LoadContent appends five more entries.
            SabreIcon = new Icon(saber_icon);
            Icons.Add(SabreIcon);
            ShotgunIcon = new Icon(shotgun_icon);
            Icons.Add(ShotgunIcon);
            CatfoodIcon = new Icon(catfood_icon);
            Icons.Add(CatfoodIcon);
            BoxIcon = new Icon(box_empty_icon);
            Icons.Add(BoxIcon);
            OrigamiIcon = new Icon(origami_icon);
            Icons.Add(OrigamiIcon);

            // JuiceBar.LoadContent copies HUD.juicebar1 and juicebar1_interior as its default
            // bars, so it has to run after those fields are assigned.
            JuiceBar.LoadContent(Content);
        }
        internal static void Update(GameTime gameTime, Player player, World world)
        {
            // Refreshes JuiceBar's cached player, form range and fullness before the vignette is
            // computed.
            JuiceBar.Update(gameTime, player, world);
            // Corruption below 0.5 shows no vignette, and at 1.5 or more it is fully opaque. For
            // example, corruption 1.0 gives opacity 0.5.
            vignette_opacity = player.corruption - 0.5f;
            if(vignette_opacity > 1)
            {
                vignette_opacity = 1;
            }
            if(vignette_opacity < 0)
            {
                vignette_opacity = 0;
            }
        }
        internal static void Draw(SpriteBatch spriteBatch)
        {
            JuiceBar.Draw(spriteBatch);

            int n = 0;
            foreach(Icon icon in Icons)
            {
                if (icon.enabled)
                {
                    // The x position comes from n, the count of icons already drawn, not from the
                    // icon's place in the list. Disabled icons leave no gap, so the enabled ones
                    // sit at x 150, 266, 382 and so on.
                    icon.Draw(spriteBatch, new Vector2(180 + (116 * n) - 30, 20) );
                    n++;
                }
            }
        }
        internal static void DrawVignette(SpriteBatch spriteBatch)
        {
            // The opacity is stored on the sprite and also passed to ScreenCenterDraw.
            vignette.opacity = vignette_opacity;
            vignette.ScreenCenterDraw(spriteBatch, new Vector2(0,0), vignette_opacity);
        }
        }

            /// <summary>
            /// A fixed block, 150 by 130 and not movable, that breaks when hit by a saber attack in
            /// human form or touched by any ShotgunBullet or Explosion. When it breaks it leaves
            /// debris and a SecretMask with id 25. While it stands, it pushes away the player and
            /// other objects that touch it, and it lowers the special music volume as the player
            /// gets close.
            /// </summary>
            public class Icebloc : PhysicalObject
            {
                public Icebloc(Room SpawnRoom, Vector2 FeetPosition) : base(SpawnRoom, new Vector2(150, 130), FeetPosition)
                {
                    CurrentSprite = icebloc;
                    is_movable = false;
                }
                public override void Update(GameTime gameTime, World world, Player player)
                {
                // Collects breaking causes from the player check and from the scan of all rooms,
                // so one Update handles every cause together.
                bool destroyed = false;

                // All four conditions must hold together. Touching the block in any other way only
                // bumps the player, because the next branch is an else-if.
                if ((player.Hitbox.Intersects(Hurtbox) && player.has_saber && player.CurrentState == Player.PlayerState.attack && player.CurrentForm == Player.PlayerForm.human))
                {
                    destroyed = true;
                }
                else if (player.Hurtbox.Intersects(Hurtbox))
                {
                    // Pushes the player 14 units along the line from the block's centre to the
                    // player's centre.
                    player.Bump(Vector2.Normalize(player.Hurtbox.Center.ToVector2() - Hurtbox.Center.ToVector2()) * 14);
                    if (player.CurrentState == Player.PlayerState.run && player.CurrentForm== Player.PlayerForm.buff)
                    {
                        // A buff-form run into the block also adds an upward force (negative y),
                        // on top of the bump.
                        player.ApplyForce(new Vector2(0, -5f));
                    }

                }
                // Scans the Stuff of every room in the world, not only ObjectRoom, and skips the
                // block itself.
                foreach (Room room in world.Rooms)
                    {
                        foreach (PhysicalObject stuff in room.Stuff)
                        {
                            if (stuff != this)
                            {
                                // Shotgun bullets and explosions break the block. Any other
                                // overlapping object has its Velocity replaced, not added to, with
                                // 14 units pointing away from the block's centre.
                                if ((stuff is ShotgunBullet) || (stuff is Explosion))
                                {
                                    if (stuff.Hurtbox.Intersects(Hurtbox))
                                    {
                                        destroyed = true;
                                    }
                                }
                                else if (stuff.Hurtbox.Intersects(Hurtbox))
                                {
                                    stuff.Velocity = Vector2.Normalize(stuff.Hurtbox.Center.ToVector2() - Hurtbox.Center.ToVector2()) * 14;
                                }
                            }
                        }
                    }
                    // Removal and the mask spawn are queued in ObjectRoom's RemovedStuff and
                    // NewStuff lists instead of editing Stuff directly.
                    if (destroyed)
                    {
                        SpawnDebris(verre_debris, new Vector2(0, -4), 7,1.1f,13);
                        ObjectRoom.RemovedStuff.Add(this);
                    SoundEffectPlayer.Play(BrokenGlass1, 1, 0);
                    // The mask appears at the block's feet position, shifted by (-2, -11).
                    ObjectRoom.NewStuff.Add(new SecretMask(25, FeetPosition + new Vector2(-2,-11), ObjectRoom));
                    // This bump runs on any break while the player is human, including a break by
                    // a bullet or explosion when the player is not touching the block.
                    if (player.CurrentForm == Player.PlayerForm.human)
                        {
                        player.Bump(Vector2.Normalize(player.Hurtbox.Center.ToVector2() - Hurtbox.Center.ToVector2()) * 14);

                    }
                }
                    else
                    {
                        // Within 800 units the candidate volume is max((d - 300) / 500, 0). For
                        // example, d = 550 gives 0.5 and d at or below 300 gives 0. The value is
                        // only written when it is lower, so this code only ever lowers
                        // special_music_volume.
                        if ((player.FeetPosition - FeetPosition).Length() < 800)
                        {
                            if (Math.Max((((player.FeetPosition - FeetPosition).Length() - 300) / 500), 0) < MusicManager.special_music_volume)
                            {
                                MusicManager.special_music_volume = Math.Max((((player.FeetPosition - FeetPosition).Length() - 300) / 500), 0);
                            }
                        }
                    }

                    


                // Runs whether or not the block broke this frame.
                base.Update(gameTime, world, player);

                }
            }

    /// <summary>
    /// Pairs a HUD sprite with a visibility flag. Draw does not check the flag itself; HUD.Draw
    /// skips disabled icons.
    /// </summary>
    public class Icon   
    {
    	public bool enabled;
        public Sprite Sprite;
        public Icon(Sprite CurrentSprite, bool state = false)
        {
            enabled = state;
            Sprite = CurrentSprite;

        }

        public void Draw(SpriteBatch spriteBatch, Vector2 Position)
		{
            Sprite.ScreenDraw(spriteBatch,Position);

        }
    }
    	/// <summary>
    	/// Turns touches on the left and right halves of a 1280x720 virtual screen into held flags,
    	/// frame counters, delayed movement, double taps and human-idle special taps. All of the
    	/// state is static and carries over from frame to frame, so Update(TouchCollection) must be
    	/// called once per frame for the counters to mean frames.
    	/// </summary>
    	public static class GameInput
	{

    		/// <summary>
    		/// Once set, it stays true until a frame with no touches arrives. That way a finger
    		/// still down when a menu closes is not read as movement.
    		/// </summary>
    		public static bool ignore_input = false; 
        public static bool gamepad_connected = false;
        public static bool right, left, previous_right, previous_left,move_right,move_left, holdboth;
        public static bool move_right_frame, move_left_frame, right_double_tap_waiting, left_double_tap_waiting, double_tap_waiting, double_tap_right, double_tap_left, double_tap,special_double_tap_waiting_allowed;
        public static bool ignore_left_fordoubletap, ignore_right_fordoubletap,previous_ignore_left_fordoubletap, previous_ignore_right_fordoubletap;
        public static bool BothSameTime;
        public static bool wait_for_release_left, wait_for_release_right;
        /// <summary>
        /// direction keeps the last movement side, while movement_direction falls back to 0 when
        /// neither side moves.
        /// </summary>
        public static int direction, movement_direction, previous_movement_direction,instant_direction,instant_control_direction;
        public static int rightframes, leftframes, right_double_tap_frames, left_double_tap_frames, double_tap_waiting_frames;
        public static int special_double_tap_right, special_double_tap_left;
        public static bool attack_button_previously_held = false;
        public static bool ignore_attack = false;
        public static Vector2 ScreenSize;
        static Player player;
        /// <summary>
        /// Compute reads this player on every frame that is not ignored, so it must be set before
        /// touch input starts.
        /// </summary>
        public static void UpdatePlayer(Player player)
        {
            GameInput.player = player;

        }
        public static void ReadScreenSize(Vector2 ScreenSize)
        {
            GameInput.ScreenSize = ScreenSize;
        }
        public static void Update(TouchCollection touchCollection)
        {
            if (IgnoreGameInput(touchCollection))
            {
                return;
            }

            InitInputUpdate();

            for (int i = 0; i < touchCollection.Count; i++)
            {
                // Positions are mapped to 1280x720 and split at x 640. A touch exactly on 640
                // counts as neither side.
                Vector2 touchPos = To720(touchCollection[i].Position);

                if (touchPos.X > 640)
                {
                    // Only Pressed and Moved touches count as held; a Released touch adds nothing.
                    if (touchCollection[i].State == TouchLocationState.Pressed || touchCollection[i].State == TouchLocationState.Moved)
                    {
                        right = true;
                    }
                }

                if (touchPos.X < 640)
                {
                    if (touchCollection[i].State == TouchLocationState.Pressed || touchCollection[i].State == TouchLocationState.Moved)
                    {
                        left = true;
                    }
                }

            }
            // Runs once after all touches are read, so several touches on one side count as a
            // single press.
            Compute();
            

        }

        public static void Update(KeyboardState ks)
        {
           
            
        }
        /// <summary>
        /// Any open menu turns on ignoring. Ignoring then lasts while touches remain. The first
        /// frame with zero touches clears the flag and still goes on to Compute.
        /// </summary>
        private static bool IgnoreGameInput(TouchCollection tc)
        {
            if (MenuManager.State != MenuManager.MenuState.closed)
            {
                ignore_input = true;
            }

            if (ignore_input)
            {
                ignore_input = tc.Count > 0;
            }

            if (ignore_input)
            {
                return true;
            }


            return false;


        }

        /// <summary>
        /// Clears the per-frame flags and keeps last frame's snapshots that Compute compares
        /// against. The frame counters are not reset here, so they keep counting across frames.
        /// </summary>
        private static void InitInputUpdate()
        {
            right = false;
            left = false;

            move_right = false;
            move_left = false;
            move_right_frame = false;
            move_left_frame = false;


            previous_movement_direction = movement_direction;
            previous_ignore_left_fordoubletap = ignore_left_fordoubletap;
            previous_ignore_right_fordoubletap = ignore_right_fordoubletap;
            BothSameTime = false;
        }
        /// <summary>
        /// Order matters here: leftframes and rightframes are only increased near the end, so every
        /// earlier check sees the number of frames the side was held before this one.
        /// </summary>
        private static void Compute()
        {
          
            // Holding both sides marks both as ineligible for double taps until each side is
            // released on its own.
            if (left && right)
            {
                holdboth = true;
                ignore_left_fordoubletap = true;
                ignore_right_fordoubletap = true;
            }
            else
            {
                holdboth = false;
                if (ignore_right_fordoubletap && !right)
                {
                    ignore_right_fordoubletap = false;
                }

                if (ignore_left_fordoubletap && !left)
                {
                    ignore_left_fordoubletap = false;
                }
            }

            // A side becomes movement only after it has been held for more than 7 frames and the
            // other side is not held. move_*_frame is set once, on the frame that threshold is
            // first crossed: last frame's movement_direction tells whether that side moved then.
            // rightframes and leftframes are still last frame's counts here, because they are
            // updated further down.
            if (previous_movement_direction != 1 && rightframes > 7 && !left)
            {
                move_right_frame = true;
            }

            if (!right)
            {
                move_right = false;
            }
            else
            {
                // Held movement starts on the 9th consecutive frame: on frame k this check sees
                // k-1 held frames, and k-1 > 7 first holds at k = 9.
                move_right = rightframes > 7 && !left;
            }

            if (previous_movement_direction != -1 && leftframes > 7 && !right)
            {
                move_left_frame = true;
            }


            if (!left)
            {
                move_left = false;
            }
            else
            {
                move_left = leftframes > 7 && !right;
            }

            // double_tap_right is true for exactly one frame, because it is cleared at the start
            // of the next Compute.
            if (double_tap_right)
            {
                double_tap_right = false;
            }

            // A release arms the double-tap wait only if the side was held for fewer than 10
            // frames and was not part of a two-side hold.
            if (previous_right && !previous_ignore_right_fordoubletap && !right && rightframes < 10)
            {
                right_double_tap_waiting = true;
            }

            if (double_tap_left)
            {
                double_tap_left = false;
            }

            if (previous_left && !previous_ignore_left_fordoubletap && !left && leftframes < 10)
            {
                left_double_tap_waiting = true;
            }

            // The release frame already counts 1. On the 13 frames after it, a second press still
            // counts, including the frame where the counter has reached 13 and the wait is
            // cleared, because the press check follows.
            if (right_double_tap_waiting)
            {
                if (right_double_tap_frames < 13)
                {
                    right_double_tap_frames++;
                }
                else
                {
                    right_double_tap_waiting = false;
                    right_double_tap_frames = 0;
                }

                // A second press moves at once and skips the 8-frame hold.
                if (right)
                {
                    move_right = true;
                    double_tap_right = true;
                    right_double_tap_waiting = false;
                    right_double_tap_frames = 0;
                }

            }

            if (left_double_tap_waiting)
            {
                if (left_double_tap_frames < 13)
                {
                    left_double_tap_frames++;
                }
                else
                {
                    left_double_tap_waiting = false;
                    left_double_tap_frames = 0;
                }

                if (left)
                {
                    move_left = true;
                    double_tap_left = true;
                    left_double_tap_waiting = false;
                    left_double_tap_frames = 0;
                }

            }


            // Special taps are tracked only in human form. Any state other than idle cancels all
            // pending special-tap tracking.
            if (player.CurrentForm == Player.PlayerForm.human)
            {
                if (player.CurrentState != Player.PlayerState.idle)
                {
                    special_double_tap_left = 0;
                    special_double_tap_right = 0;
                    special_double_tap_waiting_allowed = false;
                    QuitDoubleTapWaiting();
                    wait_for_release_left = false;
                    wait_for_release_right = false;
                }
                else
                {
                    // Reset on every idle frame, so a nonzero special value lasts only the frame
                    // it is produced.
                    special_double_tap_right = 0;
                    special_double_tap_left = 0;
		    if (Save.Instance.OldPunch)
		    {

                    	// double_tap_waiting still holds last frame's value here, because it is
                    	// recomputed further down. The count goes up each frame and is recorded by
                    	// the next press on a side that is not ignored.
                    	if ((double_tap_waiting_frames > 0 || double_tap_waiting) && special_double_tap_waiting_allowed == true)
                    	{
                        	double_tap_waiting_frames++;

                        	if (right && !ignore_right_fordoubletap)
                        	{
                            		special_double_tap_right = double_tap_waiting_frames;
                            		special_double_tap_waiting_allowed = false;
                            		QuitDoubleTapWaiting();
                        	}
                        	else if (left && !ignore_left_fordoubletap)
                        	{
                            		special_double_tap_left = double_tap_waiting_frames;
                            		special_double_tap_waiting_allowed = false;
                            		QuitDoubleTapWaiting();


                        	}

                    	}
			}
		    else
		    {
			    // After a double tap, that side's movement is suppressed while the finger stays
			    // down and the held frames are counted. On release the count is reported. For
			    // example, a double tap held for 4 more frames and released on the next one gives
			    // special_double_tap_right = 6.
			    if (double_tap_left)
               		    {
                    		wait_for_release_left = true;
                	    }

                	    if (double_tap_right)
                	    {
                    		wait_for_release_right = true;
                	    }


                	    if (wait_for_release_left)
                	    {
                    		move_left = false;
                	    }

                	    if (wait_for_release_right)
                    	    {
                    		move_right = false;
                	    }

                    	    if ( wait_for_release_left || wait_for_release_right)
                    	    {
                        	double_tap_waiting_frames++;
                        
                    	    }

                	    if (double_tap_waiting_frames > 0)
                	    {
                    		if(!right && wait_for_release_right)
                    		{
                        		special_double_tap_right = double_tap_waiting_frames;
                    		}
                    		else if(!left && wait_for_release_left)
                    		{
                        		special_double_tap_left = double_tap_waiting_frames;
                    		}
                    		// Recording either side ends the hold tracking for both sides. When
                    		// both are waiting and both are released together, only the right side
                    		// is reported.
                    		if(special_double_tap_left > 0 || special_double_tap_right > 0)
                    		{
                        		double_tap_waiting_frames = 0;
                        		wait_for_release_left = false;
                        		wait_for_release_right = false;
                    		}
                	    }
		    }
                }
            }

            // Built after the double-tap steps, so the OldPunch branch above reads last frame's
            // waiting state.
            double_tap_waiting = right_double_tap_waiting || left_double_tap_waiting;
            double_tap = double_tap_right || double_tap_left;

            if (left)
            {
                leftframes++;
            }
            else
            {
                leftframes = 0;
            }

            if (right)
            {
                rightframes++;

            }
            else
            {
                rightframes = 0;
            }

            // True for one frame when a side is first pressed while the other has been held fewer
            // than 7 frames. For example, right pressed on frame 1 and left on frame 4 gives
            // leftframes 1 and rightframes 4.
            if (left && right)
            {
                if ((leftframes == 1 && rightframes < 7) || (rightframes == 1 && leftframes < 7))
                {
                    BothSameTime = true;
                }
            }



            // If both move flags end up true, which a double tap can cause, left wins because it
            // is assigned second.
            if (move_right)
            {
                direction = 1;
                movement_direction = 1;
            }

            if (move_left)
            {
                direction = -1;
                movement_direction = -1;
            }

            if (!move_right && !move_left)
            {
                movement_direction = 0;
            }



            // Latches the side touched most recently. From the starting value of 0, a right touch
            // sets it to 1, and it does not change while nothing is held.
            if(instant_direction == 1)
            {
                if (left)
                {
                    instant_direction = -1;

                }
            }
            else
            {
                if (right)
                {
                    instant_direction = 1;
                }

            }
            // Is 0 when both sides or neither side are held.
            instant_control_direction = 0;
            if (left && !right)
            {
                instant_control_direction = -1;
            }
            if (!left && right)
            {
                instant_control_direction = 1;
            }

            // Saved for next frame's release and double-tap checks.
            previous_right = right;
            previous_left = left;
        }
        /// <summary>
        /// Clears only the hold tracking. right_double_tap_waiting and left_double_tap_waiting are
        /// left unchanged.
        /// </summary>
        public static void QuitDoubleTapWaiting()
        {
            double_tap_waiting_frames = 0;
            wait_for_release_left = false;
            wait_for_release_right = false;
        }
        public static Vector2 To720(Vector2 InputPosition)
        {
            // Scales each axis to the 1280x720 virtual screen. For example, a touch at (960, 540)
            // on a 1920x1080 screen becomes (640, 360).
            return (new Vector2(InputPosition.X * 1280 / (float)ScreenSize.X, (InputPosition.Y * 720 / ((float)ScreenSize.Y))));

        }


    }

    
    /// <summary>
    /// An object that drops a SecretMask with id 36 once two separate triggers have both happened
    /// within 300 units of the player: a bell ring and a buff-form idle moment. Each trigger counts
    /// once, step goes from 2 down to 0, and the sprite changes after each trigger.
    /// </summary>
    public class InvertedJukebox : PhysicalObject
    {

        bool bell_used = false;
        bool gong_used = false;
        int step;
        bool mask_dropped = false;
        public InvertedJukebox(Vector2 Spawn, Room SpawnRoom) : base (SpawnRoom, new Vector2(120,60), Spawn)
        {
            CurrentSprite = invertedJukebox1;
            step = 2;
            Gravity = 1;

        }

        public override void Update(GameTime gameTime, World world, Player player)
        {
            if ((player.FeetPosition - FeetPosition).Length() < 300)
            {
                if (player.IsRingingBell(25) && !bell_used)
                {
                    bell_used = true;
                    // Whichever trigger comes first switches to invertedJukebox2 and the second
                    // switches to invertedJukebox3. Both triggers can fire in the same frame.
                    step--;
                    if(step == 1)
                    {
                        CurrentSprite = invertedJukebox2;
                    }
                    else
                    {
                        CurrentSprite = invertedJukebox3;
                    }
                }
           
                // Needs buff form, idle in both the previous and current state, the fifth beat of
                // buff_idle_count (remainder 4) and sprite frame event 30, all in the same frame.
                if ( player.CurrentForm == Player.PlayerForm.buff && player.PreviousState == Player.PlayerState.idle && player.CurrentState == Player.PlayerState.idle && player.buff_idle_count % 5 == 4 && player.CurrentSprite.frame_event == 30 && !gong_used)
                {
                    gong_used = true;
                    step--;
                    if (step == 1)
                    {
                        CurrentSprite = invertedJukebox2;
                    }
                    else
                    {
                        CurrentSprite = invertedJukebox3;
                    }
                }

                // mask_dropped keeps the drop to a single one even though step stays at 0
                // afterwards.
                if (!mask_dropped && step == 0)
                {
                    // The mask spawns 100 units above the hurtbox centre and is thrown up and to
                    // the left.
                    SecretMask newmask = new SecretMask(36, Hurtbox.Center.ToVector2() + new Vector2(0, -100), ObjectRoom);
                    newmask.ApplyForce(new Vector2(-3, -20));
                    ObjectRoom.NewStuff.Add(newmask);
                    mask_dropped = true;
                }

                

            }

            base.Update(gameTime, world, player);

        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            CurrentSprite.DrawFromFeet(spriteBatch, FeetPosition, 0);
        }
    }

    /// <summary>
    /// Picks the bar sprites, juice range and shader scroll speed for the player's current form,
    /// then turns juice into a fullness ratio that Draw uses as the fill height. Update caches the
    /// player, so Draw must not run before the first Update.
    /// </summary>
    static class JuiceBar
    {
        static Sprite empty_bar, texture_bar;
        static World world;
        static float juice;
        public static float fullness;
        public static Vector2 JuiceRange;

        /// <summary>
        /// Ranges are in juice units as (min, max). Static initializers run in textual order, so
        /// ShootRange reads the already set HumanRange and BuffRange and becomes (60, 170).
        /// </summary>
        public static Vector2 SlugRange = new Vector2(0, 60);
        public static Vector2 HumanRange = new Vector2(60, 120);
        public static Vector2 BuffRange = new Vector2(120, 170);
        public static Vector2 ShootRange = new Vector2(HumanRange.X, BuffRange.Y);

        static Player saved_player;

        public static Effect Jam;

        public static void LoadContent(ContentManager Content)
        {
            Jam = Content.Load<Microsoft.Xna.Framework.Graphics.Effect>("effects/JamSpritesheet");

            // Defaults so that Draw has bar sprites before Update has chosen them by form.
            empty_bar = HUD.juicebar1;
            texture_bar = HUD.juicebar1_interior;
        }

        /// <summary>
        /// Advances by a rate that depends on form each Update and wraps at 180. Draw turns it into
        /// a 0-to-1 scroll value for the shader.
        /// </summary>
        static float timer = 0;
        public static void Update(GameTime gameTime, Player player, World world)
        {
            saved_player = player;
            JuiceBar.world = world;
            juice = player.juice;

            if (player.CurrentForm == Player.PlayerForm.slug)
            {
                timer += 0.4f;
                JuiceRange = SlugRange;
                empty_bar = HUD.juicebar1;
                texture_bar = HUD.juicebar1_interior;
            }
            else if (player.CurrentForm == Player.PlayerForm.human)
            {
                timer += 1;
                JuiceRange = HumanRange;
                empty_bar = HUD.juicebar2;
                texture_bar = HUD.juicebar2_interior;
            }
            else if (player.CurrentForm == Player.PlayerForm.buff)
            {
                timer += 2.8f;
                JuiceRange = BuffRange;
                empty_bar = HUD.juicebar3;
                texture_bar = HUD.juicebar3_interior;
            }
            else if (player.CurrentForm == Player.PlayerForm.shoot)
            {
                timer += 3.3f;
                JuiceRange = ShootRange;
                empty_bar = HUD.juicebar4;
                texture_bar = HUD.juicebar4_interior;
            }
			else
            {
                // An unlisted form gets a very wide range and leaves the bars and timer as they
                // were.
                JuiceRange = new Vector2(-999, 999);
            }


            // For example, human form with juice 90 gives (90 - 60) / 60 = 0.5. Juice 50 in human
            // form gives a negative fullness, which IsEmpty reports.
            fullness = (juice - JuiceRange.X) / (JuiceRange.Y - JuiceRange.X);

            // Resetting to 0 instead of subtracting 180 drops any overshoot, so the scroll
            // restarts exactly at 0.
            if(timer >= 180)
            {
                timer = 0;
            }
        }

        public static bool IsFull
        {
            get
            {
                // Exactly 1 or more counts as full, while a fullness of exactly 0 is neither full
                // nor empty.
                return fullness >= 1;
            }
        }

        public static bool IsEmpty
        {
            get
            {
                return fullness < 0;
            }
        }



        public static void Draw(SpriteBatch spriteBatch)
        {
            // All shader parameters are set on every Draw, before the pass is applied.
            Jam.Parameters["jam_texture"].SetValue(Room.juicebar_texture.Texture);

            float tileset_offset_x = 0;
            float tileset_offset_y = 0;


          

            Jam.Parameters["spritesheet_offset_x"].SetValue((float)tileset_offset_x);
            Jam.Parameters["spritesheet_offset_y"].SetValue((float)tileset_offset_y);
            

            Jam.Parameters["spritesheet_width"].SetValue((float)642);
            Jam.Parameters["spritesheet_height"].SetValue((float)742);


            Jam.Parameters["frame_number_x"].SetValue((float)7);
            Jam.Parameters["frame_number_y"].SetValue((float)4);
            Jam.Parameters["scroll"].SetValue((float)(timer / 180f) % 1f);



            Jam.CurrentTechnique.Passes[0].Apply();

            // The bar is hidden when the player is dead or unhabited, or while in a Tutorial room.
            // Outside that case, only room 1004 still shows the chalice.
            if (saved_player.CurrentForm != Player.PlayerForm.dead && saved_player.CurrentForm != Player.PlayerForm.unhabited && !(saved_player.ObjectRoom is Tutorial))
            {
                empty_bar.ScreenDraw(spriteBatch, new Vector2(50, 30) - new Vector2(30, 30));
                // Fill height in source pixels, at most 163 when full. For example, fullness 0.5
                // gives 3 + 80 = 83 px, cut from the bottom 83 rows of the interior.
                float amout_to_draw_in_pixel = 3 + (int)((Math.Min(fullness, 1) * 160) );

                int max_fill_in_pixel = 188;

                // The destination y is 2 * (188 - fill), so at scale 2 the slice's bottom edge
                // stays at y 376 while its top rises as the bar fills.
                spriteBatch.Draw(
                    texture_bar.Texture,
                    new Vector2(50, 30 + 2 * ((max_fill_in_pixel - amout_to_draw_in_pixel))) - new Vector2(30, 30f),
                    new Rectangle(texture_bar.Source.X, texture_bar.Source.Y + (int)(max_fill_in_pixel - amout_to_draw_in_pixel), texture_bar.Source.Width, (int)amout_to_draw_in_pixel),
                    Color.White,
                    0.0f,
                    new Vector2(0, 0),
                    2,
                    SpriteEffects.None,
                    1.0f
                );

            // The upgrade mark is steady once shoot_upgrade reaches 60. Below that it blinks,
            // visible while shoot_upgrade % 20 is from 11 to 19, and only in human form.
            if (saved_player.shoot_upgrade >= 60 || saved_player.shoot_upgrade % 20 > 10)
                {
                    if (saved_player.CurrentForm == Player.PlayerForm.human)

                    {
                        HUD.special_upgrade.ScreenDraw(spriteBatch, new Vector2(80, 25));
                    }
                }
            if (HUD.display_calice)
            {

                DrawCalice(spriteBatch);
            }
          
            }
            else if (saved_player.ObjectRoom.ID == 1004)
            {
                if (HUD.display_calice)
                {
                    DrawCalice(spriteBatch);
                }
            }
           
        }

        /// <summary>
        /// Below corruption 2 this draws the chalice frame and a fill from corruption clamped to
        /// 0..1. From 2 up it draws the full chalice with two wine_juice strips whose x offset
        /// follows (lifetime % 40) / 20 times 3.
        /// </summary>
        static void DrawCalice(SpriteBatch spriteBatch)
        {
            if (saved_player.corruption < 2)

            {
                float fullness = saved_player.corruption;
                if (fullness > 1)
                {
                    fullness = 1;
                }

                if (fullness < 0)
                {
                    fullness = 0;
                }

                // For example, corruption 0.5 gives 31 px. The destination y works out to 585 - 2
                // * fill, so the scaled slice always ends at y 585, and the source slice always
                // ends 83 rows into the interior.
                float amout_to_draw_in_pixel = (int)((63) * fullness);

                HUD.corrupt_bar.ScreenDraw(spriteBatch, new Vector2(40, 449) - new Vector2(30, 30));

                spriteBatch.Draw(
                    HUD.corruptbar_interior.Texture,
                    new Vector2(40, 540 + 2 * (63 - amout_to_draw_in_pixel) - 51) - new Vector2(30, 30f),
                    new Rectangle(HUD.corruptbar_interior.Source.X, HUD.corruptbar_interior.Source.Y + (int)(83 - amout_to_draw_in_pixel), HUD.corruptbar_interior.Source.Width, (int)amout_to_draw_in_pixel),
                    Color.White,
                    0.0f,
                    new Vector2(0, 0),
                    2,
                    SpriteEffects.None,
                    1.0f
                );


            }
            else
            {
                HUD.wine_juice.ScreenDraw(spriteBatch, new Vector2(170 + ((saved_player.lifetime % 40) / 20) * 3, 530) - new Vector2(30, 30));
                HUD.wine_juice.ScreenDraw(spriteBatch, new Vector2(170 + ((saved_player.lifetime % 40) / 20) * 3, 630) - new Vector2(30, 30));
                HUD.corrupt_bar_full.ScreenDraw(spriteBatch, new Vector2(40, 500) - new Vector2(30, 30));

            }
        }

    }
}
