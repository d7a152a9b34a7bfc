/*
 * Static camera state that Update drives once per frame from the player and the world. Update
 * joins the camera anchors of the previous, current and next rooms into a rail and finds the
 * segment under the player's feet, shifted by a forward look-ahead. It then aims
 * CenterPositionDestination at the rail height there, or blends toward the player's own height in
 * free-cam rooms. After that it adds vertical offset limits, screen shake and zoom changes.
 * CenterPosition eases toward the destination, and TopLeftCameraPosition follows from it and Zoom
 * for a 1280x720 view. Reset snaps the centre to the player, and Shake sets a vector that Update
 * keeps halving and flipping.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace MaskUp.Shared
{
    public static class Camera
    {
        public static float RegularZoom = 1.25f;
        public static float Zoom = 1.25f; //used for world in world transform, the larger, the more zoomed in (e.g 4 zoomed 4 times in)
        public static Vector2 CenterPosition = new Vector2(0, 0); //Absolute coordinates of the camera in game
        public static Vector2 CenterPositionDestination; //Same coordinates, but the position that the camera wants to reach
        public static Vector2 CameraOffset = new Vector2(0, 0); //pixel offset before the scaling
        public static Vector2 ScreenShake = new Vector2(0, 0); //shaky camera (damage, explosion, etc...)

        public static Vector2 TopLeftCameraPosition; //position of the actual top left corner of the camera; to avoid drawing objects outside the camera

        /// <summary>
        /// When set in a room without free cam, the destination is not recomputed from the rail and
        /// CameraOffset is not added. The Tutorial and fast-movement overrides still apply.
        /// </summary>
        public static bool static_cam = false;

        /// <summary>
        /// Holds AnchorB minus AnchorA, then has its Y replaced by the slope dy/dx. X keeps the raw
        /// dx.
        /// </summary>
        public static Vector2 RoomRail;
        public static Vector2 TopLeftRailCameraPosition; //position of the actual top left corner of the rail camera; for parallax bg

        /// <summary>
        /// Endpoints of the rail segment chosen in the latest Update.
        /// </summary>
        public static Vector2 AnchorA;
        public static Vector2 AnchorB;

        /// <summary>
        /// A vertical band in world coordinates. When the player's head or feet leave it,
        /// CameraOffset shifts by the overshoot.
        /// </summary>
        static float Top;
        static float Bottom;

        /// <summary>
        /// A horizontal look-ahead added to the player's X. It grows toward 100 while the player
        /// faces right and toward -50 after a long time facing left.
        /// </summary>
        static float ForwardScroll;
        /// <summary>
        /// Consecutive frames with the player facing left.
        /// </summary>
        static int LeftFrames;

        public static void Update(Player player, World world)
        {

            // Every fifth frame of the player's lifetime the shake is halved and reversed, for
            // example (8,0), then (-4,0), then (2,0).
            if(player.lifetime % 5 == 0)
            {
                ScreenShake *= -0.5f;
            }

            if (!player.death)
            {
                CameraOffset = new Vector2(0, 0);


                // The segment search below treats the list as ordered by increasing X. Reading
                // RailPoints[0] needs at least one anchor.
                List<Vector2> RailPoints = new List<Vector2>();
                if(player.ObjectRoom.PreviousRoom != null)
                {
                    RailPoints.AddRange(player.ObjectRoom.PreviousRoom.CameraAnchors);
                }
                RailPoints.AddRange(player.ObjectRoom.CameraAnchors);
                if (player.ObjectRoom.NextRoom != null)
                {
                    RailPoints.AddRange(player.ObjectRoom.NextRoom.CameraAnchors);
                }

                int i = 0;
                // Past the first anchor, a flat segment reaching 1000 left of the player at that
                // anchor's height is used, so the slope is zero. The last-anchor case is the same,
                // to the right.
                if (player.FeetPosition.X + ForwardScroll < RailPoints[0].X)
                {
                    AnchorA = RailPoints[0];
                    AnchorA.X = player.FeetPosition.X - 1000;
                    AnchorB = RailPoints[0];
                }
                else if (player.FeetPosition.X + ForwardScroll > RailPoints[RailPoints.Count - 1].X)
                {
                    AnchorA = RailPoints[RailPoints.Count - 1];
                    AnchorA.X = player.FeetPosition.X + 1000;
                    AnchorB = RailPoints[RailPoints.Count - 1];
                }
                else
                {
                    // A linear search for the pair of anchors whose X range holds the look-ahead
                    // X.
                    while (!(player.FeetPosition.X + ForwardScroll >= RailPoints[i].X && player.FeetPosition.X + ForwardScroll <= RailPoints[i + 1].X))
                    {
                        i++;
                    }
                    AnchorA = RailPoints[i];
                    AnchorB = RailPoints[i + 1];
                }



                RoomRail = (AnchorB - AnchorA);
                // Example: A = (0,100) and B = (400,300) give RoomRail = (400, 0.5).
                RoomRail.Y /= RoomRail.X;


                if (player.PlayerDirection == -1) 
                {
                    LeftFrames++;
                }
                else
                {
                    LeftFrames = 0;
                }

                if (player.PlayerDirection == 1 && ForwardScroll < 100)
                {
                    // The step shrinks as the look-ahead grows: it is 10 at 0 and about 6.67 at
                    // 50.
                    ForwardScroll += 10 / (1 + 0.01f * Math.Abs(ForwardScroll));
                }

                // The look-ahead moves left only after more than 80 frames facing left, and only
                // down to -50.
                if (player.PlayerDirection == -1 && ForwardScroll > -50 && LeftFrames > 80)
                {
                    ForwardScroll -= 10 / (1 + 0.01f * Math.Abs(ForwardScroll));
                }

                if (player.CurrentForm == Player.PlayerForm.dead || player.CurrentForm == Player.PlayerForm.unhabited)
                {
                    CameraOffset = new Vector2(0, 0);
                    ForwardScroll = 0;
                }

                // This uses TopLeftRailCameraPosition from the previous frame, because it is
                // recomputed further down. At Zoom 1.25 the band is 400 tall.
                Top = TopLeftRailCameraPosition.Y + 20;
                Bottom = Top + 500 / Zoom;


                // pos.Y is the head height above the feet. An active origami adds 45, plus 30 more
                // outside human form.
                Vector2 pos = player.HurtboxSize;
                if (player.has_origami && player.origami_frames > 0)
                {
                    pos.Y += 45;
                    if (player.CurrentForm != Player.PlayerForm.human)
                    {
                        pos.Y += 30;
                    }
                }

                if (player.FeetPosition.Y - pos.Y < Top) //Top limit
                {
                    CameraOffset.Y += player.FeetPosition.Y - pos.Y - Top;
                }
                if (player.FeetPosition.Y > Bottom) //Bottom limit
                {
                    CameraOffset.Y += player.FeetPosition.Y - Bottom;
                }

                // A constant upward shift: at Zoom 1.25 it is -200 / 2.5 = -80.
                CameraOffset.Y += -200 * (1 / (Zoom * 2));

                if (player.CurrentForm == Player.PlayerForm.human && GameInput.double_tap_waiting_frames > 0)
                {
                    // While a double tap is pending, the view leads 1.5 units per waiting frame in
                    // the facing direction.
                    CameraOffset.X += (1.5f * GameInput.double_tap_waiting_frames) * player.PlayerDirection;
                }


                if (!player.ObjectRoom.AllowFreeCam)
                {
                    if (!static_cam)
                    {
                        // The rail height at the look-ahead X, found as AnchorA.Y + slope * (x -
                        // AnchorA.X).
                        CenterPositionDestination = new Vector2(player.FeetPosition.X + ForwardScroll, AnchorA.Y + RoomRail.Y * (player.FeetPosition.X + ForwardScroll - AnchorA.X));
                    }
                }
                else
                {
                    // In free-cam rooms, a player more than 400 from both anchors is followed
                    // fully. Closer, k is the nearer distance divided by 400. At 100, k = 0.25, so
                    // Y is 25% rail height and 75% feet height.
                    if (Math.Min((player.FeetPosition - AnchorA).Length(), (player.FeetPosition - AnchorB).Length()) > 400)
                    {
                        CenterPositionDestination = new Vector2(player.FeetPosition.X + ForwardScroll, player.FeetPosition.Y);
                    }
                    else
                    {
                        float k = 1 - (400 - Math.Min((player.FeetPosition - AnchorA).Length(), (player.FeetPosition - AnchorB).Length())) / 400;
                        CenterPositionDestination = new Vector2(player.FeetPosition.X + ForwardScroll, k * (AnchorA.Y + RoomRail.Y * (player.FeetPosition.X + ForwardScroll - AnchorA.X)) + (1 - k) * (player.FeetPosition.Y));
                    }

                }

                // Tutorial rooms centre on the feet. Elsewhere, a fast jump or roll leads by twice
                // the X velocity and 100 below the feet.
                if(player.ObjectRoom is Tutorial)
                {
                    CenterPositionDestination = player.FeetPosition;
                }
                else if (Math.Abs(player.Velocity.X) > 70)
                {
                    if (player.CurrentState == Player.PlayerState.jump || player.CurrentState == Player.PlayerState.roll)
                    {
                        CenterPositionDestination = player.FeetPosition + new Vector2(player.Velocity.X * 2, 100);
                    }
                }
              

                // This is computed before the offset and shake are added, so it tracks the plain
                // target. At Zoom 1.25 the half-extent is (512, 288).
                TopLeftRailCameraPosition = CenterPositionDestination - 1f / Zoom * 0.5f * new Vector2(1280, 720);


                if (!static_cam)
                {
                    CenterPositionDestination += CameraOffset;
                }
                CenterPositionDestination += ScreenShake;

                // Shoot form uses a wider view.
                if(player.CurrentForm == Player.PlayerForm.shoot)
                {
                    RegularZoom = 1.1f;
                }
                else
                {
                    RegularZoom = 1.25f;
                }

                if(MenuManager.State == MenuManager.MenuState.closed)
                {
                    // Holding both inputs on the ground zooms in, with steps that shrink as Zoom
                    // rises. A pending double tap zooms in at half that rate. Otherwise the camera
                    // zooms out 5% per frame, or 10% while a menu is open.
                    if (GameInput.holdboth && player.IsOnGround(world) && !player.transition)
                    {
                        Zoom += 0.01f / Zoom;
                    }
                    else if (GameInput.double_tap_waiting_frames > 0 && player.IsOnGround(world) && !player.transition)
                    {
                        Zoom += 0.005f / Zoom;
                    }
                    else
                    {
                        if (Zoom > RegularZoom)
                        {
                            Zoom -= 0.05f * Zoom;
                        }
                    }
                }
                else
                {
                    if (Zoom > RegularZoom)
                    {
                        Zoom -= 0.1f * Zoom;
                    }
                }

                

                // Below the regular zoom, Zoom snaps to it when within 10% and otherwise grows
                // 10%.
                if (Zoom < RegularZoom && Zoom > RegularZoom - 0.1f * Zoom)
                {
                    Zoom = RegularZoom;
                }
                else if(Zoom < RegularZoom)
                {
                    Zoom += 0.1f * Zoom;
                }

                if (Math.Abs(player.Velocity.X) > 70)
                {
                    // The centre moves 40% of the way to the destination each frame when fast, and
                    // 20% otherwise.
                    CenterPosition = 0.1f * (6 * CenterPosition + 4 * CenterPositionDestination);
                }
                else
                {
                    CenterPosition = 0.1f * (8 * CenterPosition + 2 * CenterPositionDestination);
                }

                TopLeftCameraPosition = CenterPosition - 1f / Zoom * 0.5f * new Vector2(1280, 720);
            }
        }

        public static void Reset(Player player) 
        {
            // Snaps the centre to 30 above the feet. The destination, shake and zoom are left
            // unchanged.
            CenterPosition = new Vector2(player.FeetPosition.X, player.FeetPosition.Y - 30);
            CameraOffset = new Vector2(0, 0);
        }

        public static void Shake(Vector2 ShakeDirection)
        {
            ScreenShake = ShakeDirection;
        }
    }
}
