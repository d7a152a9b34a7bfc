/*
 * Holds the active text table as static state: InitDicts fills Dic with one language's strings
 * chosen by Game_Language, and Translate then looks keys up in it. Game_Language must therefore be
 * set, and InitDicts called, before any Translate call. Keys are shared identifiers, some plain
 * codes and some French display text, and each branch adds the same set of keys, because a missing
 * key throws rather than falling back to another language. The private key helpers turn a Keys
 * value into its enum name and, in French, replace a few names with French phrases.
 */
using System;
using System.Collections.Generic;

namespace MaskUp.Shared
{
    public static class Translator
    {
        /// <summary>
        /// Compared as an exact string against "français" and "Türkçe"; any other value, including
        /// null, selects the English table in InitDicts and leaves TranslateKey's names unchanged.
        /// </summary>
        public static string Game_Language;
        /// <summary>
        /// Null until InitDicts runs; every InitDicts call replaces it with a freshly built
        /// dictionary rather than adding to the old one.
        /// </summary>
        public static Dictionary<string, string> Dic;

        /// <summary>
        /// Read by TranslateSprite; InitDicts leaves it untouched, so switching language does not
        /// change it.
        /// </summary>
        public static Dictionary<string, Sprite> SpriteDic;
        /// <summary>
        /// Uses the indexer, so an unknown key throws KeyNotFoundException and a null key throws
        /// ArgumentNullException; TutorialText.Draw calls this every frame, so a missing key fails
        /// at draw time.
        /// </summary>
        public static string Translate(string key)
        {
            return Dic[key];
        }

        /// <summary>
        /// Follows the same lookup rules as Translate: an absent key throws instead of returning
        /// null.
        /// </summary>
        public static Sprite TranslateSprite(string key)
        {
            return SpriteDic[key];
        }

