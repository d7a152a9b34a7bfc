/*
 * A room object that, once the player comes within 300 units, emits 16 JuiceParticle objects, one
 * every 13 frames with a sound; base physics runs only when gravity is enabled.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace MaskUp.Shared
{
    internal class HighScoreMachine : PhysicalObject
    {
        int money_given;
        int cooldown;
        public HighScoreMachine(Vector2 Spawn, Room ObjectRoom, bool gravity_affected = false) : base(ObjectRoom, new Vector2(70, 200), Spawn, false)
        {
            CurrentSprite = HighScoreMachineSprite;
            money_given = 0;
            if (gravity_affected)
            {
                Gravity = 1;
            }
        }
        public override void Update(GameTime gameTime, World world, Player player)
        {
            CurrentSprite.UpdateFrame(gameTime);
            if(cooldown > 0){cooldown -= 1;}
            // Distances are compared squared to avoid a square root; once emission has started, it
            // continues even if the player walks away.
            if (((player.FeetPosition - FeetPosition).LengthSquared() < 300 * 300) || money_given > 0)
            {
                if(money_given < 16 && cooldown == 0)
                {
                    ObjectRoom.NewStuff.Add(new JuiceParticle(FeetPosition+new Vector2(0, -40), new Vector2(-1, -0.5f), ObjectRoom, 1));
                    money_given += 1;
                    cooldown = 13;
                    SoundEffectPlayer.Play(RespawnSound, 0.5f, 0.2f);
                }
            }
            // A Gravity of exactly 1 marks the machine as falling.
            if(Gravity == 1)
            {
                base.Update(gameTime, world, player);
            }
        }
    }
}
