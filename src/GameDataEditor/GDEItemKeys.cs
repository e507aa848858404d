/*
 * Lists the string keys of the records in the game data as static fields, grouped by a prefix in
 * the field name: LevelData, Car, Item, UserData and SceneData. Only the part after the prefix is
 * stored in each value, so LevelData_level1 holds level1 and Item_car1_Paint1 holds car1_Paint1.
 * The values are plain static strings, not constants, so code reads them at run time and could
 * also reassign them. A value such as level3, used as the key of a GDELevelDataData, would give
 * storage keys like level3_best.
 */
using UnityEngine;

namespace GameDataEditor
{
    /// <summary>
    /// Has no instance members; callers use the static fields through the class name.
    /// </summary>
    public  class GDEItemKeys
    {
        /// <summary>
        /// Forty level keys, level1 to level40, follow one pattern, so a name built from a number,
        /// such as level plus 7, equals the value of LevelData_level7.
        /// </summary>
        public static string LevelData_level1 = "level1";
        public static string LevelData_level2 = "level2";
        public static string LevelData_level3 = "level3";
        public static string LevelData_level4 = "level4";
        public static string LevelData_level5 = "level5";
        public static string LevelData_level6 = "level6";
        public static string LevelData_level7 = "level7";
        public static string LevelData_level8 = "level8";
        public static string LevelData_level9 = "level9";
        /// <summary>
        /// From level10 onward the suffixes have two digits, so sorting these values as text puts
        /// level10 before level2.
        /// </summary>
        public static string LevelData_level10 = "level10";
        public static string LevelData_level11 = "level11";
        public static string LevelData_level12 = "level12";
        public static string LevelData_level13 = "level13";
        public static string LevelData_level14 = "level14";
        public static string LevelData_level15 = "level15";
        public static string LevelData_level16 = "level16";
        public static string LevelData_level17 = "level17";
        public static string LevelData_level18 = "level18";
        public static string LevelData_level19 = "level19";
        public static string LevelData_level20 = "level20";
        public static string LevelData_level21 = "level21";
        public static string LevelData_level22 = "level22";
        public static string LevelData_level23 = "level23";
        public static string LevelData_level24 = "level24";
        public static string LevelData_level25 = "level25";
        public static string LevelData_level26 = "level26";
        public static string LevelData_level27 = "level27";
        public static string LevelData_level28 = "level28";
        public static string LevelData_level29 = "level29";
        public static string LevelData_level30 = "level30";
        public static string LevelData_level31 = "level31";
        public static string LevelData_level32 = "level32";
        public static string LevelData_level33 = "level33";
        public static string LevelData_level34 = "level34";
        public static string LevelData_level35 = "level35";
        public static string LevelData_level36 = "level36";
        public static string LevelData_level37 = "level37";
        public static string LevelData_level38 = "level38";
        public static string LevelData_level39 = "level39";
        public static string LevelData_level40 = "level40";
        /// <summary>
        /// Six car keys, car1 to car6; each item key below starts with one of these followed by an
        /// underscore.
        /// </summary>
        public static string Car_car1 = "car1";
        public static string Car_car2 = "car2";
        public static string Car_car3 = "car3";
        public static string Car_car4 = "car4";
        public static string Car_car5 = "car5";
        public static string Car_car6 = "car6";
        /// <summary>
        /// Car1 has three part kinds, Paint, Borad and Wheel, each numbered 1 to 6, giving 18 keys;
        /// each value repeats the field name without the Item prefix.
        /// </summary>
        public static string Item_car1_Paint1 = "car1_Paint1";
        public static string Item_car1_Paint2 = "car1_Paint2";
        public static string Item_car1_Paint3 = "car1_Paint3";
        public static string Item_car1_Paint4 = "car1_Paint4";
        public static string Item_car1_Paint5 = "car1_Paint5";
        public static string Item_car1_Paint6 = "car1_Paint6";
        /// <summary>
        /// The part name is spelled Borad in both field and value, and code must use that exact
        /// spelling to match these keys.
        /// </summary>
        public static string Item_car1_Borad1 = "car1_Borad1";
        public static string Item_car1_Borad2 = "car1_Borad2";
        public static string Item_car1_Borad3 = "car1_Borad3";
        public static string Item_car1_Borad4 = "car1_Borad4";
        public static string Item_car1_Borad5 = "car1_Borad5";
        public static string Item_car1_Borad6 = "car1_Borad6";
        /// <summary>
        /// The Wheel keys complete the car1 set; every item key is the car key, an underscore, the
        /// part kind and its number.
        /// </summary>
        public static string Item_car1_Wheel1 = "car1_Wheel1";
        public static string Item_car1_Wheel2 = "car1_Wheel2";
        public static string Item_car1_Wheel3 = "car1_Wheel3";
        public static string Item_car1_Wheel4 = "car1_Wheel4";
        public static string Item_car1_Wheel5 = "car1_Wheel5";
        public static string Item_car1_Wheel6 = "car1_Wheel6";
        /// <summary>
        /// Car2 repeats the car1 layout: six Paint, six Borad and six Wheel keys.
        /// </summary>
        public static string Item_car2_Paint1 = "car2_Paint1";
        public static string Item_car2_Paint2 = "car2_Paint2";
        public static string Item_car2_Paint3 = "car2_Paint3";
        public static string Item_car2_Paint4 = "car2_Paint4";
        public static string Item_car2_Paint5 = "car2_Paint5";
        public static string Item_car2_Paint6 = "car2_Paint6";
        public static string Item_car2_Borad1 = "car2_Borad1";
        public static string Item_car2_Borad2 = "car2_Borad2";
        public static string Item_car2_Borad3 = "car2_Borad3";
        public static string Item_car2_Borad4 = "car2_Borad4";
        public static string Item_car2_Borad5 = "car2_Borad5";
        public static string Item_car2_Borad6 = "car2_Borad6";
        public static string Item_car2_Wheel1 = "car2_Wheel1";
        public static string Item_car2_Wheel2 = "car2_Wheel2";
        public static string Item_car2_Wheel3 = "car2_Wheel3";
        public static string Item_car2_Wheel4 = "car2_Wheel4";
        public static string Item_car2_Wheel5 = "car2_Wheel5";
        public static string Item_car2_Wheel6 = "car2_Wheel6";
        /// <summary>
        /// Car3 also has eighteen part keys in the same Paint, Borad, Wheel order.
        /// </summary>
        public static string Item_car3_Paint1 = "car3_Paint1";
        public static string Item_car3_Paint2 = "car3_Paint2";
        public static string Item_car3_Paint3 = "car3_Paint3";
        public static string Item_car3_Paint4 = "car3_Paint4";
        public static string Item_car3_Paint5 = "car3_Paint5";
        public static string Item_car3_Paint6 = "car3_Paint6";
        public static string Item_car3_Borad1 = "car3_Borad1";
        public static string Item_car3_Borad2 = "car3_Borad2";
        public static string Item_car3_Borad3 = "car3_Borad3";
        public static string Item_car3_Borad4 = "car3_Borad4";
        public static string Item_car3_Borad5 = "car3_Borad5";
        public static string Item_car3_Borad6 = "car3_Borad6";
        public static string Item_car3_Wheel1 = "car3_Wheel1";
        public static string Item_car3_Wheel2 = "car3_Wheel2";
        public static string Item_car3_Wheel3 = "car3_Wheel3";
        public static string Item_car3_Wheel4 = "car3_Wheel4";
        public static string Item_car3_Wheel5 = "car3_Wheel5";
        public static string Item_car3_Wheel6 = "car3_Wheel6";
        /// <summary>
        /// Car4 follows the same eighteen-key layout; for cars 1 to 5 and numbers 1 to 6, every
        /// combination of car, part kind and number has a key here.
        /// </summary>
        public static string Item_car4_Paint1 = "car4_Paint1";
        public static string Item_car4_Paint2 = "car4_Paint2";
        public static string Item_car4_Paint3 = "car4_Paint3";
        public static string Item_car4_Paint4 = "car4_Paint4";
        public static string Item_car4_Paint5 = "car4_Paint5";
        public static string Item_car4_Paint6 = "car4_Paint6";
        public static string Item_car4_Borad1 = "car4_Borad1";
        public static string Item_car4_Borad2 = "car4_Borad2";
        public static string Item_car4_Borad3 = "car4_Borad3";
        public static string Item_car4_Borad4 = "car4_Borad4";
        public static string Item_car4_Borad5 = "car4_Borad5";
        public static string Item_car4_Borad6 = "car4_Borad6";
        public static string Item_car4_Wheel1 = "car4_Wheel1";
        public static string Item_car4_Wheel2 = "car4_Wheel2";
        public static string Item_car4_Wheel3 = "car4_Wheel3";
        public static string Item_car4_Wheel4 = "car4_Wheel4";
        public static string Item_car4_Wheel5 = "car4_Wheel5";
        public static string Item_car4_Wheel6 = "car4_Wheel6";
        /// <summary>
        /// Car5 is the last car with Borad keys and with a sixth Paint and Wheel key.
        /// </summary>
        public static string Item_car5_Paint1 = "car5_Paint1";
        public static string Item_car5_Paint2 = "car5_Paint2";
        public static string Item_car5_Paint3 = "car5_Paint3";
        public static string Item_car5_Paint4 = "car5_Paint4";
        public static string Item_car5_Paint5 = "car5_Paint5";
        public static string Item_car5_Paint6 = "car5_Paint6";
        public static string Item_car5_Borad1 = "car5_Borad1";
        public static string Item_car5_Borad2 = "car5_Borad2";
        public static string Item_car5_Borad3 = "car5_Borad3";
        public static string Item_car5_Borad4 = "car5_Borad4";
        public static string Item_car5_Borad5 = "car5_Borad5";
        public static string Item_car5_Borad6 = "car5_Borad6";
        public static string Item_car5_Wheel1 = "car5_Wheel1";
        public static string Item_car5_Wheel2 = "car5_Wheel2";
        public static string Item_car5_Wheel3 = "car5_Wheel3";
        public static string Item_car5_Wheel4 = "car5_Wheel4";
        public static string Item_car5_Wheel5 = "car5_Wheel5";
        public static string Item_car5_Wheel6 = "car5_Wheel6";
        /// <summary>
        /// Car6 has only five Paint keys and no Borad entries, so names such as car6_Paint6 or
        /// car6_Borad1 match no field here.
        /// </summary>
        public static string Item_car6_Paint1 = "car6_Paint1";
        public static string Item_car6_Paint2 = "car6_Paint2";
        public static string Item_car6_Paint3 = "car6_Paint3";
        public static string Item_car6_Paint4 = "car6_Paint4";
        public static string Item_car6_Paint5 = "car6_Paint5";
        /// <summary>
        /// Car6 wheels also stop at 5, which gives this car 10 part keys against 18 for each of the
        /// other cars.
        /// </summary>
        public static string Item_car6_Wheel1 = "car6_Wheel1";
        public static string Item_car6_Wheel2 = "car6_Wheel2";
        public static string Item_car6_Wheel3 = "car6_Wheel3";
        public static string Item_car6_Wheel4 = "car6_Wheel4";
        public static string Item_car6_Wheel5 = "car6_Wheel5";
        /// <summary>
        /// The single user record has a key equal to its group name, UserData.
        /// </summary>
        public static string UserData_UserData = "UserData";
        /// <summary>
        /// Four scene keys, scene1 to scene4; like the level keys, they carry a number suffix that
        /// starts at 1 with no gaps.
        /// </summary>
        public static string SceneData_scene1 = "scene1";
        public static string SceneData_scene2 = "scene2";
        public static string SceneData_scene3 = "scene3";
        public static string SceneData_scene4 = "scene4";
    }
}
