/*
 * A Tube that explodes shortly after being broken. Break starts exploding_timer, cuts gravity and
 * shows the exploding sprite, and Update advances the timer each frame. When the timer reaches 4,
 * Explose scatters glass, removes the tube, plays a blast sound and adds an Explosion just below
 * it.
 */
using Microsoft.Xna.Framework;

namespace MaskUp.Shared
{
    class ExplodingTube : Tube
    {
        public int exploding_timer;
        public int size;
        public ExplodingTube(Vector2 Spawn, Room ObjectRoom, int size=1) :
            base(Spawn, ObjectRoom, size)
        {
            this.size = size;
            if (size == 1)
                CurrentSprite = tube3;
            else
                CurrentSprite = tube4;
            CurrentSprite.opacity = 1f;
            exploding_timer = 0;
        }

        public override void Update(GameTime gameTime, World world, Player player)
        {
            // The timer only runs once Break has started it. player_hit is cleared on each of
            // those frames.
            if (exploding_timer > 0)
            {
                exploding_timer++;
                this.player_hit = false;
            }
            base.Update(gameTime, world, player);
            // Checked after base.Update: the timer is 1 at Break, then reaches 4 on the third
            // update after it.
            if (exploding_timer == 4)
                Explose();
        }

        public override void Break(Vector2 Projection)
        {
            // A second Break does not restart the timer, but it still reassigns the sprite.
            if (exploding_timer == 0)
            {
                exploding_timer = 1;
                Gravity = 0;
            }
            // A Hurtbox height of 150 selects exploding_tube3; any other height selects
            // exploding_tube4.
            if (HurtboxSize.Y == 150f)
                CurrentSprite = exploding_tube3;
            else
                CurrentSprite = exploding_tube4;
        }

        public void Explose()
        {
            Velocity.Y = 0;
            SpawnDebris(verre_debris, Vector2.Zero, 7, 1.1f, 13);
            ObjectRoom.RemovedStuff.Add(this);
            SoundEffectPlayer.Play(BombExplosionSound, 1, 0);
            // The Explosion is centred 30 below the feet. Its two sizes are the tube's Hurtbox
            // plus (140, 70) and plus (80, 80).
            ObjectRoom.NewStuff.Add(new Explosion(ObjectRoom, Hurtbox.Size.ToVector2() + new Vector2(140, 70), FeetPosition + new Vector2(0, 30), Hurtbox.Size.ToVector2() + new Vector2(80, 80)));
        }
    }
}