        /// <summary>
        /// Builds the table for Game_Language from scratch. Dictionary.Add throws ArgumentException
        /// on a repeated key, so each key may appear only once per branch. Values use \n for line
        /// breaks, which SpriteFont text drawing honours, so line layout is decided here rather
        /// than by the drawing code.
        /// </summary>
        public static void InitDicts()
        {
            Console.WriteLine("INIT DICS");
            // A null Game_Language matches no case label and falls through to default, which gives
            // English.
            switch(Game_Language)
            {
                // This label must match Game_Language exactly, including the ç and the lower-case
                // first letter.
                case "français":
                    Dic = new Dictionary<string, string>();
                    // The S_, H_, B_, C_ and BB_ prefixes group related hint texts, and the same
                    // key names are added in every branch.
                    Dic.Add("S_press_right", "Laissez appuyé à droite de l'écran \n pour avancer à droite ");
                    Dic.Add("S_press_left", "Laissez appuyé à gauche de l'écran \n pour avancer à gauche ");
                    Dic.Add("S_charge_jump", "Appuyez à gauche et à droite en même \n temps pour charger un saut");
                    Dic.Add("S_double_tap", "Appuyez rapidement deux fois d'un côté \n pour attaquer de ce côté ");
                    Dic.Add("S_air_control", "Contrôlez-vous dans les airs en \n laissant appuyé une direction");
                    Dic.Add("S_attack_move", "Attaquer vous permet aussi de vous \n déplacer au dessus d'obstacles");
                    Dic.Add("S_attack_air", "Vous pouvez attaquer dans \n les airs après un saut");
                    Dic.Add("H_move", "Laissez appuyé d'un côté de \n l'écran pour vous y diriger");
                    Dic.Add("H_double_tap", "Appuyez deux fois d'un \n côté de l'écran pour frapper");
                    Dic.Add("H_charge_jump", "Appuyez sur les deux côtés en \n même temps pour charger un saut");
                    // The French and Turkish hints for this key are fixed, whereas the English
                    // branch picks between two texts.
                    Dic.Add("H_special_cross", "Donnez un coup pour traverser : \n - appuyez rapidement une première fois \n - puis une deuxième fois au bout de quelques secondes");
                    Dic.Add("H_air_attack", "Juste après un saut, tapez rapidement deux fois \n pour attaquer vers le bas");
                    Dic.Add("H_wait_attack", "Attendez entre les deux appuis pour \n augmenter la force du coup");
                    Dic.Add("B_attack", "Double-tapez d'un côté \n pour frapper");
                    Dic.Add("B_jump", "Pour sauter verticalement, laissez \n appuyé les deux côtés et \n relâchez les en même temps");
                    Dic.Add("B_charge_attack", "Chargez un saut et relâchez un seul \n des côtés pour effectuer une roulade");
                    Dic.Add("B_land", "Vous faites des dégats sur \n les côtés à l'atterissage");
                    Dic.Add("B_bounce", "Laissez appuyé dans la direction du \n mouvement pour rebondir");
                    Dic.Add("B_auto_attack", "En roulade, vous frappez \n automatiquement les ennemis");
                    Dic.Add("C_intro", "La corruption est une \nstatistique cachée");
                    Dic.Add("C_calice", "Le calice permet de révéler \nle niveau de corruption");
                    Dic.Add("C_kill", "Tuer des ennemis augmente \nla corruption");
                    Dic.Add("C_worldgen", "Plus la corruption est élevée, plus le monde \ndeviendra corrompu et difficile");
                    Dic.Add("BB_intro", "Vous sonnez la cloche toutes les trois actions");
                    Dic.Add("BB_break_block", "Sonnez la cloche sur le bloc");
                    Dic.Add("BB_actions", "N'importe quel mouvement compte\ncomme une action : saut, attaque, ...");
                    Dic.Add("BB_dog", "Lorsque vous sonnez la cloche,\nsi un chien vous saute dessus,\nvous le caresserez");
                    Dic.Add("BB_box", "La boite fonctionne comme la cloche");
                    Dic.Add("BB_box2", "Utilisez-la devant un objet\npour capturer cet objet");
                    Dic.Add("BB_box3", "Une fois un objet capturé,\nvous pouvez le libérer s'il y a\nsuffisament de place devant vous");
                    Dic.Add("Tutos", "Tutos");
                    // Several keys from here on are themselves French phrases, including the
                    // trailing colon and space, so callers must pass exactly "Score : " (for
                    // example) or the lookup throws.
                    Dic.Add("Score : ", "Score : ");
                    Dic.Add("Meilleur score : ", "Meilleur score : ");
                    Dic.Add("Meilleur score neutre : ", "Meilleur score neutre : ");
                    Dic.Add("Meilleur score pacifique : ", "Meilleur score pacifique : ");
                    // The key and the value differ here: the key keeps the word flank, while the
                    // displayed French text is demi-tour.
                    Dic.Add("Meilleur score flank : ", "Meilleur score demi-tour : ");
                    Dic.Add("highscore", "Record battu !");
                    Dic.Add("new_tuto", "Nouveau tutoriel débloqué");
                    Dic.Add("new_mask", "Nouveau masque découvert");
                    Dic.Add("tap_screen", "Appuyez sur l'écran");

                    Dic.Add("the end", "How are you still here? There's nothing past that point.");
                    Dic.Add("Pacifique", "Pacifique");
                    Dic.Add("Neutre", "Neutre");
                    Dic.Add("Flank", "Demi tour");

                    // Prompts shown while rebinding a control; the "touche actuelle" value ends in
                    // a colon and a space, so it reads as a label for whatever text follows it.
                    Dic.Add("right_binding", "Appuyez sur la touche droite");
                    Dic.Add("left_binding", "Appuyez sur la touche gauche");
                    Dic.Add("jump_binding", "Appuyez sur la touche de saut");
                    Dic.Add("attack_binding", "Appuyez sur la touche d'attaque");
                    Dic.Add("touche actuelle", "touche actuelle : ");

                    Dic.Add("only two button required", "Mask Up se joue avec seulement deux boutons");
                    Dic.Add("old punch", "Attendre entre deux appuis pour charger \nle poing en forme humaine (décoché par défaut) :");

                    Dic.Add("fullscreen", "Plein écran");
                    Dic.Add("two_buttons", "Jouer avec deux boutons (contrôles android)");

                    Dic.Add("click_to_rebind", "Cliquez sur un bouton pour changer la touche");
                    Dic.Add("optimisation", "Si vous avez des problèmes de performance, mettez\nla musique à zéro et désactivez les vibrations");
                    Dic.Add("vibrations", "Vibrations");

                    break;

                // Turkish table: it adds the same keys as the other branches in a different order,
                // which makes no difference to a dictionary lookup.
                case "Türkçe":
                    Dic = new Dictionary<string, string>();

                    Dic.Add("S_air_control", "Havada, ekranın soluna veya sağına \n dokunup yönü seçebilirsiniz");
                    Dic.Add("S_attack_move", "Engelleri geçmek için saldirabilirsiniz");
                    Dic.Add("S_attack_air", "Havada saldirabilirsiniz");
                    Dic.Add("S_press_right", "Sağa ilerlemek için \n ekranın sağına basın");
                    Dic.Add("S_press_left", "Sola gitmek için \n ekranın soluna basın");
                    Dic.Add("S_charge_jump", "Hoplamak için ekranın \n sağına ve soluna basın");
                    Dic.Add("S_double_tap", "Bir taraftan saldırmak için \n ekranın bi tarafına iki kez dokunun");
                    Dic.Add("H_move", "Bir tarafa gitmek için \n ekranın o tarafına dokunun");
                    Dic.Add("H_charge_jump", "Hoplamak için ekranın sağına ve soluna basın");
                    Dic.Add("H_double_tap", "Bir taraftan saldırmak için \n ekranın o tarafına iki kez dokunun");
                    Dic.Add("H_wait_attack", "Saldirinin gucunu artirmak icin, \n iki dokunma arasinda bekleyin");
                    Dic.Add("H_special_cross", "Geçmek için saldırın : \n - bi kere basıp bekleyin \n - bir kaç saniye sonra ikinci kere basın");
                    Dic.Add("H_air_attack", "Zıpladıktan sonra aşağı saldırmak için, \n ekranın bi tarafını iki kere dokunun");
                    Dic.Add("B_attack", "Bir taraftan saldırmak için \n ekranın o tarafı iki kez dokunun");
                    Dic.Add("B_jump", "Dikçe zıplamak için, \n ekranın iki tarafa basıp \n aynı anda bırakın");
                    Dic.Add("B_charge_attack", "Bi tarafa zıplamak için, \n iki tarafa basıp, seçtiniz tarafına bırakın");
                    Dic.Add("B_land", "İnişte taraflara zarar veriyorsunuz");
                    Dic.Add("B_bounce", "Yuvarlanmak için ekranın bi tarafını tutun");
                    Dic.Add("B_auto_attack", "Yuvarlanma halinde, \n düşmanları otomatik \nolarak vuruyorsunuz");
                    Dic.Add("C_intro", "Negatif karma gizli \nbir istatistiktir");
                    Dic.Add("C_calice", "Kadeh, karma \nseviyesini gösteriyor");
                    Dic.Add("C_kill", "Düşmanları öldürmek \nnegatif karmayi artırır");
                    Dic.Add("C_worldgen", "Negatif karma ne kadar yüksekse, \ndunya o kadar zorlaşır");
                    Dic.Add("BB_intro", "Uç eylemden sonra durarak zili çalarsınız");
                    Dic.Add("BB_break_block", "Bloğun üstündeki zili çal");
                    Dic.Add("BB_actions", "Her hareket bir eylem olarak sayılır \nmesela yürümek, zıplamak, saldırmak, ...");
                    Dic.Add("BB_dog", "Zili çaldığınızda,\ngelen herhangi bir \nköpeği seveceksiniz");
                    Dic.Add("BB_box", "Kutu çan gibi davranıyor");
                    Dic.Add("BB_box2", "Bir nesneyi yakalamak \niçin kutuyu kullanın");
                    Dic.Add("BB_box3", "Yakalandıktan sonra, \nönünüzde yeterli alan \nvarsa bırakabilirsiniz");
                    Dic.Add("Tutos", "öğretici");
                    Dic.Add("Score : ", "Skor : ");
                    Dic.Add("Meilleur score : ", "En iyi skor : ");
                    Dic.Add("Meilleur score neutre : ", "En iyi tarafsız skor : ");
                    Dic.Add("Meilleur score pacifique : ", "En iyi huzurlu skor : ");
                    Dic.Add("Meilleur score flank : ", "En iyi geri donuş skor : ");
                    Dic.Add("highscore", "Yeni Rekor !");
                    Dic.Add("new_tuto", "Yeni öğretici bulundu");
                    Dic.Add("new_mask", "Yeni mask bulundu");
                    Dic.Add("tap_screen", "Ekrana dokunun");

                    Dic.Add("the end", "Buraya nasıl geldiniz ? \n Bu noktadan sonra bir şey yok.");
                    Dic.Add("Pacifique", "Huzurlu");
                    Dic.Add("Neutre", "Tarafsız");
                    Dic.Add("Flank", "Geri donuş");

                    Dic.Add("right_binding", "Sağ tuşa basın");
                    Dic.Add("left_binding", "Sol tuşa basın");
                    Dic.Add("jump_binding", "Atlama tuşuna basın");
                    Dic.Add("attack_binding", "Saldırı tuşuna basın");
                    Dic.Add("touche actuelle", "current binding: ");

                    Dic.Add("only two button required", "You only need two buttons to play Mask Up");
                    Dic.Add("old punch", "Wait between two inputs to charge punch \nin human form (old method, default off):");

                    Dic.Add("fullscreen", "Tam ekran");
                    Dic.Add("two_buttons", "İki düğme modu (android kontrolleri)");

                    Dic.Add("click_to_rebind", "Bu düğmeyi yeniden bağlamak için tıklayın");
                    Dic.Add("optimisation", "Performans sorunlarınız varsa müzik sesi\n sıfırlayın ve titreşimleri kapatın");
                    Dic.Add("vibrations", "Titreşim");

                    break;


                // Every language other than the two above gets English text.
                default:
                    Dic = new Dictionary<string, string>();
                    Dic.Add("S_air_control", "Hold a direction \n to move in the air");
                    Dic.Add("S_attack_move", "Punching allows you to \n skip obstacles");
                    Dic.Add("S_attack_air", "You can also punch in the air \n after a jump");
                    Dic.Add("S_press_right", "Press and hold on the right \n to move right ");
                    Dic.Add("S_press_left", "Press and hold on the left \n to move left ");
                    Dic.Add("S_charge_jump", "Hold both left and right \n to charge a jump");
                    Dic.Add("S_double_tap", "Double tap on a side \n to attack ");
                    Dic.Add("H_move", "Press and hold on a side of the screen \n to move in this direction");
                    Dic.Add("H_charge_jump", "Hold both left and right \n to charge a jump");
                    Dic.Add("H_double_tap", "Double tap on a side \n to hit");
                    Dic.Add("H_wait_attack", "Wait between two tap \n to increase the strength of a punch");
                    Dic.Add("H_air_attack", "Right after a jump, double tap quickly \n to attack downwards");
                    // The H_special_cross text is chosen from MaskGame.Save.Instance.OldPunch at
                    // the moment InitDicts runs. Save.Instance must therefore exist before
                    // InitDicts is called for English, and InitDicts has to run again after that
                    // setting changes for the hint to match it. Only this branch checks the flag.
                    if (!MaskGame.Save.Instance.OldPunch)
                        Dic.Add("H_special_cross", "Use a big punch to cross the gap: \n double tap and hold on the \n second tap to charge");
                    else
                        Dic.Add("H_special_cross", "Use a big punch to cross the gap: \n - tap quickly one time, \n - then wait a few seconds before tapping again");
                    Dic.Add("B_attack", "Double tap on a side \n to punch");
                    Dic.Add("B_jump", "To jump vertically, hold both sides, \n then release them at the same time");
                    Dic.Add("B_charge_attack", "Charge a jump then release \n one side only to roll");
                    Dic.Add("B_land", "You make some damage on your side \n when landing");
                    Dic.Add("B_bounce", "Hold the direction of the \n movement to bounce");
                    Dic.Add("B_auto_attack", "When rolling, you automatically \n hit enemies");
                    Dic.Add("C_intro", "Corruption is a \nhidden statistic");
                    Dic.Add("C_calice", "The chalice can \nreveal your corruption level");
                    Dic.Add("C_kill", "Killing ennemies \nincreases corruption");
                    Dic.Add("C_worldgen", "As your corruption level increases, the world \nbecomes more corrupted and difficult");
                    Dic.Add("BB_intro", "You ring the bell by stopping after three actions");
                    Dic.Add("BB_break_block", "Ring the bell above the block");
                    Dic.Add("BB_actions", "Every movement count as an action :\nwalking, jumping, attacking, ...");
                    Dic.Add("BB_dog", "When ringing the bell,\nyou will pet any dog that comes,\nin contact with you");
                    Dic.Add("BB_box", "The box acts like the bell");
                    Dic.Add("BB_box2", "Use the box in front of\nan object to capture it");
                    Dic.Add("BB_box3", "Once captured, you can\nrelease it if there is\nenough place in front of you");
                    Dic.Add("Tutos", "Tutos");
                    Dic.Add("Score : ", "Score : ");
                    Dic.Add("Meilleur score : ", "Best score : ");
                    Dic.Add("Meilleur score neutre : ", "Best neutral score : ");
                    Dic.Add("Meilleur score pacifique : ", "Best pacific score : ");
                    Dic.Add("Meilleur score flank : ", "Best pivot score : ");
                    Dic.Add("highscore", "Highscore!");
                    Dic.Add("new_tuto", "New tutorial unlocked");
                    Dic.Add("new_mask", "New mask discovered");
                    Dic.Add("tap_screen", "Tap the screen");

                    Dic.Add("the end", "How are you still here? There's nothing past that point.");
                    Dic.Add("Pacifique", "Pacifist");
                    Dic.Add("Neutre", "Neutral");
                    Dic.Add("Flank", "Pivot");

                    Dic.Add("right_binding", "Press right key");
                    Dic.Add("left_binding", "Press left key");
                    Dic.Add("jump_binding", "Press jump key");
                    Dic.Add("attack_binding", "Press attack key");
                    Dic.Add("touche actuelle", "current binding: ");

                    Dic.Add("only two button required", "You only need two buttons to play Mask Up");
                    Dic.Add("old punch", "Wait between two inputs to charge punch \nin human form (old method, default off):");

                    Dic.Add("fullscreen", "Fullscreen");
                    Dic.Add("two_buttons", "Two buttons mode (android controls)");
                    
                    Dic.Add("click_to_rebind", "Click to rebind");
                    Dic.Add("optimisation", "If you encounter peformance issues, set the\n music volume to zero and disable vibrations");
                    Dic.Add("vibrations", "Vibrations");
                    break;

            }

        }

        /// <summary>
        /// Enum ToString returns the member name: Keys.Space gives "Space" and Keys.Right gives
        /// "Right", the exact spellings TranslateKey compares against.
        /// </summary>
        private static string GetButtonString(Microsoft.Xna.Framework.Input.Keys key)
        {
            return key.ToString();
        }


        /// <summary>
        /// In French, the four arrow keys, Space and Enter become French phrases; every other name,
        /// and every name in any other language, is returned unchanged. Matching is exact and
        /// case-sensitive, so "space" is not replaced.
        /// </summary>
        private static string TranslateKey(string keyname)
        {
            //override translation for function keys
            if (Game_Language == "français")
            {
                if (keyname == "Right")
                    return "la touche droite";
                if (keyname == "Left")
                    return "la touche gauche";
                if (keyname == "Down")
                    return "la touche bas";
                if (keyname == "Up")
                    return "la touche haut";
                if (keyname == "Space")
                    return "la touche espace";
                if (keyname == "Enter")
                    return "la touche entrée";
            }
            // Reached for languages other than French and for names with no override, such as "A"
            // or "LeftShift".
            return keyname;
            
        }


    }
}
