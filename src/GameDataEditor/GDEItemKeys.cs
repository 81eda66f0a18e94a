namespace GameDataEditor
{
    /// <summary>
    /// Each string here is a row id in the game data. It becomes the _key of a data object, and
    /// saved values are stored under "&lt;row id&gt;_&lt;field key&gt;", for example "level1_hp".
    /// </summary>
    public class GDEItemKeys
    {	
		/// <summary>
		/// All members are static, so instances carry no state of their own.
		/// </summary>
		public GDEItemKeys() {}
		
		// level Data
		public static string LevelData_level1 = "level1"; // Row Id level1
		/// <summary>
		/// Level row ids run from level1 to level43 with no gaps. Code that builds "level" + n
		/// relies on n staying within 1 to 43.
		/// </summary>
		public static string LevelData_level2 = "level2"; // Row Id level2
		public static string LevelData_level3 = "level3"; // Row Id level3
		public static string LevelData_level4 = "level4"; // Row Id level4
		public static string LevelData_level5 = "level5"; // Row Id level5
		public static string LevelData_level6 = "level6"; // Row Id level6
		public static string LevelData_level7 = "level7"; // Row Id level7
		public static string LevelData_level8 = "level8"; // Row Id level8
		public static string LevelData_level9 = "level9"; // Row Id level9
		public static string LevelData_level10 = "level10"; // Row Id level10
		public static string LevelData_level11 = "level11"; // Row Id level11
		public static string LevelData_level12 = "level12"; // Row Id level12
		public static string LevelData_level13 = "level13"; // Row Id level13
		public static string LevelData_level14 = "level14"; // Row Id level14
		public static string LevelData_level15 = "level15"; // Row Id level15
		public static string LevelData_level16 = "level16"; // Row Id level16
		public static string LevelData_level17 = "level17"; // Row Id level17
		public static string LevelData_level18 = "level18"; // Row Id level18
		public static string LevelData_level19 = "level19"; // Row Id level19
		public static string LevelData_level20 = "level20"; // Row Id level20
		public static string LevelData_level21 = "level21"; // Row Id level21
		public static string LevelData_level22 = "level22"; // Row Id level22
		public static string LevelData_level23 = "level23"; // Row Id level23
		public static string LevelData_level24 = "level24"; // Row Id level24
		public static string LevelData_level25 = "level25"; // Row Id level25
		public static string LevelData_level26 = "level26"; // Row Id level26
		public static string LevelData_level27 = "level27"; // Row Id level27
		public static string LevelData_level28 = "level28"; // Row Id level28
		public static string LevelData_level29 = "level29"; // Row Id level29
		public static string LevelData_level30 = "level30"; // Row Id level30
		public static string LevelData_level31 = "level31"; // Row Id level31
		public static string LevelData_level32 = "level32"; // Row Id level32
		public static string LevelData_level33 = "level33"; // Row Id level33
		public static string LevelData_level34 = "level34"; // Row Id level34
		public static string LevelData_level35 = "level35"; // Row Id level35
		public static string LevelData_level36 = "level36"; // Row Id level36
		public static string LevelData_level37 = "level37"; // Row Id level37
		public static string LevelData_level38 = "level38"; // Row Id level38
		public static string LevelData_level39 = "level39"; // Row Id level39
		public static string LevelData_level40 = "level40"; // Row Id level40
		public static string LevelData_level41 = "level41"; // Row Id level41
		public static string LevelData_level42 = "level42"; // Row Id level42
		public static string LevelData_level43 = "level43"; // Row Id level43
		
		// Car Data
		public static string Car_car1 = "car1"; // Row Id car1
		/// <summary>
		/// There are six vehicle rows, car1 to car6. Each one has five paint rows, five wheel rows
		/// and one trashmaster row below.
		/// </summary>
		public static string Car_car2 = "car2"; // Row Id car2
		public static string Car_car3 = "car3"; // Row Id car3
		public static string Car_car4 = "car4"; // Row Id car4
		public static string Car_car5 = "car5"; // Row Id car5
		public static string Car_car6 = "car6"; // Row Id car6
		
		// Item Data
		public static string Item_car1_Paint1 = "car1_Paint1"; // Row Id car1_Paint1
		/// <summary>
		/// Paint ids follow the pattern "car&lt;N&gt;_Paint&lt;M&gt;", with N from 1 to 6 and M
		/// from 1 to 5, which gives 30 rows. A lookup built from car and slot numbers must match
		/// this exact casing.
		/// </summary>
		public static string Item_car1_Paint2 = "car1_Paint2"; // Row Id car1_Paint2
		public static string Item_car1_Paint3 = "car1_Paint3"; // Row Id car1_Paint3
		public static string Item_car1_Paint4 = "car1_Paint4"; // Row Id car1_Paint4
		public static string Item_car1_Paint5 = "car1_Paint5"; // Row Id car1_Paint5
		public static string Item_car2_Paint1 = "car2_Paint1"; // Row Id car2_Paint1
		public static string Item_car2_Paint2 = "car2_Paint2"; // Row Id car2_Paint2
		public static string Item_car2_Paint3 = "car2_Paint3"; // Row Id car2_Paint3
		public static string Item_car2_Paint4 = "car2_Paint4"; // Row Id car2_Paint4
		public static string Item_car2_Paint5 = "car2_Paint5"; // Row Id car2_Paint5
		public static string Item_car3_Paint1 = "car3_Paint1"; // Row Id car3_Paint1
		public static string Item_car3_Paint2 = "car3_Paint2"; // Row Id car3_Paint2
		public static string Item_car3_Paint3 = "car3_Paint3"; // Row Id car3_Paint3
		public static string Item_car3_Paint4 = "car3_Paint4"; // Row Id car3_Paint4
		public static string Item_car3_Paint5 = "car3_Paint5"; // Row Id car3_Paint5
		public static string Item_car4_Paint1 = "car4_Paint1"; // Row Id car4_Paint1
		public static string Item_car4_Paint2 = "car4_Paint2"; // Row Id car4_Paint2
		public static string Item_car4_Paint3 = "car4_Paint3"; // Row Id car4_Paint3
		public static string Item_car4_Paint4 = "car4_Paint4"; // Row Id car4_Paint4
		public static string Item_car4_Paint5 = "car4_Paint5"; // Row Id car4_Paint5
		public static string Item_car5_Paint1 = "car5_Paint1"; // Row Id car5_Paint1
		public static string Item_car5_Paint2 = "car5_Paint2"; // Row Id car5_Paint2
		public static string Item_car5_Paint3 = "car5_Paint3"; // Row Id car5_Paint3
		public static string Item_car5_Paint4 = "car5_Paint4"; // Row Id car5_Paint4
		public static string Item_car5_Paint5 = "car5_Paint5"; // Row Id car5_Paint5
		public static string Item_car6_Paint1 = "car6_Paint1"; // Row Id car6_Paint1
		public static string Item_car6_Paint2 = "car6_Paint2"; // Row Id car6_Paint2
		public static string Item_car6_Paint3 = "car6_Paint3"; // Row Id car6_Paint3
		public static string Item_car6_Paint4 = "car6_Paint4"; // Row Id car6_Paint4
		public static string Item_car6_Paint5 = "car6_Paint5"; // Row Id car6_Paint5
		/// <summary>
		/// Wheel ids use the same pattern as paint, "car&lt;N&gt;_Wheel&lt;M&gt;", which gives
		/// another 30 rows.
		/// </summary>
		public static string Item_car1_Wheel1 = "car1_Wheel1"; // Row Id car1_Wheel1
		public static string Item_car1_Wheel2 = "car1_Wheel2"; // Row Id car1_Wheel2
		public static string Item_car1_Wheel3 = "car1_Wheel3"; // Row Id car1_Wheel3
		public static string Item_car1_Wheel4 = "car1_Wheel4"; // Row Id car1_Wheel4
		public static string Item_car1_Wheel5 = "car1_Wheel5"; // Row Id car1_Wheel5
		public static string Item_car2_Wheel1 = "car2_Wheel1"; // Row Id car2_Wheel1
		public static string Item_car2_Wheel2 = "car2_Wheel2"; // Row Id car2_Wheel2
		public static string Item_car2_Wheel3 = "car2_Wheel3"; // Row Id car2_Wheel3
		public static string Item_car2_Wheel4 = "car2_Wheel4"; // Row Id car2_Wheel4
		public static string Item_car2_Wheel5 = "car2_Wheel5"; // Row Id car2_Wheel5
		public static string Item_car3_Wheel1 = "car3_Wheel1"; // Row Id car3_Wheel1
		public static string Item_car3_Wheel2 = "car3_Wheel2"; // Row Id car3_Wheel2
		public static string Item_car3_Wheel3 = "car3_Wheel3"; // Row Id car3_Wheel3
		public static string Item_car3_Wheel4 = "car3_Wheel4"; // Row Id car3_Wheel4
		public static string Item_car3_Wheel5 = "car3_Wheel5"; // Row Id car3_Wheel5
		public static string Item_car4_Wheel1 = "car4_Wheel1"; // Row Id car4_Wheel1
		public static string Item_car4_Wheel2 = "car4_Wheel2"; // Row Id car4_Wheel2
		public static string Item_car4_Wheel3 = "car4_Wheel3"; // Row Id car4_Wheel3
		public static string Item_car4_Wheel4 = "car4_Wheel4"; // Row Id car4_Wheel4
		public static string Item_car4_Wheel5 = "car4_Wheel5"; // Row Id car4_Wheel5
		public static string Item_car5_Wheel1 = "car5_Wheel1"; // Row Id car5_Wheel1
		public static string Item_car5_Wheel2 = "car5_Wheel2"; // Row Id car5_Wheel2
		public static string Item_car5_Wheel3 = "car5_Wheel3"; // Row Id car5_Wheel3
		public static string Item_car5_Wheel4 = "car5_Wheel4"; // Row Id car5_Wheel4
		public static string Item_car5_Wheel5 = "car5_Wheel5"; // Row Id car5_Wheel5
		public static string Item_car6_Wheel1 = "car6_Wheel1"; // Row Id car6_Wheel1
		public static string Item_car6_Wheel2 = "car6_Wheel2"; // Row Id car6_Wheel2
		public static string Item_car6_Wheel3 = "car6_Wheel3"; // Row Id car6_Wheel3
		public static string Item_car6_Wheel4 = "car6_Wheel4"; // Row Id car6_Wheel4
		public static string Item_car6_Wheel5 = "car6_Wheel5"; // Row Id car6_Wheel5
		/// <summary>
		/// There is one trashmaster row per car, numbered 1 to 6 to match car1 to car6.
		/// </summary>
		public static string Item_trashmaster1 = "trashmaster1"; // Row Id trashmaster1
		public static string Item_trashmaster2 = "trashmaster2"; // Row Id trashmaster2
		public static string Item_trashmaster3 = "trashmaster3"; // Row Id trashmaster3
		public static string Item_trashmaster4 = "trashmaster4"; // Row Id trashmaster4
		public static string Item_trashmaster5 = "trashmaster5"; // Row Id trashmaster5
		public static string Item_trashmaster6 = "trashmaster6"; // Row Id trashmaster6
		
		// User Data
		public static string UserData_UserData = "UserData"; // Row Id UserData

    }

}
