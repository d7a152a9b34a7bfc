/*
 * Implements a shooting enemy driven by a four-state machine: idle, shoot, reload and knocked.
 * While idle it starts shooting once the player's hurtbox enters its view field. While shooting it
 * fires one bullet on each sprite frame event as long as ammunition lasts, and it goes to reload
 * when empty or when the player leaves view after a multiple of three shots. Reloading refills
 * twelve rounds when the reload animation ends. The view field is rebuilt after the state logic,
 * so the next update tests against the box for the current facing and position.
 */
namespace MaskUp.Shared
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using MaskGame;

    class ShootGuy : Ennemy
    {
        /// <summary>
        /// Frames the knocked state must last before it may return to idle.
        /// </summary>
        int wait_frames;
        int ammo;
        const int MAX_AMMO = 12;

        public ShootGuy(Vector2 Spawn, Room SpawnedRoom, int direction = -1) : base(SpawnedRoom, new Vector2(64, 100), Spawn, direction, 2)
        {
            ammo = MAX_AMMO;
            wait_frames = 100;
            walk_speed = 3.5f;
            ObjectRoom = SpawnedRoom;
            life = 2;
            this.FeetPosition = Spawn;
            this.idle = new Sprite(Ennemy.idle2);
            this.ground = new Sprite(Ennemy.ground2);
            this.reload = new Sprite(Ennemy.reload2);
            this.shoot = new Sprite(Ennemy.shoot2);
            this.hit_air = new Sprite(Ennemy.hit_air2);
            this.hitted = Ennemy.hitted1;
            Gravity = 1.3f;
            GroundFactor = .95f;
            WallBounceFactor = 1;
            this.direction = direction;
            this.enemyState = EnemyState.idle;
            this.CurrentSprite = idle;
            this.life_value = HUMAN_VALUE;
        }

        public override void Update(GameTime gameTime, World world, Player player)
        {
            // Cleared on every update; this class itself never sets an attack hitbox.
            this.Hitbox = Rectangle.Empty;
            this.previousEnemyState = this.enemyState;
            switch (this.enemyState)
            {
                case EnemyState.shoot:
                    GroundFactor = .5f;
                    if (!player.Hurtbox.Intersects(ViewField))
                    {
                        // With 12 rounds nothing happens here. After three shots (9 left) or six
                        // (6 left), losing sight of the player starts an early reload.
                        if (ammo % 3 == 0 && ammo != MAX_AMMO)
                            this.enemyState = EnemyState.reload;
                    }
                    if(CurrentSprite.frame_event == 1 && ammo > 0)
                    {
                        ammo --;
                        SoundEffectPlayer.Play(bullet);
                        // The bullet spawns 60 units ahead of the feet and 67 up, moving 30 units
                        // per update in the facing direction. The shot pushes the enemy backward
                        // and upward.
                        this.ObjectRoom.NewStuff.Add(new Bullet(ObjectRoom, (FeetPosition + new Vector2(direction * 60, -67)), new Vector2(direction * 30,0), this));
                        this.ApplyForce(new Vector2(-direction * 3.5f, -2));
                    }
                    if(ammo == 0)
                    {
                        this.enemyState = EnemyState.reload;
                    }
                    break;
                case EnemyState.idle:
                    GroundFactor = .9f;
                    if (player.Hurtbox.Intersects(ViewField))
                    {
                        this.enemyState = EnemyState.shoot;
                        SoundEffectPlayer.Play(noticed1);
                        
                    }
                    break;
                case EnemyState.knocked:
                    GroundFactor = .9f;
                    // Leaves knocked only once grounded, with horizontal speed under 1 and more
                    // than wait_frames (100) sprite frames played.
                    if (IsOnGround(world) && this.Velocity.X * this.Velocity.X < 1 && this.SpriteFrames > wait_frames)
                    {
                        this.enemyState = EnemyState.idle;
                    }
                    break;
                case EnemyState.reload:
                    if (CurrentSprite.isOver)
                    {
                        ammo = MAX_AMMO;
                        this.enemyState = EnemyState.idle;
                    }
                        
                    break;


            }
            // The view field is 500 wide and 160 tall, starting 125 above the feet. Facing left it
            // spans X-500 to X, and facing right it spans X to X+500.
            if (direction == -1)
            {
                ViewField = new Rectangle((int)this.FeetPosition.X + (direction * 500), (int)this.FeetPosition.Y - 125, 500, 160);
            }
            else
            {
                ViewField = new Rectangle((int)this.FeetPosition.X, (int)this.FeetPosition.Y - 125, 500, 160);

            }
            base.Update(gameTime, world, player);
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
        }

        public override void DecideSprite(World world)
        {
            base.DecideSprite(world);
        }
        public override void OnDeath(World world)
        {
            // Slot 1 of the kill counter is used for this enemy type.
            world.EnnemiesKilled[1] += 1;
        }
    }
}
