/*
 * Defines the game's masks and the unlocking of them. LoadContent cuts one shared texture atlas
 * into per-mask sprites held in static fields. The Mask constructor maps a numeric ID from 0 to 71
 * onto one of those sprites, plus an offset vector and a display index. LoadContent must run
 * before any Mask is built or UnlockMask is called, because the sprites, the unlock sound and the
 * game service all stay null until then. On a first unlock, UnlockMask notifies the player, plays
 * the sound and reports an achievement; on every call it records the unlock, saves, and sets the
 * player's mask sprite to that mask's sprite.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using MaskGame;
using Microsoft.Xna.Framework.Audio;

namespace MaskUp.Shared
{
	/// <summary>
	/// Each instance is a lightweight view of one mask ID. The heavy data (textures and sound)
	/// lives in static fields shared by all instances, so building many Mask objects costs only a
	/// few field assignments.
	/// </summary>
	public class Mask
	{
		/// <summary>
		/// Holds a reference to one of the static sprites chosen by the constructor. It stays null
		/// if the ID matches no case, or if LoadContent has not run yet.
		/// </summary>
		public Sprite sprite;
		/// <summary>
		/// Per-mask shift vector set by the constructor. Most components are small non-negative
		/// integers, but a few IDs (58, 59, 63, 68) use negative values, so code that applies it
		/// must not assume a positive direction.
		/// </summary>
		public Vector2 MaskOffset;
		public int ID;
		/// <summary>
		/// Values set by the constructor fall in 0 to 23 and are reused across IDs (for example 0
		/// is given to IDs 0, 32 and 51), so a DisplayIndex alone cannot identify a mask.
		/// </summary>
		public int DisplayIndex;
		public string clue;
		public string description;

		/// <summary>
		/// The private static sprites below are filled once by LoadContent and shared by every Mask
		/// instance. Outside code reaches them only through a Mask's sprite field.
		/// </summary>
		static Sprite regular_mask;

		static Sprite bear_mask;

		static Sprite dog_mask;

		static Sprite tear_mask;

		static Sprite dirt_mask;

		static Sprite red_mask;

		static Sprite paix_mask;

		static Sprite sleep_mask;

		static Sprite stoplight_mask;

		static Sprite lab_mask;

		static Sprite plant_mask;

		static Sprite demon_mask;

		static Sprite vener_mask;

		static Sprite heart_mask;

		static Sprite arrow_mask;

		static Sprite sugar_mask;

		static Sprite body_mask;

		static Sprite scarlet_mask;

		static Sprite dino_mask;

		static Sprite casquette_mask;

		static Sprite book_mask;

		static Sprite lucky_mask;

		static Sprite neutral_mask;

		static Sprite tiger_mask;

		static Sprite fish_mask;

		static Sprite guy_mask;

		static Sprite gun_mask;

		static Sprite dog2_mask;

		static Sprite heartguy_mask;

		static Sprite drone_mask;

		static Sprite bigdog_mask;

		static Sprite ring_mask;

		static Sprite wood_mask;

		static Sprite painting_mask;

		static Sprite bird_mask;

		static Sprite neon_mask;

		static Sprite gong_mask;

		static Sprite dodo_mask;

		static Sprite stone_mask;

		static Sprite lust_mask;

		static Sprite marble_mask;

		static Sprite sheet_mask;

		static Sprite samurai_mask;

		static Sprite triangle_mask;

		static Sprite alien_mask;

		static Sprite purgatoire_mask;

		static Sprite angel_mask;

		static Sprite bomb_mask;

		static Sprite fox_mask;

		static Sprite beast_mask;

		static Sprite fishbone_mask;

		static Sprite slug_mask;

		static Sprite corrupt_mask;

		static Sprite uncorrupt_mask;

		static Sprite money_mask;

		static Sprite tri_mask;

		static Sprite neon_mask2;

		static Sprite reverse_mask;

		static Sprite nose_mask;

		static Sprite sword_mask;

		static Sprite bottle_mask;

		static Sprite cloth_mask;

		static Sprite maskuprage_mask;

		static Sprite onion_mask;

		static Sprite flower_mask;

		static Sprite staff_mask;

		static Sprite co_mask;

		static Sprite fire_mask;

		static Sprite what_mask;

		static Sprite happy_mask;

		/// <summary>
		/// Unlike most mask sprites, this one is public, so other code can read it directly without
		/// constructing a Mask for ID 71.
		/// </summary>
		public static Sprite fox2_mask;

		/// <summary>
		/// Loaded once in LoadContent and played by UnlockMask only when a mask is unlocked for the
		/// first time.
		/// </summary>
		public static SoundEffect NewMaskSound;

		/// <summary>
		/// Public so other code can show this sprite directly. The constructor also assigns it to
		/// ID 1.
		/// </summary>
		public static Sprite unknown_mask;

		/// <summary>
		/// Must be called once before constructing masks, since the constructor copies references
		/// out of the static fields and would otherwise store nulls. Calling it again replaces
		/// every static sprite, the sound and the service, but Mask instances built earlier keep
		/// the sprite references they already hold.
		/// </summary>
		public static void LoadContent(ContentManager Content, IGameService Service)
		{
			// Every mask sprite below is a region of this single texture, so the atlas is loaded
			// only once however many masks exist.
			var mask_sheet = Content.Load<Texture2D>("masks_atlas");
			// Rectangles are (x, y, width, height) in atlas pixels. For example (1, 1, 39, 107)
			// starts one pixel in from the top-left corner and spans columns 1 to 39 and rows 1 to
			// 107. Changing the atlas image means these coordinates must be updated to match, or
			// sprites will show the wrong region.
			var lucky_mask_rect = new Rectangle(1, 1, 39, 107);
			var onion_mask_rect = new Rectangle(42, 1, 69, 80);
			var body_mask_rect = new Rectangle(1, 110, 36, 77);
			var scarlet_mask_rect = new Rectangle(39, 110, 37, 76);
			var plant_mask_rect = new Rectangle(113, 1, 73, 67);
			var cloth_mask_rect = new Rectangle(113, 70, 47, 72);
			var uncorrupt_mask_rect = new Rectangle(188, 1, 72, 68);
			var tri_mask_rect = new Rectangle(162, 71, 72, 58);
			var flower_mask_rect = new Rectangle(1, 189, 45, 69);
			var corrupt_mask_rect = new Rectangle(48, 188, 62, 67);
			var beast_mask_rect = new Rectangle(162, 131, 67, 67);
			var arrow_mask_rect = new Rectangle(1, 260, 58, 67);
			var fire_mask_rect = new Rectangle(61, 257, 60, 67);
			var sugar_mask_rect = new Rectangle(123, 200, 54, 66);
			var samurai_mask_rect = new Rectangle(179, 200, 58, 66);
			var paix_mask_rect = new Rectangle(262, 1, 46, 66);
			var drone_mask_rect = new Rectangle(231, 131, 48, 66);
			var demon_mask_rect = new Rectangle(239, 199, 54, 65);
			var bigdog_mask_rect = new Rectangle(239, 266, 64, 60);
			var lab_mask_rect = new Rectangle(310, 1, 45, 63);
			var book_mask_rect = new Rectangle(295, 69, 59, 63);
			var what_mask_rect = new Rectangle(123, 268, 62, 56);
			var alien_mask_rect = new Rectangle(281, 134, 34, 62);
			var slug_mask_rect = new Rectangle(305, 198, 47, 61);
			var staff_mask_rect = new Rectangle(1, 329, 59, 61);
			var fishbone_mask_rect = new Rectangle(187, 268, 50, 59);
			var bird_mask_rect = new Rectangle(62, 329, 41, 59);
			var painting_mask_rect = new Rectangle(236, 71, 44, 58);
			var lust_mask_rect = new Rectangle(105, 329, 58, 51);
			var wood_mask_rect = new Rectangle(305, 261, 49, 56);
			var bottle_mask_rect = new Rectangle(165, 329, 55, 56);
			var stoplight_mask_rect = new Rectangle(305, 319, 50, 56);
			var reverse_mask_rect = new Rectangle(317, 134, 34, 56);
			var heartguy_mask_rect = new Rectangle(239, 328, 55, 51);
			var tiger_mask_rect = new Rectangle(357, 1, 55, 46);
			var fox_mask_rect = new Rectangle(112, 144, 38, 54);
			var triangle_mask_rect = new Rectangle(353, 134, 46, 54);
			var gun_mask_rect = new Rectangle(357, 49, 54, 51);
			var dino_mask_rect = new Rectangle(357, 190, 54, 53);
			var dodo_mask_rect = new Rectangle(357, 245, 54, 43);
			var happy_mask_rect = new Rectangle(357, 290, 54, 48);
			var fish_mask_rect = new Rectangle(357, 340, 54, 49);
			var neutral_mask_rect = new Rectangle(1, 392, 52, 54);
			var fox2_mask_rect = new Rectangle(55, 392, 38, 54);
			var dog2_mask_rect = new Rectangle(105, 382, 53, 50);
			var neon_mask_rect = new Rectangle(160, 391, 35, 53);
			var sword_mask_rect = new Rectangle(197, 391, 51, 53);
			var casquette_mask_rect = new Rectangle(296, 377, 53, 35);
			var marble_mask_rect = new Rectangle(351, 391, 40, 53);
			var dog_mask_rect = new Rectangle(414, 1, 53, 50);
			var maskuprage_mask_rect = new Rectangle(393, 391, 48, 52);
			var stone_mask_rect = new Rectangle(78, 83, 33, 52);
			var purgatoire_mask_rect = new Rectangle(413, 53, 47, 51);
			var tear_mask_rect = new Rectangle(250, 381, 34, 51);
			var guy_mask_rect = new Rectangle(413, 106, 34, 51);
			var regular_mask_rect = new Rectangle(413, 159, 34, 51);
			var ring_mask_rect = new Rectangle(413, 212, 34, 51);
			var unknown_mask_rect = new Rectangle(413, 265, 34, 51);
			var neon_mask2_rect = new Rectangle( 413, 318, 35, 50);
			var sleep_mask_rect = new Rectangle(1, 448, 50, 45);
			var dirt_mask_rect = new Rectangle(95, 434, 35, 50);
			var money_mask_rect = new Rectangle(250, 434, 46, 50);
			var bear_mask_rect = new Rectangle(298, 414, 50, 49);
			var angel_mask_rect = new Rectangle(469, 1, 47, 50);
			var gong_mask_rect = new Rectangle(462, 53, 46, 50);
			var bomb_mask_rect = new Rectangle(462, 105, 39, 50);
			var heart_mask_rect = new Rectangle(450, 157, 48, 49);
			var vener_mask_rect = new Rectangle(393, 445, 47, 48);
			var nose_mask_rect = new Rectangle(442, 445, 41, 48);
			var sheet_mask_rect = new Rectangle(132, 446, 34, 47);
			var red_mask_rect = new Rectangle(350, 446, 35, 46);
			var co_mask_rect = new Rectangle(53, 448, 39, 41);

			// Each sprite pairs the shared atlas texture with its own source rectangle. The order
			// of these assignments does not matter, because no sprite depends on another.
			lucky_mask = new Sprite(mask_sheet, lucky_mask_rect);
			onion_mask = new Sprite(mask_sheet, onion_mask_rect);
			body_mask = new Sprite(mask_sheet, body_mask_rect);
			scarlet_mask = new Sprite(mask_sheet, scarlet_mask_rect);
			plant_mask = new Sprite(mask_sheet, plant_mask_rect);
			cloth_mask = new Sprite(mask_sheet, cloth_mask_rect);
			uncorrupt_mask = new Sprite(mask_sheet, uncorrupt_mask_rect);
			tri_mask = new Sprite(mask_sheet, tri_mask_rect);
			flower_mask = new Sprite(mask_sheet, flower_mask_rect);
			corrupt_mask = new Sprite(mask_sheet, corrupt_mask_rect);
			beast_mask = new Sprite(mask_sheet, beast_mask_rect);
			arrow_mask = new Sprite(mask_sheet, arrow_mask_rect);
			fire_mask = new Sprite(mask_sheet, fire_mask_rect);
			sugar_mask = new Sprite(mask_sheet, sugar_mask_rect);
			samurai_mask = new Sprite(mask_sheet, samurai_mask_rect);
			paix_mask = new Sprite(mask_sheet, paix_mask_rect);
			drone_mask = new Sprite(mask_sheet, drone_mask_rect);
			demon_mask = new Sprite(mask_sheet, demon_mask_rect);
			bigdog_mask = new Sprite(mask_sheet, bigdog_mask_rect);
			lab_mask = new Sprite(mask_sheet, lab_mask_rect);
			book_mask = new Sprite(mask_sheet, book_mask_rect);
			what_mask = new Sprite(mask_sheet, what_mask_rect);
			alien_mask = new Sprite(mask_sheet, alien_mask_rect);
			slug_mask = new Sprite(mask_sheet, slug_mask_rect);
			staff_mask = new Sprite(mask_sheet, staff_mask_rect);
			fishbone_mask = new Sprite(mask_sheet, fishbone_mask_rect);
			bird_mask = new Sprite(mask_sheet, bird_mask_rect);
			painting_mask = new Sprite(mask_sheet, painting_mask_rect);
			lust_mask = new Sprite(mask_sheet, lust_mask_rect);
			wood_mask = new Sprite(mask_sheet, wood_mask_rect);
			bottle_mask = new Sprite(mask_sheet, bottle_mask_rect);
			stoplight_mask = new Sprite(mask_sheet, stoplight_mask_rect);
			reverse_mask = new Sprite(mask_sheet, reverse_mask_rect);
			heartguy_mask = new Sprite(mask_sheet, heartguy_mask_rect);
			tiger_mask = new Sprite(mask_sheet, tiger_mask_rect);
			fox_mask = new Sprite(mask_sheet, fox_mask_rect);
			triangle_mask = new Sprite(mask_sheet, triangle_mask_rect);
			gun_mask = new Sprite(mask_sheet, gun_mask_rect);
			dino_mask = new Sprite(mask_sheet, dino_mask_rect);
			dodo_mask = new Sprite(mask_sheet, dodo_mask_rect);
			happy_mask = new Sprite(mask_sheet, happy_mask_rect);
			fish_mask = new Sprite(mask_sheet, fish_mask_rect);
			neutral_mask = new Sprite(mask_sheet, neutral_mask_rect);
			fox2_mask = new Sprite(mask_sheet, fox2_mask_rect);
			dog2_mask = new Sprite(mask_sheet, dog2_mask_rect);
			neon_mask = new Sprite(mask_sheet, neon_mask_rect);
			sword_mask = new Sprite(mask_sheet, sword_mask_rect);
			casquette_mask = new Sprite(mask_sheet, casquette_mask_rect);
			marble_mask = new Sprite(mask_sheet, marble_mask_rect);
			dog_mask = new Sprite(mask_sheet, dog_mask_rect);
			maskuprage_mask = new Sprite(mask_sheet, maskuprage_mask_rect);
			stone_mask = new Sprite(mask_sheet, stone_mask_rect);
			purgatoire_mask = new Sprite(mask_sheet, purgatoire_mask_rect);
			tear_mask = new Sprite(mask_sheet, tear_mask_rect);
			guy_mask = new Sprite(mask_sheet, guy_mask_rect);
			regular_mask = new Sprite(mask_sheet, regular_mask_rect);
			ring_mask = new Sprite(mask_sheet, ring_mask_rect);
			unknown_mask = new Sprite(mask_sheet, unknown_mask_rect);
			neon_mask2 = new Sprite(mask_sheet, neon_mask2_rect);
			sleep_mask = new Sprite(mask_sheet, sleep_mask_rect);
			dirt_mask = new Sprite(mask_sheet, dirt_mask_rect);
			money_mask = new Sprite(mask_sheet, money_mask_rect);
			bear_mask = new Sprite(mask_sheet, bear_mask_rect);
			angel_mask = new Sprite(mask_sheet, angel_mask_rect);
			gong_mask = new Sprite(mask_sheet, gong_mask_rect);
			bomb_mask = new Sprite(mask_sheet, bomb_mask_rect);
			heart_mask = new Sprite(mask_sheet, heart_mask_rect);
			vener_mask = new Sprite(mask_sheet, vener_mask_rect);
			nose_mask = new Sprite(mask_sheet, nose_mask_rect);
			sheet_mask = new Sprite(mask_sheet, sheet_mask_rect);
			red_mask = new Sprite(mask_sheet, red_mask_rect);
			co_mask = new Sprite(mask_sheet, co_mask_rect);

			// Loaded from the same ContentManager as the atlas, so its lifetime follows that
			// manager.
			NewMaskSound = Content.Load<SoundEffect>("new_mask");
			// Stored statically so the static UnlockMask can report achievements without being
			// given a service.
			Mask.Service = Service;
		}

		/// <summary>
		/// Selects the sprite, offset and display index for the given ID from a fixed table. IDs 0
		/// to 71 each have exactly one case. Any other value, negative or too large, falls through
		/// with no match: sprite stays null, MaskOffset stays Vector2.Zero and DisplayIndex stays
		/// 0, and no exception is thrown.
		/// </summary>
		public Mask(int ID)
		{
			this.ID = ID;
			// Each case sets all three fields, so adding a mask means adding a case here, a sprite
			// field and rectangle in LoadContent, and raising masks_number.
			switch ((int)ID)
			{
				// ID 0 uses the sprite named regular_mask with no offset and the first display
				// index.
				case 0:
					this.sprite = regular_mask;
					this.MaskOffset = Vector2.Zero;
					this.DisplayIndex = 0;
					break;
				// ID 1 uses the same unknown_mask sprite that is exposed publicly.
				case 1:
					this.sprite = unknown_mask;
					this.MaskOffset = Vector2.Zero;
					this.DisplayIndex = 2;
					break;
				case 2:
					this.sprite = bear_mask;
					this.MaskOffset = new Vector2(10, 0);
					this.DisplayIndex = 3;
					break;
				case 3:
					this.sprite = tear_mask;
					this.MaskOffset = Vector2.Zero;
					this.DisplayIndex = 1;
					break;
				case 4:
					this.sprite = dog_mask;
					this.MaskOffset = new Vector2(10, 0);
					this.DisplayIndex = 8;
					break;
				case 5:
					this.sprite = dirt_mask;
					this.MaskOffset = new Vector2(0, 0);
					this.DisplayIndex = 5;
					break;
				case 6:
					this.sprite = paix_mask;
					this.MaskOffset = new Vector2(5, 7);
					this.DisplayIndex = 10;
					break;
				case 7:
					this.sprite = sleep_mask;
					this.MaskOffset = new Vector2(12, 0);
					this.DisplayIndex = 4;
					break;
				case 8:
					this.sprite = red_mask;
					this.MaskOffset = new Vector2(0, 0);
					this.DisplayIndex = 12;
					break;
				case 9:
					this.sprite = lab_mask;
					this.MaskOffset = new Vector2(5, 10);
					this.DisplayIndex = 13;
					break;
				case 10:
					this.sprite = plant_mask;
					this.MaskOffset = new Vector2(17, 15);
					this.DisplayIndex = 14;
					break;
				case 11:
					this.sprite = stoplight_mask;
					this.MaskOffset = new Vector2(3, 0);
					this.DisplayIndex = 15;
					break;
				case 12:
					this.sprite = demon_mask;
					this.MaskOffset = new Vector2(0, 13);
					this.DisplayIndex = 23;
					break;
				case 13:
					this.sprite = vener_mask;
					this.MaskOffset = new Vector2(4, 0);
					this.DisplayIndex = 16;
					break;
				case 14:
					this.sprite = heart_mask;
					this.MaskOffset = new Vector2(8, 0);
					this.DisplayIndex = 11;
					break;
				case 15:
					this.sprite = arrow_mask;
					this.MaskOffset = new Vector2(3, 12);
					this.DisplayIndex = 7;
					break;
				case 16:
					this.sprite = body_mask;
					this.MaskOffset = new Vector2(0, 0);
					this.DisplayIndex = 17;
					break;
				case 17:
					this.sprite = sugar_mask;
					this.MaskOffset = new Vector2(0, 3);
					this.DisplayIndex = 6;
					break;
				case 18:
					this.sprite = scarlet_mask;
					this.MaskOffset = new Vector2(0, 13);
					this.DisplayIndex = 18;
					break;
				case 19:
					this.sprite = dino_mask;
					this.MaskOffset = new Vector2(2, 3);
					this.DisplayIndex = 19;
					break;
				case 20:
					this.sprite = casquette_mask;
					this.MaskOffset = new Vector2(15, 10);
					this.DisplayIndex = 20;
					break;
				case 21:
					this.sprite = book_mask;
					this.MaskOffset = new Vector2(16, 12);
					this.DisplayIndex = 21;
					break;
				case 22:
					this.sprite = lucky_mask;
					this.MaskOffset = new Vector2(0, 1);
					this.DisplayIndex = 22;
					break;
				case 23:
					this.sprite = neutral_mask;
					this.MaskOffset = new Vector2(10, 3);
					this.DisplayIndex = 9;
					break;
				case 24:
					this.sprite = tiger_mask;
					this.MaskOffset = new Vector2(14, 0);
					this.DisplayIndex = 4;
					break;
				case 25:
					this.sprite = fish_mask;
					this.MaskOffset = new Vector2(10, 0);
					this.DisplayIndex = 6;
					break;
				case 26:
					this.sprite = guy_mask;
					this.MaskOffset = new Vector2(0, 0);
					this.DisplayIndex = 8;
					break;
				case 27:
					this.sprite = gun_mask;
					this.MaskOffset = new Vector2(0, 0);
					this.DisplayIndex = 9;
					break;
				case 28:
					this.sprite = dog2_mask;
					this.MaskOffset = new Vector2(10, 0);
					this.DisplayIndex = 10;
					break;
				case 29:
					this.sprite = heartguy_mask;
					this.MaskOffset = new Vector2(10, 0);
					this.DisplayIndex = 11;
					break;
				case 30:
					this.sprite = drone_mask;
					this.MaskOffset = new Vector2(7, 17);
					this.DisplayIndex = 12;
					break;
				case 31:
					this.sprite = bigdog_mask;
					this.MaskOffset = new Vector2(0, 0);
					this.DisplayIndex = 13;
					break;
				case 32:
					this.sprite = reverse_mask;
					this.MaskOffset = new Vector2(0, 0);
					this.DisplayIndex = 0;
					break;
				case 33:
					this.sprite = wood_mask;
					this.MaskOffset = new Vector2(8, 0);
					this.DisplayIndex = 1;
					break;
				case 34:
					this.sprite = neon_mask;
					this.MaskOffset = new Vector2(0, 0);
					this.DisplayIndex = 3;
					break;
				case 35:
					this.sprite = stone_mask;
					this.MaskOffset = new Vector2(1, 1);
					this.DisplayIndex = 2;
					break;
				case 36:
					this.sprite = painting_mask;
					this.MaskOffset = new Vector2(4, 3);
					this.DisplayIndex = 7;
					break;
				case 37:
					this.sprite = ring_mask;
					this.MaskOffset = new Vector2(0, 0);
					this.DisplayIndex = 22;
					break;
				case 38:
					this.sprite = gong_mask;
					this.MaskOffset = new Vector2(8, 0);
					this.DisplayIndex = 17;
					break;
				case 39:
					this.sprite = bird_mask;
					this.MaskOffset = new Vector2(0, 0);
					this.DisplayIndex = 5;
					break;
				case 40:
					this.sprite = dodo_mask;
					this.MaskOffset = new Vector2(0, 1);
					this.DisplayIndex = 16;
					break;
				case 41:
					this.sprite = lust_mask;
					this.MaskOffset = new Vector2(14, 2);
					this.DisplayIndex = 14;
					break;
				case 42:
					this.sprite = marble_mask;
					this.MaskOffset = new Vector2(2, 2);
					this.DisplayIndex = 15;
					break;
				case 43:
					this.sprite = sheet_mask;
					this.MaskOffset = new Vector2(1, 1);
					this.DisplayIndex = 18;
					break;
				case 44:
					this.sprite = samurai_mask;
					this.MaskOffset = new Vector2(16, 19);
					this.DisplayIndex = 20;
					break;
				case 45:
					this.sprite = triangle_mask;
					this.MaskOffset = new Vector2(10, 6);
					this.DisplayIndex = 21;
					break;
				// ID 46 sets DisplayIndex 19, a value also used by IDs 19 and 52.
				case 46:
					this.sprite = alien_mask;
					this.MaskOffset = new Vector2(1, 9);
					this.DisplayIndex = 19;
					break;
				case 47:
					this.sprite = purgatoire_mask;
					this.MaskOffset = new Vector2(0, 0);
					this.DisplayIndex = 23;
					break;
				case 48:
					this.sprite = angel_mask;
					this.MaskOffset = new Vector2(7, 1);
					this.DisplayIndex = 23;
					break;
				case 49:
					this.sprite = bomb_mask;
					this.MaskOffset = new Vector2(2, 2);
					this.DisplayIndex = 20;
					break;
				case 50:
					this.sprite = beast_mask;
					this.MaskOffset = new Vector2(18, 8);
					this.DisplayIndex = 3;
					break;
				case 51:
					this.sprite = fox_mask;
					this.MaskOffset = new Vector2(2, 2);
					this.DisplayIndex = 0;
					break;
				case 52:
					this.sprite = slug_mask;
					this.MaskOffset = new Vector2(6, 13);
					this.DisplayIndex = 19;
					break;
				case 53:
					this.sprite = fishbone_mask;
					this.MaskOffset = new Vector2(9, 3);
					this.DisplayIndex = 1;
					break;
				case 54:
					this.sprite = corrupt_mask;
					this.MaskOffset = new Vector2(12, 16);
					this.DisplayIndex = 4;
					break;
				case 55:
					this.sprite = uncorrupt_mask;
					this.MaskOffset = new Vector2(25, 21);
					this.DisplayIndex = 5;
					break;
				case 56:
					this.sprite = money_mask;
					this.MaskOffset = new Vector2(4, 0);
					this.DisplayIndex = 18;
					break;
				case 57:
					this.sprite = tri_mask;
					this.MaskOffset = new Vector2(21, 8);
					this.DisplayIndex = 17;
					break;
				// From here on several cases use negative offset components; for ID 58, (0, -3)
				// shifts three units in the negative Y direction.
				case 58:
					this.sprite = neon_mask2;
					this.MaskOffset = new Vector2(0, -3);
					this.DisplayIndex = 6;
					break;
				// ID 59 has negative values on both axes, (-5, -3).
				case 59:
					this.sprite = nose_mask;
					this.MaskOffset = new Vector2(-5, -3);
					this.DisplayIndex = 8;
					break;
				case 60:
					this.sprite = sword_mask;
					this.MaskOffset = new Vector2(16, 10);
					this.DisplayIndex = 2;
					break;
				case 61:
					this.sprite = bottle_mask;
					this.MaskOffset = new Vector2(10, 6);
					this.DisplayIndex = 9;
					break;
				case 62:
					this.sprite = cloth_mask;
					this.MaskOffset = new Vector2(6, 16);
					this.DisplayIndex = 21;
					break;
				case 63:
					this.sprite = maskuprage_mask;
					this.MaskOffset = new Vector2(-1, -3);
					this.DisplayIndex = 16;
					break;
				case 64:
					this.sprite = happy_mask;
					this.MaskOffset = new Vector2(9, 2);
					this.DisplayIndex = 10;
					break;
				// ID 65 has the largest offset in the table, (19, 33), which pairs with
				// onion_mask, one of the larger atlas regions at 69 by 80 pixels.
				case 65:
					this.sprite = onion_mask;
					this.MaskOffset = new Vector2(19, 33);
					this.DisplayIndex = 11;
					break;
				case 66:
					this.sprite = flower_mask;
					this.MaskOffset = new Vector2(1, 24);
					this.DisplayIndex = 12;
					break;
				case 67:
					this.sprite = staff_mask;
					this.MaskOffset = new Vector2(7, 9);
					this.DisplayIndex = 13;
					break;
				case 68:
					this.sprite = co_mask;
					this.MaskOffset = new Vector2(10, -5);
					this.DisplayIndex = 14;
					break;
				case 69:
					this.sprite = fire_mask;
					this.MaskOffset = new Vector2(15, 25);
					this.DisplayIndex = 15;
					break;
				case 70:
					this.sprite = what_mask;
					this.MaskOffset = new Vector2(15, 4);
					this.DisplayIndex = 7;
					break;
				// ID 71 is the last case, which is why masks_number is 72.
				case 71:
					this.sprite = fox2_mask;
					this.MaskOffset = new Vector2(2, 2);
					this.DisplayIndex = 22;
					break;
			}
		}

		/// <summary>
		/// Count of IDs the constructor recognizes, 0 through 71. It is a mutable public static, so
		/// it must be kept equal to the number of constructor cases by hand; code looping from 0 to
		/// masks_number - 1 relies on that.
		/// </summary>
		public static int masks_number = 72;

		/// <summary>
		/// Returns a fresh instance on every call with no caching. Two calls with the same ID give
		/// distinct objects that share the same static sprite reference.
		/// </summary>
		public static Mask GetMask(int i)
		{
			return new Mask(i);
		}

		/// <summary>
		/// Null until LoadContent assigns it. UnlockMask dereferences it on a first unlock, so
		/// calling UnlockMask before LoadContent throws a NullReferenceException at the achievement
		/// call.
		/// </summary>
		public static IGameService Service;

		/// <summary>
		/// Marks mask i as unlocked, persists the change and sets the player's mask sprite to it.
		/// The three first-unlock effects (notification, sound, achievement) depend on reading the
		/// unlock flag before it is set true below. Reordering the assignment above them would make
		/// them never fire. Calling it again for an already unlocked mask skips those effects but
		/// still saves and still changes the player's mask sprite.
		/// </summary>
		public static void UnlockMask(int i)
		{
			// The flag is read from the saved data rather than from any Mask instance, so unlock
			// state survives across sessions and is keyed purely by the integer i.
			if (!MaskGame.Save.Instance.MasksUnlock[i])
				MenuManager.Notifications.Add(new CustomNotification(Translator.Translate("new_mask")));
			// Plays only on the first unlock, in the same condition as the notification, so repeat
			// unlocks are silent.
			if (!MaskGame.Save.Instance.MasksUnlock[i]) { SoundEffectPlayer.Play(NewMaskSound); }
			if (!MaskGame.Save.Instance.MasksUnlock[i])
            {
				// The achievement key is built from the ID, so i = 5 reports "mask_5". Renumbering
				// mask IDs would change which achievements are reported.
				Service.UnlockAchievement("mask_" + i);
			}
			// Set only after the checks above, so the same call sees the old value for all three
			// conditions.
			MaskGame.Save.Instance.MasksUnlock[i] = true;
			// Saves on every call, including repeat unlocks where the flag was already true.
			MaskGame.Save.SaveGame();
			// Builds a throwaway Mask just to read its sprite. For an ID with no constructor case
			// this assigns null to the player's mask sprite.
			Player.MaskSprite = Mask.GetMask(i).sprite;
		}
		/// <summary>
		/// The body is empty, so calling it draws nothing. Any on-screen mask has to be drawn
		/// through the sprite field by other code.
		/// </summary>
		public void Draw(SpriteBatch spriteBatch)
		{

		}
	}
}
