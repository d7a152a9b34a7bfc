/*
 * Keeps a text message to show centred at a fixed screen height, and counts the frames since its
 * creation in a public counter.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using MaskUp.Shared;

namespace MaskUp.Shared
{
	public class CustomNotification
	{
		string NotificationText;
		Vector2 Position;

		public int frame_timer;

		public CustomNotification(string NotificationText)
		{
			this.NotificationText = NotificationText;
			// Centres the scaled text on (640, 150); a 200×40 measurement gives (605, 143). Draw
			// only reads Position.Y.
			this.Position = new Vector2(640, 150) - (MenuManager.ElnevoFont.MeasureString(NotificationText) * 0.5f * 0.35f);
		}

		public void Update(GameTime gameTime)
		{
			frame_timer++;
		}

		public void Draw(SpriteBatch spriteBatch)
		{
			Game1.StringCenterDraw(spriteBatch, NotificationText, MenuManager.ElnevoFont, Position.Y, Color.Black, 0.7f);
		}
	}
}
