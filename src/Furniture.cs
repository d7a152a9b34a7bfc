/*
 * Holds a static set of decoration sprites cut from one shared texture atlas, and places a piece
 * of scenery by pairing one of those sprites with a feet position. LoadContent has to run once
 * before any of the static sprites is read, since they hold no loaded sprite until then. After
 * that, code constructs a Furniture with one of them and calls Draw, which anchors the sprite's
 * feet at FeetPosition. Draw is virtual, so a subtype can replace how a piece is rendered while
 * keeping the same position field.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace MaskUp.Shared
{
    public class Furniture
    {
        /// <summary>
        /// Point where Draw places the sprite's feet; Draw reads it on every call, so changing it
        /// moves the piece from the next draw on.
        /// </summary>
        public Vector2 FeetPosition;
        public Sprite sprite;
        /// <summary>
        /// Static font shared by all instances; LoadContent leaves it unassigned.
        /// </summary>
        public static SpriteFont ElnevoFont;

        #region content

        /// <summary>
        /// Shared sprites for each kind of decoration. LoadContent assigns every one of these
        /// fields once, and until it runs they hold no loaded sprite, so a Furniture built from one
        /// of them earlier has nothing to draw.
        /// </summary>
        public static Sprite lab_shelf, lab_box, lab_shelf2, lab_shelf3, lab_shelf4, lab_shelf5, pipe_pipe, pipe_monitor, pipe_doublepipe, pipe_pipe2, pipe_pipe3, pipe_bubble, pipe_missing,
            plant_rose, plant_pot, plant_shelf, plant_pot2, plant_pot3, plant_pot4, plant_pot5, plant_pot6,
            tuto_plush, tuto_head,tuto_pillow1,tuto_pillow2,tuto_pillow3, tuto_head2, tuto_bearmaskdisplay, tuto_corruption_explained,
            car_bin, car_trash, car_horodateur, car_tire, car_car, car_post,car_tire2, car_special_arrow,
            mess_tube, mess_flower, mess_shelf, mess_jarre, mess_phare, mess_machine, mess_pot, mess_arrow, mess_tube2, mess_danger,
            pano_1, pano_pipe, pano_lab, pano_plant, pano_car,
            japan_kano, japan_grue1, japan_grue2, japan_grue3, japan_missing, 
            shop_background, marble_column, dark_shop_deco, curved_arrow, curved_arrow_mirror,curved_bounce,
            mess_tableau1, mess_tableau2, mess_tableau3, mess_tableau4, mess_tableau5, mess_tableau6, mess_tableau7, mess_tableau8, mess_tableau9,mess_tableau10, mess_tableau11,
            corrupted_mess_shelf, corrupted_mess_tube, corrupted_mess_pot, corrupted_mess_spike,corrupted_mess_board1, corrupted_mess_board2, corrupted_mess_board3, corrupted_mess_board4, corrupted_mess_board5, corrupted_mess_board6, corrupted_mess_board7, corrupted_mess_board8,
            corrupted_car_doublebarrel, corrupted_car_barrel, corrupted_car_rail,
            vine1,vine2,vine3;

        /// <summary>
        /// Loads the atlas and cuts each sprite from it by source rectangle. Calling it again
        /// replaces every field with a newly built Sprite, while Furniture already constructed
        /// keeps whatever it was given.
        /// </summary>
        public static void LoadContent(Microsoft.Xna.Framework.Content.ContentManager Content)
        {
            // Loaded once and shared by every atlas-cut sprite below; ContentManager caches assets
            // by name, so repeated loads of the same name return the same texture.
            Texture2D fur = Content.Load<Texture2D>("furniture");
            // Each Rectangle is x, y, width, height in atlas pixels, so this region covers x 1 to
            // 1166 and y 1 to 385. The next region starts at y 388, two pixels below; with gaps
            // this small, a wrong width or height picks up the edge of the neighbouring art.
            shop_background = new Sprite(fur, new Rectangle(1, 1, 1166, 385));
            dark_shop_deco = new Sprite(fur, new Rectangle(1, 388, 1141, 432));
            // Regions share rows: this one spans x 1 to 586, and car_car in the same row starts at
            // x 589.
            mess_machine = new Sprite(fur, new Rectangle(1, 822, 586, 317));
            tuto_corruption_explained = new Sprite(fur, new Rectangle(1, 1141, 585, 270));
            car_car = new Sprite(fur, new Rectangle(589, 822, 550, 288));
            pipe_bubble = new Sprite(fur, new Rectangle(589, 1112, 411, 54));
            tuto_bearmaskdisplay = new Sprite(fur, new Rectangle(588, 1168, 405, 198));
            plant_pot2 = new Sprite(fur, new Rectangle(1169, 1, 69, 326));
            pipe_doublepipe = new Sprite(fur, new Rectangle(1240, 1, 288, 255));
            lab_shelf5 = new Sprite(fur, new Rectangle(1002, 1112, 111, 285));
            mess_tableau4 = new Sprite(fur, new Rectangle(1115, 1112, 216, 269));
            mess_tube2 = new Sprite(fur, new Rectangle(1141, 822, 46, 253));
            mess_danger = new Sprite(fur, new Rectangle(1240, 258, 247, 202));
            mess_tableau8 = new Sprite(fur, new Rectangle(1189, 462, 245, 202));
            corrupted_mess_board4 = new Sprite(fur, new Rectangle(1189, 666, 238, 206));
            plant_rose = new Sprite(fur, new Rectangle(1189, 874, 123, 236));
            // Regions also share columns: tuto_corruption_explained ends at y 1410, and this one
            // begins at y 1413 in the same x 1 column.
            corrupted_mess_board1 = new Sprite(fur, new Rectangle(1, 1413, 228, 222));
            corrupted_mess_board3 = new Sprite(fur, new Rectangle(231, 1413, 220, 203));
            mess_tableau5 = new Sprite(fur, new Rectangle(453, 1413, 219, 209));
            mess_tableau1 = new Sprite(fur, new Rectangle(674, 1399, 215, 204));
            mess_tableau9 = new Sprite(fur, new Rectangle(891, 1399, 215, 204));
            corrupted_mess_board5 = new Sprite(fur, new Rectangle(1108, 1399, 215, 206));
            corrupted_mess_board6 = new Sprite(fur, new Rectangle(1530, 1, 215, 206));
            mess_tableau3 = new Sprite(fur, new Rectangle(1530, 209, 215, 208));
            mess_tableau2 = new Sprite(fur, new Rectangle(1314, 874, 215, 204));
            mess_tableau11 = new Sprite(fur, new Rectangle(1429, 666, 215, 204));
            mess_tableau10 = new Sprite(fur, new Rectangle(1489, 419, 215, 204));
            corrupted_mess_board7 = new Sprite(fur, new Rectangle(1325, 1383, 215, 206));
            corrupted_mess_board8 = new Sprite(fur, new Rectangle(1333, 1080, 215, 206));
            corrupted_mess_board2 = new Sprite(fur, new Rectangle(1, 1637, 215, 206));
            mess_tableau7 = new Sprite(fur, new Rectangle(218, 1637, 215, 204));
            mess_tableau6 = new Sprite(fur, new Rectangle(435, 1624, 215, 204));
            tuto_head = new Sprite(fur, new Rectangle(1542, 1288, 202, 171));
            marble_column = new Sprite(fur, new Rectangle(1531, 872, 61, 195));
            lab_shelf3 = new Sprite(fur, new Rectangle(1550, 1069, 113, 195));
            tuto_head2 = new Sprite(fur, new Rectangle(1594, 872, 75, 191));
            plant_shelf = new Sprite(fur, new Rectangle(652, 1624, 112, 170));
            japan_missing = new Sprite(fur, new Rectangle(1671, 625, 56, 169));
            japan_kano = new Sprite(fur, new Rectangle(1671, 796, 54, 164));
            corrupted_mess_shelf = new Sprite(fur, new Rectangle(1542, 1461, 135, 164));
            lab_shelf = new Sprite(fur, new Rectangle(766, 1627, 120, 158));
            pipe_pipe = new Sprite(fur, new Rectangle(1333, 1288, 158, 76));
            lab_shelf4 = new Sprite(fur, new Rectangle(888, 1627, 115, 158));
            mess_shelf = new Sprite(fur, new Rectangle(1005, 1627, 113, 155));
            lab_shelf2 = new Sprite(fur, new Rectangle(1120, 1627, 112, 155));
            mess_tube = new Sprite(fur, new Rectangle(1436, 462, 46, 153));
            corrupted_mess_tube = new Sprite(fur, new Rectangle(1679, 1461, 53, 153));
            corrupted_car_doublebarrel = new Sprite(fur, new Rectangle(1679, 1616, 66, 138));
            pipe_missing = new Sprite(fur, new Rectangle(1234, 1627, 103, 130));
            car_horodateur = new Sprite(fur, new Rectangle(1169, 329, 51, 121));
            pipe_monitor = new Sprite(fur, new Rectangle(1339, 1627, 94, 118));
            mess_flower = new Sprite(fur, new Rectangle(1436, 625, 113, 38));
            tuto_pillow3 = new Sprite(fur, new Rectangle(1435, 1591, 105, 35));
            mess_arrow = new Sprite(fur, new Rectangle(588, 1368, 102, 29));
            pipe_pipe2 = new Sprite(fur, new Rectangle(1234, 1759, 98, 78));
            plant_pot5 = new Sprite(fur, new Rectangle(1339, 1747, 44, 96));
            plant_pot6 = new Sprite(fur, new Rectangle(1385, 1747, 63, 90));
            plant_pot4 = new Sprite(fur, new Rectangle(1493, 1288, 44, 88));
            plant_pot3 = new Sprite(fur, new Rectangle(1450, 1756, 45, 87));
            car_bin = new Sprite(fur, new Rectangle(1497, 1756, 71, 86));
            car_post = new Sprite(fur, new Rectangle(1570, 1756, 49, 86));
            car_special_arrow = new Sprite(fur, new Rectangle(1621, 1756, 71, 86));
            tuto_pillow2 = new Sprite(fur, new Rectangle(1542, 1627, 85, 63));
            tuto_pillow1 = new Sprite(fur, new Rectangle(1550, 1266, 83, 19));
            corrupted_car_rail = new Sprite(fur, new Rectangle(1671, 962, 67, 81));
            lab_box = new Sprite(fur, new Rectangle(1671, 1045, 73, 78));
            car_tire2 = new Sprite(fur, new Rectangle(1665, 1125, 77, 48));
            corrupted_car_barrel = new Sprite(fur, new Rectangle(1665, 1175, 66, 74));
            pano_1 = new Sprite(fur, new Rectangle(1450, 1628, 71, 69));
            // pano_plant, pano_pipe, pano_car and pano_lab stack in one 71 by 69 column at x 1747,
            // each starting 71 below the previous one (1, 72, 143, 214).
            pano_plant = new Sprite(fur, new Rectangle(1747, 1,71, 69));
            pano_pipe = new Sprite(fur, new Rectangle(1747, 72, 71, 69));
            pano_car = new Sprite(fur, new Rectangle(1747, 143, 71, 69));
            pano_lab = new Sprite(fur, new Rectangle(1747, 214, 71, 69));
            mess_jarre = new Sprite(fur, new Rectangle(1694, 1756, 53, 70));
            car_trash = new Sprite(fur, new Rectangle(1749, 285, 64, 48));
            tuto_plush = new Sprite(fur, new Rectangle(1523, 1692, 54, 61));
            pipe_pipe3 = new Sprite(fur, new Rectangle(652, 1796, 58, 47));
            corrupted_mess_pot = new Sprite(fur, new Rectangle(1450, 1699, 46, 55));
            car_tire = new Sprite(fur, new Rectangle(1325, 1591, 52, 31));
            corrupted_mess_spike = new Sprite(fur, new Rectangle(766, 1787, 51, 50));
            plant_pot = new Sprite(fur, new Rectangle(1629, 1627, 46, 41));
            mess_pot = new Sprite(fur, new Rectangle(1629, 1670, 46, 41));
            // Moving or resizing art in the atlas image means editing only the matching rectangle
            // here; the field name and every placement that uses it stay the same.
            vine2 = new Sprite(fur, new Rectangle(1665, 1251, 21, 35));
            vine3 = new Sprite(fur, new Rectangle(588, 1399, 32, 11));
            japan_grue1 = new Sprite(fur, new Rectangle(1489, 258, 32, 21));
            japan_grue2 = new Sprite(fur, new Rectangle(692, 1368, 24, 28));
            japan_grue3 = new Sprite(fur, new Rectangle(718, 1368, 25, 22));
            mess_phare = new Sprite(fur, new Rectangle(1333, 1366, 25, 15));
            vine1 = new Sprite(fur, new Rectangle(1646, 625, 23, 21));

            // These three use whole separate textures and a different Sprite constructor instead
            // of an atlas region, so replacing their image files needs no rectangle change.
            curved_arrow_mirror = new Sprite(Content.Load<Texture2D>("curved_arrow_mirror"),1f, 1);
            curved_arrow = new Sprite(Content.Load<Texture2D>("curved_arrow"),1f, 1);
            curved_bounce = new Sprite(Content.Load<Texture2D>("curved_bounce"), 1f, 1);
        }
        #endregion




        #region constructor

        /// <summary>
        /// Main constructor: pairs a shared sprite with the feet position Draw anchors it at.
        /// </summary>
        public Furniture(Sprite sprite, Vector2 FeetPosition)
        {
            this.FeetPosition = FeetPosition;
            this.sprite = sprite;
        }

        /// <summary>
        /// Leaves sprite unassigned, and the base Draw dereferences it, so an instance made this
        /// way needs sprite set, or a subtype that overrides Draw, before it is drawn.
        /// </summary>
        public Furniture(Vector2 FeetPosition)
        {
            this.FeetPosition = FeetPosition;
        }

        public Furniture(Sprite sprite, Vector2 FeetPosition, Color color)
        {
            this.FeetPosition = FeetPosition;
            this.sprite = sprite;
        }
        #endregion




        #region method

        /// <summary>
        /// The base version draws the sprite with its feet at FeetPosition and passes 0 and 1 as
        /// the remaining DrawFromFeet arguments, the same pair Flower passes for its upright draw.
        /// </summary>
        public virtual void Draw(SpriteBatch spriteBatch)
        {
            sprite.DrawFromFeet(spriteBatch, FeetPosition, 0, 1);
        }
        #endregion
    }
}
