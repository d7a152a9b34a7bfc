/*
 * Human patrol enemy: its Update runs idle and walk timers, wall turning, player detection and a
 * charging attack, then calls the base Update for contact, movement and sprite selection. Idle and
 * walk alternate whenever SpriteFrames passes wait_frames, and each switch sets a new wait_frames.
 * Once the player's hurtbox enters the view rectangle ahead, it plays noticed1, walks faster, and
 * lunges when the player reaches the short attack rectangle. Its deaths are tallied in slot 0 of
 * the world's EnnemiesKilled.
 */
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MaskUp.Shared
{
    class EnnemyGuy : Ennemy
    {
        /// <summary>
        /// Threshold on SpriteFrames for leaving idle or walk; replaced at each switch.
        /// </summary>
        int wait_frames;
        /// <summary>
        /// Keeps the guy idle until it first notices the player.
        /// </summary>
        bool start_idle;
        /// <summary>
        /// Life 2, damage 35 and juice 1 go to the base; HurtboxSize repeats the size passed there.
        /// </summary>
        public EnnemyGuy(Vector2 Spawn, Room SpawnedRoom, bool startidle = false, int facing_direction = -1) : base(SpawnedRoom, new Vector2(64f, 100f), Spawn, facing_direction, 2, 35f, 1f)
        {
            start_idle = startidle;
            wait_frames = 100;
            walk_speed = 3.5f;
            FeetPosition = Spawn;
            HurtboxSize = new Vector2(64f, 100f);
            // Each guy gets its own Sprite objects built from the static templates filled by
            // LoadContent.
            idle = new Sprite(idle1);
            walk = new Sprite(walk1);
            slide = new Sprite(slide1);
            ground = new Sprite(ground1);
            attack = new Sprite(attack1);
            hit_air = new Sprite(hit_air1);
            hitted = hitted1;
            Gravity = 1.3f;
            GroundFactor = 0.95f;
            life_value = HUMAN_VALUE;
            WallBounceFactor = 1f;
            enemyState = EnemyState.idle;
            CurrentSprite = idle;
        }
        
        public override void Update(GameTime gameTime, World world, Player player)
        {
            // Cleared before the base Update runs its contact checks; the base refills it from the
            // Hurtbox only after those checks and movement.
            Hitbox = Rectangle.Empty;
            // Lets the attack section see that the attack was active at the start of this update.
            previousEnemyState = enemyState;
            switch (enemyState)
            {
                case EnemyState.idle:
                    // walk after a few frames
                    if (SpriteFrames > wait_frames && !start_idle)
                    {
                        enemyState = EnemyState.walk;
                        wait_frames = r.Next(80 * 2, 500);
                    }
                    break;
                case EnemyState.walk:
                    // turn around when it hits the wall
                    if (world.CheckCollision(Hurtbox, new Vector2(direction * 10, 0), false))
                    {
                        // The probe checks 10 units ahead in the facing direction.
                        direction = direction * -1;
                    }

                    // walk a few frames
                    if (SpriteFrames > wait_frames)
                    {
                        enemyState = EnemyState.idle;
                        wait_frames = r.Next(80, 110 * 2);
                    }
                    break;
            }

            #region VIEW_FIELD
            // A noticed guy walks faster: walk_speed 10 lets the base push until |Velocity.X|
            // passes about 3.16, against about 1.87 at 3.5.
            if (playernoticed)
            {
                walk_speed = 10f;
            }
            else
            {
                walk_speed = 3.5f;
            }
            //define the ennemy view field
            if (direction == -1)
            {
                // A 500-wide field ahead of the feet, from 125 above them to 35 below; facing -1
                // at x=1000 covers 500 to 1000, facing 1 covers 1000 to 1500.
                ViewField = new Rectangle((int)FeetPosition.X + direction * 500, (int)FeetPosition.Y - 125, 500, 160);
            }
            else
            {
                ViewField = new Rectangle((int)FeetPosition.X, (int)FeetPosition.Y - 125, 500, 160);
            }
            if (direction == -1)
            {
                // A 100 by 100 box ahead of the feet, sitting on the feet line.
                AttackRange = new Rectangle((int)FeetPosition.X + direction * 100, (int)FeetPosition.Y - 100, 100, 100);
            }
            else
            {
                AttackRange = new Rectangle((int)FeetPosition.X, (int)FeetPosition.Y - 100, 100, 100);
            }
            // Detection runs only from idle or walk, so an attacking or knocked guy ignores the
            // view field.
            if (enemyState == EnemyState.idle || enemyState == EnemyState.walk)
            {
                //stop waiting when the player is in its field of view
                if (player.Hurtbox.Intersects(this.ViewField))
                {
                    enemyState = EnemyState.walk;
                }
                //saying bruh, only once
                if (player.Hurtbox.Intersects(this.ViewField) && !playernoticed)
                {
                    // The first sighting ends start_idle for good; noticed1 plays again only after
                    // the player has left the view.
                    start_idle = false;
                    SoundEffectPlayer.Play(noticed1, 1f, 0f);
                    playernoticed = true;
                    enemyState = EnemyState.walk;
                }
                //stop saying bruh
                if (!player.Hurtbox.Intersects(this.ViewField) && playernoticed)
                {
                    playernoticed = false;
                }
                //attack if the player is too close
                if (playernoticed && player.Hurtbox.Intersects(AttackRange))
                {
                    // Wind-up push away from the facing direction, before the attack animation's
                    // frame event drives it forward.
                    ApplyForce(new Vector2(-5 * direction, 0f));
                    enemyState = EnemyState.attack;
                    SoundEffectPlayer.Play(charge1, 1f, 0f);
                    
                }
            }
            #endregion
            #region ATTACK
            //make sure to hit and do other things when the attack animation is finished
            if (previousEnemyState == EnemyState.attack && CurrentSprite.frame_event == 2)
            {
                // Frame event 2 of the attack sprite is the strike: hitted1 plays and a forward
                // force of 10.5 lunges the guy.
                SoundEffectPlayer.Play(hitted1, 1f, 0f);
                ApplyForce(new Vector2(direction * 10.5f, 0f));
            }
            // Returns to idle once the attack sprite finishes; a hit during the attack has already
            // switched the state to knocked, so this is skipped.
            if (enemyState == EnemyState.attack && CurrentSprite.isOver == true)
            {
                enemyState = EnemyState.idle;
            }
            #endregion
            base.Update(gameTime, world, player);
        }
        public override void OnDeath(World world)
        {
            // Slot 0 counts this enemy type.
            world.EnnemiesKilled[0] += 1;
        }
        public override void DecideSprite(World world)
        {
            switch (enemyState)
            {
                case EnemyState.idle:
                    CurrentSprite = idle;
                    break;
                case EnemyState.walk:
                    CurrentSprite = walk;
                    break;
                case EnemyState.attack:
                    CurrentSprite = attack;
                    break;
                case EnemyState.knocked:
                    // if not in the ground
                    if (!this.IsOnGround(world))
                    {
                        CurrentSprite = hit_air;
                        break;
                    }
                    // if going too fast
                    if ((Velocity.X * Velocity.X) > 2f)
                    {
                        // Slides while |Velocity.X| exceeds about 1.41, i.e. squared speed above
                        // 2.
                        CurrentSprite = slide;
                        break;
                    }
                    // if nothing else
                    CurrentSprite = ground;
                    break;
            }
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
        }
    }
}
