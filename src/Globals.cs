/*
 * Holds the game-wide constants and the translation table. LoadAllText walks every object tagged
 * Text and hands it to LoadText, which strips the Text_ prefix from the object name to get a key.
 * It then picks the entry at the saved user's language index, reverses it for index 0 and sets the
 * matching font. The panels call LoadAllText after any language change or after renaming a text
 * object. Piece lookups, star grading and piece values are kept here as shared helpers.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public static class Globals {
    public static bool debug = false;
    public static int numVersion = 22;
    /// <summary>
    /// MenuScript.Start runs the normal menu only while today is earlier than this value; on or
    /// after it, only the expiry panel is shown.
    /// </summary>
    public static DateTime expireDate = new DateTime (2016, 6, 1);
    public static int[] starsForPieces = new int[] { 0, 250, 1500, 4000, 10000, 15000 };
    public static int[] starsForLevels = new int[] { 0, 30, 80, 170, 230, 300, 350, 400, 450, 500 };
    /// <summary>
    /// Levels uses this as the number of level buttons in the package panel, so a package can show
    /// at most this many problems.
    /// </summary>
    public static int numLevelsInPackage = 25;
    public static int numPackages = 10;
    public static int numMaps = 4;
    /// <summary>
    /// Built once by CreateDictionary during static initialisation; every other text lookup reads
    /// this shared instance.
    /// </summary>
    public static Dictionary<string, string[]> dic = CreateDictionary ();
    public static float boardCellSize = 1.585f;
    public static float boardX = 100;
    public static float boardY = 100;
    public static float guideX = -5.55f;
    public static float guideY = 5.77f;
    public static Color guideColor = Color.blue;
    /// <summary>
    /// Char literals convert implicitly to int keys, so this is indexed by a character code. Each
    /// upper- and lowercase letter gives the same piece name.
    /// </summary>
    public static Dictionary<int, string> piecesAscii = new Dictionary<int, string> () {
        {'B', "Bishop"},
        {'K', "King"},
        {'N', "Knight"},
        {'P', "Pawn"},
        {'Q', "Queen"},
        {'R', "Rook"},
        {'b', "Bishop"},
        {'k', "King"},
        {'n', "Knight"},
        {'p', "Pawn"},
        {'q', "Queen"},
        {'r', "Rook"},
    };
    /// <summary>
    /// Gives the side for the same letters: uppercase is White and lowercase is Black.
    /// </summary>
    public static Dictionary<int, string> colorAscii = new Dictionary<int, string> () {
        {'B', "White"},
        {'K', "White"},
        {'N', "White"},
        {'P', "White"},
        {'Q', "White"},
        {'R', "White"},
        {'b', "Black"},
        {'k', "Black"},
        {'n', "Black"},
        {'p', "Black"},
        {'q', "Black"},
        {'r', "Black"},
    };
    /// <summary>
    /// Levels draws this many large stars on the time-trial button and awards the cup only when the
    /// saved count equals it.
    /// </summary>
    public static int TimeTrialNumProblems = 10;
    public static float timeDelayAfterPosition = 4.0f;
    /// <summary>
    /// CodePanel lowercases user input before comparing it with this value.
    /// </summary>
    public static string code = "unlock-code-placeholder";


    /// <summary>
    /// Jumps straight to a fixed level by setting the static state that the Game scene reads. The
    /// scene is loaded only if it is not already current.
    /// </summary>
    public static void Debug ()
    {
        Levels.numMap = 1;
        Game.numLevelPackage = 1;
        Game.numLevel = 12;
        Game.mode = "EatAll";

        if (Application.loadedLevelName != "Game")
            Application.LoadLevel ("Game");
    }

	/// <summary>
	/// Thresholds are checked from the top down. For example, 1.0 gives 3, 0.7 gives 2, 0.5 gives 1
	/// and 0.2 gives 0. Any value of 1 or above, including over 1, gives 3.
	/// </summary>
	public static int CalculateStars(float percents){
		if (percents >= 1.0f)
			return 3;
		else if (percents >= 0.666f)
			return 2;
		else if (percents >= 0.333f)
			return 1;
		else return 0;
	}


    /// <summary>
    /// Each value holds one string per language index, and LoadText indexes it with the saved
    /// language. Every entry therefore needs at least as many elements as the highest language
    /// index in use. Keys that are assigned twice keep the later value.
    /// </summary>
    public static Dictionary<string,string[]> CreateDictionary(){
        Dictionary<string, string[]> dic = new Dictionary<string, string[]>();
        // Index 0 entries are Hebrew and are stored in logical order; LoadText reverses them when
        // drawing.
        dic["pelrotia chess"] = new string[] { "שחמט זנטור", "PELROTIA CHESS", "Зентор шахматы"};
        dic["your winning move"] = new string[] { "מהלך מנצח", "Your winning move", "Ваш выигрышный ход"};
        dic["www.pelrotiachess.com"] = new string[] { "www.pelrotiachess.example", "www.pelrotiachess.example", "www.pelrotiachess.example"};
        dic["start"] = new string[] { "התחל", "Start", "Начать"};
        dic["choose language"] = new string[] { "בחר שפה:", "Choose Language:", "Выберите язык:"};
        dic["enter name"] = new string[] { "הכנס את שמך:", "Enter your name:", "Введите свое имя:"};
        dic["chess world"] = new string[] { "עולם השחמט", "Chess World", "Шахматы Мир"};
        dic["select player"] = new string[] { "בחר שחקן", "Select a Player", "Выберите игрока"};
        dic["test"] = new string[] { "מבחן", "Test", "Tест"};
        dic["play chess"] = new string[] { "שחק שחמט", "Play Chess", "Играть в шахматы"};
        dic["next"] = new string[] { "קדימה", "Next", "Tест"};
        dic["back"] = new string[] { "אחורה", "Back", "Tест"};

        dic["settings"] = new string[] { "הגדרות", "Settings", "настройки"};
        dic["pieces"] = new string[] { "כלים", "Pieces", "Фигуры"};
        dic["language"] = new string[] { "שפה", "Language", "Язык"};
        dic["autoNextLevel"] = new string[] { "לשלב הבא \n מעבר אוטומטי", "Auto move to \n next level", "Язык"};
        dic["paused"] = new string[] { "פסק זמן", "Paused", "Пауза"};
        dic["resume"] = new string[] { "המשך", "Resume", "продолжать"};
        dic["restart"] = new string[] { "מחדש", "Restart", "перезапуск"};
        dic["levels"] = new string[] { "שלבים", "Levels", "Уровни"};
        dic["home"] = new string[] { "ראשי תפריט", "Home", "домой"};

        dic["time trial finished great"] = new string[] { "מצוין!", "Excellent!", "Отлично!"};
        dic["time trial finished try again"] = new string[] { "נסה שוב", "Try Again", "Попробуй еще раз"};
        dic["level failed"] = new string[] { "נסה שוב", "Try Again", "Попробуй еще раз"};
        dic["level cleared"] = new string[] { "הצלחת!", "Level Cleared!", "Молодец!"};
        dic["level cleared1"] = new string[] { "טוב!", "Good!", "Хорошо!"};
        dic["level cleared2"] = new string[] { "גדול!", "Great!", "Молодец!"};
        dic["level cleared3"] = new string[] { "מצוין!", "Excellent!", "Отлично!"};




        // Keys of the form levelM-P are requested by Levels.PanelLoad, which renames its title
        // object to Text_levelM-P. Map 1 package 3, for example, reads level1-3.
        dic["level0-0"] = new string[] { "צריח", "Rook", "Взять фигуру"};
        dic["level0-1"] = new string[] { "רץ", "Bishop", "Взять сильнейшую фигуру"};
        dic["level0-2"] = new string[] { "מלכה", "Queen", "Обьяви шах"};
        dic["level0-3"] = new string[] { "רגלי", "Pawn", "Мат в один ход"};
        dic["level0-4"] = new string[] { "פרש", "Knight", "Двойной удар"};
        dic["level0-5"] = new string[] { "מלך", "King", "Сквозной шах"};
        dic["level0-6"] = new string[] { "כל הכלים", "All Pieces", "Связка"};
        dic["level0-7"] = new string[] { "הכה את הכלי השווה יותר", "Smart Capture", ""};
        dic["level0-8"] = new string[] { "תן שח", "Give a check", "Tактика"};


        dic["level1-0"] = new string[] { "מלכה נותנת מט", "Checkmating with the queen", "Взять фигуру"};
        dic["level1-1"] = new string[] { "צריח נותן מט", "Checkmating with the rook", "Взять сильнейшую фигуру"};
        dic["level1-2"] = new string[] { "רץ נותן מט", "Checkmating with the bishop", "Обьяви шах"};
        dic["level1-3"] = new string[] { "פרש נותן מט", "Checkmating with the knight", "Мат в один ход"};
        dic["level1-4"] = new string[] { "רגלי נותן מט", "Checkmating with the pawn", "Двойной удар"};
        dic["level1-5"] = new string[] { "מט תוך כדי הכתרת רגלי", "Checkmating with a promoted pawn", "Сквозной шах"};
        dic["level1-6"] = new string[] { "המלך כמסייע לכלים לתת מט", "Using a king to assist in a checkmate", "Связка"};
        dic["level1-7"] = new string[] { "מט בתחילת המשחק", "Checkmating at the start of the game", ""};
        dic["level1-8"] = new string[] { "בדוק את עצמך 1", "Checkmate Mix 1", "Tактика"};
        dic["level1-9"] = new string[] { "בדוק את עצמך 2", "Checkmate Mix 2", "Мат в два хода"};

        dic["level2-0"] = new string[] { "רגלי מבצע איום כפול", "Double attack with a pawn", "Взять фигуру"};
        dic["level2-1"] = new string[] { "רץ מבצע איום כפול", "Double attack with a bishop", "Взять сильнейшую фигуру"};
        dic["level2-2"] = new string[] { "צריח מבצע איום כפול", "Double attack with a rook", "Обьяви шах"};
        dic["level2-3"] = new string[] { "מלכה מבצעת איום כפול", "Double attack with a queen", "Мат в один ход"};
        dic["level2-4"] = new string[] { "פרש מבצע איום כפול", "Double attack with a knight", "Двойной удар"};
        dic["level2-5"] = new string[] { "מלך מבצע איום כפול", "Double attack with a king", "Сквозной шах"};
        dic["level2-6"] = new string[] { "שח עקיף", "Discovered check", "Связка"};
        dic["level2-7"] = new string[] { "איום עקיף עם שח", "Discovered check with an attack", ""};
        dic["level2-8"] = new string[] { "שח כפול", "Double check", "Tактика"};
        dic["level2-9"] = new string[] { "ריתוק", "Pin", "Мат в два хода"};


        dic["level3-0"] = new string[] { "טקטיקה 1", "Mix Tactics 1", "Взять фигуру"};
        dic["level3-1"] = new string[] { "טקטיקה 2", "Mix Tactics 2", "Взять сильнейшую фигуру"};
        dic["level3-2"] = new string[] { "מלכה נותנת מט בשני מסעים", "Checkmate in two: The Queen", "Обьяви шах"};
        dic["level3-3"] = new string[] { "צריח נותן מט בשני מסעים", "Checkmate in two: The Rook", "Мат в один ход"};
        dic["level3-4"] = new string[] { "רץ נותן מט בשני מסעים", "Checkmate in two: The Bishop", "Двойной удар"};
        dic["level3-5"] = new string[] { "פרש נותן מט בשני מסעים", "Checkmate in two: The Knight", "Сквозной шах"};
        dic["level3-6"] = new string[] { "תחבולות תיקו", "Forcing a Stalemate", "" };
        dic["level3-7"] = new string[] { "מבחן מט בשני מסעים 1", "Checkmate in two Mix 1" , "Tактика" };
        dic["level3-8"] = new string[] { "מבחן מט בשני מסעים 2", "Checkmate in two Mix 2", "Мат в два хода" };





        // These mode keys also key the button colour table in Levels.PanelLoad.
        dic["Puzzles"] = new string[] { "טקטיקה", "Tactics", "Tактика"};
        dic["EatAll"] = new string[] { "תפוס ת'מפלצות", "Capture the Monsters", "Tактика"};
        dic["CollectPoints"] = new string[] { "אסוף נקודות", "Collect Points", "Tактика"};
        dic["HitAllTargets"] = new string[] { "פגע במטרות", "Hit the Targets", "Tактика"};
        dic["Maze"] = new string[] { "מבוך", "Maze", "Tактика"};


        dic["PlayChess"] = new string[] { "שחק שחמט", "Play Chess", "Tактика"};
        dic["chooseLevel"] = new string[] { "בחר רמה", "Choose Level", "Tактика"};
        dic["beginner"] = new string[] { "מתחיל", "beginner", "Tактика"};
        dic["intermediate"] = new string[] { "בינוני", "intermediate", "Tактика"};
        dic["advanced"] = new string[] { "מתקדם", "advanced", "Tактика"};
        dic["master"] = new string[] { "מומחה", "master", "Tактика"};
        dic["example"] = new string[] { "דוגמא", "Example", "Tактика"};


        dic["the full game"] = new string[] { "גרסת הדפדפן של המשחק ניתנת רק לתלמידי התוכנית שחמט זנטור", "The full game availble only to Pelrotia Chess students", "Tактика"};
        dic["enter the code"] = new string[] { "הכנס את הקוד להמשך", "Enter the code to continue", "Tактика"};
        dic["code"] = new string[] { "קוד", "Code", "Tактика"};
        dic["wrong code"] = new string[] { "קוד שגוי", "Wrong Code", "Tактика"};
        dic["continue"] = new string[] { "המשך", "Continue", "Tактика"};




        return dic;
    }

    /// <summary>
    /// Only objects tagged Text are updated. Inactive objects are not returned by
    /// FindGameObjectsWithTag, so panels refresh again when they open.
    /// </summary>
    public static void LoadAllText(){
        GameObject[] texts = GameObject.FindGameObjectsWithTag("Text");
        foreach (GameObject g in texts) {
            Globals.LoadText (g);
        }
    }

    /// <summary>
    /// A name without a matching key leaves the object unchanged. For example, Text_start becomes
    /// start and shows index 1 for language 1. The saved language must also index Fonts.fonts.
    /// </summary>
    public static void LoadText(GameObject textObject){
        if (Globals.dic.ContainsKey(textObject.name.Replace("Text_", "").ToString())) {
            string s = Globals.dic[textObject.name.Replace("Text_", "").ToString()] [SaveLoad.savedUser.language];
            // Language 0 text is reversed character by character, so abc is drawn as cba.
            if (SaveLoad.savedUser.language == 0)
                s = Globals.ReverseString (s);
            textObject.GetComponent<UnityEngine.UI.Text> ().text = s;
            Font font = Fonts.fonts [SaveLoad.savedUser.language];
            textObject.GetComponent<UnityEngine.UI.Text> ().font = font;
        }
    }

    /// <summary>
    /// Copies the characters into an array, reverses it in place and builds a new string from it.
    /// </summary>
    public static string ReverseString(string s)
    {
        char[] charArray = s.ToCharArray();
        System.Array.Reverse(charArray);
        return new string(charArray);
    }

    /// <summary>
    /// Returns the usual material values, with King set to 100 so it outranks every other piece.
    /// Any name not listed, including lowercase names, returns 0.
    /// </summary>
    internal static int GetPieceValue (string piece)
    {
        switch (piece) {
        case "Pawn": return 1;
        case "Knight": return 3;
        case "Bishop": return 3;
        case "Rook": return 5;
        case "Queen": return 9;
        case "King": return 100;
        default: return 0;
        }
    }
}
