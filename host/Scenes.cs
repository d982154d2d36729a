// The scene table: each scene of the game by name and build index (0 Splash, 1 Menu, 2 Story,
// 3 ChooseMap, 4-7 Map1-Map4, 8 Game), built from code with every object its scripts use by field
// or by name. Art, fonts and sounds are blank named placeholders; the level files come from Data/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every scene is built from code by one of the static builders below, and Register only hands each
/// builder to Engine.AddScene as a delegate. No scene objects exist until a builder is run.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// There are twelve piece names, White pawn to king and then Black pawn to king. Common
    /// prefixes them once per piece set, so "Default" and "WhitePawn" name the sprite
    /// "DefaultWhitePawn".
    /// </summary>
    static readonly string[] pieceNames = { "WhitePawn", "WhiteKnight", "WhiteBishop", "WhiteRook", "WhiteQueen", "WhiteKing", "BlackPawn", "BlackKnight", "BlackBishop", "BlackRook", "BlackQueen", "BlackKing" };

    /// <summary>The panels of the loaded scene, for the host to print the open ones.</summary>
    public static readonly List<GameObject> panels = new List<GameObject>();

    public static void Register()
    {
        Engine.AddScene("Splash", Splash);
        Engine.AddScene("Menu", Menu);
        Engine.AddScene("Story", Story);
        Engine.AddScene("ChooseMap", ChooseMap);
        // A C# for loop shares one variable across its iterations, so the lambda captures the
        // per-iteration copy numMap. If it captured map, every map scene would see 5 after the
        // loop ends. Here Map1 builds Map(0) and Map4 builds Map(3).
        for (int map = 1; map <= 4; map++)
        {
            int numMap = map - 1;
            Engine.AddScene("Map" + map, () => Map(numMap));
        }
        Engine.AddScene("Game", Game);
    }

    /// <summary>
    /// Each builder starts with Common, which also empties panels. Without that call, the previous
    /// scene's panels would stay in the list the host prints.
    /// </summary>
    static void Splash()
    {
        Common(true);
        Texts(null, "pelrotia chess", "your winning move", "www.pelrotiachess.com");
        // The Image shares the object with Fading because Fading fetches its Image from its own
        // GameObject each frame.
        Make("SplashScreen", null, typeof(SplashScreen), typeof(Fading), typeof(Image));
    }

    static void Menu()
    {
        Common(true);
        Texts(null, "pelrotia chess", "start", "play chess");
        MenuScript menu = Add<MenuScript>("MenuScript");
        // The six piece sprites are named "Piece0" to "Piece5".
        menu.pieces = Placeholders("Piece", 6);
        menu.currentUserButtonText = Make("CurrentUserButtonText", null, typeof(Text));

        menu.chooseLanguagePanel = Panel("ChooseLanguagePanel", typeof(ChooseLanguagePanel));
        Texts(menu.chooseLanguagePanel.transform, "choose language");

        menu.enterNamePanel = Panel("EnterNamePanel", typeof(EnterNamePanel));
        Texts(menu.enterNamePanel.transform, "enter name");
        menu.enterNamePanel.GetComponent<EnterNamePanel>().enterNameText = Make("Text", menu.enterNamePanel.transform, typeof(Text)).GetComponent<Text>();

        menu.selectPlayerPanel = Panel("SelectPlayerPanel", typeof(SelectPlayerPanel));
        Texts(menu.selectPlayerPanel.transform, "select player");
        SelectPlayerPanel select = menu.selectPlayerPanel.GetComponent<SelectPlayerPanel>();
        // The toggle and its Label and Piece/Image children are made on the object that
        // Engine.Prefab returns. SelectPlayerPanel then receives that object as its template.
        GameObject toggle = Engine.Prefab(Make("SelectPlayerToggle", null, typeof(Toggle)));
        Make("Label", toggle.transform, typeof(Text));
        Make("Image", Make("Piece", toggle.transform).transform, typeof(Image));
        select.selectPlayerToggle = toggle;
        // The cast on the next line only works because a RectTransform is among the components
        // added here. Setting it gives the toggle row a size of 400 by 60.
        select.selectPlayerToggles = Make("SelectPlayerToggles", menu.selectPlayerPanel.transform, typeof(RectTransform), typeof(ToggleGroup));
        ((RectTransform)select.selectPlayerToggles.transform).sizeDelta = new Vector2(400, 60);
        select.selectPlayerScrollBar = Make("Scrollbar", menu.selectPlayerPanel.transform, typeof(Scrollbar));

        // BetaExpirePanel has no script of its own, only the Animator that Panel adds.
        menu.BetaExpirePanel = Panel("BetaExpirePanel");
        menu.infoPanel = Panel("InfoPanel", typeof(InfoPanel));
        SettingsPanel();
        Make("MenuSounds", null, typeof(MenuSounds), typeof(AudioSource)).GetComponent<MenuSounds>().buttonClick = new AudioClip { name = "buttonClick" };
    }

    static void Story()
    {
        // Common(false) makes only the music object, so this scene has no Fonts, no Sprites and no
        // panels.
        Common(false);
        Add<Story>("Story").slider = Make("Slider", null, typeof(Slider));
    }

    static void ChooseMap()
    {
        // ChooseMap holds nothing but the music object.
        Common(false);
    }

    /// <summary>
    /// numMap counts from 0 while the scene and Data folder names count from 1. Map(1) is scene
    /// Map2, reads Data/Map2 and makes the text "Text_level1-0".
    /// </summary>
    static void Map(int numMap)
    {
        Common(true);
        // Every map scene loads the files of all four maps, not just its own.
        AddFiles();
        StarsCounter counter = Add<StarsCounter>("StarsCounter");
        counter.text = Make("Text", counter.transform, typeof(Text));

        Levels levels = Add<Levels>("Levels");
        levels.font = new Font { name = "Font" };
        levels.panelLevelLock = new Sprite { name = "PanelLevelLock" };
        levels.spriteStarActive = new Sprite { name = "StarActive" };
        levels.spriteStarInActive = new Sprite { name = "StarInActive" };
        levels.spriteLargeStarActive = new Sprite { name = "LargeStarActive" };
        levels.spriteLargeStarInActive = new Sprite { name = "LargeStarInActive" };
        levels.Panel = Panel("Panel");
        Transform panel = levels.Panel.transform;
        // levelNameObject is the only text of this call, e.g. "Text_level0-0" in Map1.
        levels.levelNameObject = Texts(panel, "level" + numMap + "-0")[0];
        Texts(panel, "test", "play chess");
        // One button is made per level in a package. Each holds a Lock, a Text and the stars Star0
        // to Star2.
        for (int i = 0; i < Globals.numLevelsInPackage; i++)
        {
            GameObject button = Make("Panel_Button_" + i, panel, typeof(Button), typeof(Image));
            Children(button.transform, "Lock");
            Make("Text", button.transform, typeof(Text));
            for (int s = 0; s < 3; s++)
                Make("Star" + s, button.transform, typeof(Image));
        }
        // The time-trial button has one lowercase "star" child per time-trial problem, while the
        // play-chess button below has three.
        GameObject timeTrial = Make("Panel_Button_TimeTrial", panel, typeof(Button));
        for (int s = 0; s < Globals.TimeTrialNumProblems; s++)
            Make("star" + s, timeTrial.transform, typeof(Image));
        GameObject playChess = Make("Panel_Button_PlayChess", panel, typeof(Button));
        for (int s = 0; s < 3; s++)
            Make("star" + s, playChess.transform, typeof(Image));
        levels.panelArrowRight = Make("PanelArrowRight", panel, typeof(Button));
        levels.panelArrowLeft = Make("PanelArrowLeft", panel, typeof(Button));

        // One Level_i button is made for each Package*.json file in this map's Data folder. With
        // five files, Level_0 shows no Lock, Level_1 to Level_4 show one, and Level_3 and Level_4
        // also get a LockNew child.
        for (int i = 0; i < Directory.GetFiles(DataPath("Map" + (numMap + 1)), "Package*.json").Length; i++)
        {
            GameObject level = Make("Level_" + i, null, typeof(Button), typeof(Animator));
            Children(level.transform, "Lock", "Star1", "Star2", "Star3", "CupPlayChess", "CupTimeTrial");
            // Lock was made by the Children call just above, so FindChild finds it.
            level.transform.FindChild("Lock").gameObject.SetActive(i != 0);
            if (i >= 3)
                Children(level.transform, "LockNew");
        }
        Texts(null, "next", "back");
        Children(Make("NextButton", null, typeof(Button)).transform, "LockNew");

        // The code entry panel keeps its InputField and texts inside a Container, and levels gets
        // the panel's CodePanel component.
        GameObject code = Panel("CodePanel", typeof(CodePanel));
        Texts(code.transform, "the full game", "enter the code");
        GameObject container = Make("Container", code.transform);
        Make("InputField", container.transform, typeof(InputField));
        Texts(container.transform, "wrong code", "code", "continue");
        levels.codePanel = code.GetComponent<CodePanel>();
        SettingsPanel();
    }

    static void Game()
    {
        Common(true);
        AddFiles();
        // The AudioSource is added to the same object as Sounds.
        Sounds sounds = Add<Sounds>("Sounds");
        sounds.gameObject.AddComponent<AudioSource>();
        // Reflection gives every public AudioClip field of Sounds a clip named after the field. A
        // new clip field therefore needs no change here.
        foreach (System.Reflection.FieldInfo field in typeof(Sounds).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            field.SetValue(sounds, new AudioClip { name = field.Name });

        Board board = Add<Board>("Board");
        // The piece prefab is tagged "Piece" and carries its drag and drop sounds plus a
        // self-removing drag effect.
        GameObject piece = Engine.Prefab(Make("Piece", null, typeof(Piece), typeof(SpriteRenderer), typeof(Animator), typeof(AudioSource)));
        piece.tag = "Piece";
        piece.GetComponent<Piece>().dragSound = new AudioClip { name = "dragSound" };
        piece.GetComponent<Piece>().dropSound = new AudioClip { name = "dropSound" };
        piece.GetComponent<Piece>().dragParticle = Effect("DragParticle");
        board.pieceObject = piece;
        board.monsterObject = Engine.Prefab(Make("Monster", null, typeof(Monster), typeof(SpriteRenderer), typeof(Animator)));
        board.itemObject = Engine.Prefab(Make("Item", null, typeof(Item), typeof(SpriteRenderer), typeof(Animator)));
        board.cageObject = Engine.Prefab(Make("Cage", null, typeof(SpriteRenderer)));

        Add<Guide>("Guide").guideObject = Engine.Prefab(Make("GuideObject", null, typeof(GuideObject), typeof(SpriteRenderer)));

        ParticleManager particles = Add<ParticleManager>("ParticleManager");
        // The check effect keeps its Bolt particle system as a child.
        GameObject check = Engine.Prefab(Make("CheckParticle", null, typeof(ParticleRayCheck), typeof(ParticleSystem)));
        check.GetComponent<ParticleRayCheck>().bolt = Make("Bolt", check.transform, typeof(ParticleSystem));
        particles.checkParticle = check;
        particles.takePieceParticle = Effect("TakePieceParticle");
        particles.promotionParticle = Effect("PromotionParticle");
        particles.castlingParticle = Effect("CastlingParticle");
        particles.valueParticle = Effect("ValueParticle");
        Make("Text PS", particles.valueParticle.transform, typeof(Renderer));
        particles.Fires = new GameObject[4];
        for (int i = 0; i < 4; i++)
            particles.Fires[i] = Make("Fire" + i, particles.transform, typeof(ParticleSystem));
        particles.Explosion = Make("Explosion", particles.transform, typeof(ParticleSystem));
        // ParticleManager must have public fields named texture1, texture3, texture5, texture9 and
        // texture100. GetField returns null for a missing name, and the SetValue call would then
        // throw.
        foreach (int value in new[] { 1, 3, 5, 9, 100 })
            typeof(ParticleManager).GetField("texture" + value).SetValue(particles, new Texture { name = "texture" + value });
        particles.whooshSound = new AudioClip { name = "whooshSound" };

        GameButtons buttons = Add<GameButtons>("GameButtons");
        buttons.levelCleared = Panel("LevelCleared");
        Texts(buttons.levelCleared.transform, "level cleared");
        Children(Make("Container", buttons.levelCleared.transform).transform, "Star0", "Star1", "Star2");
        buttons.levelFailed = Panel("LevelFailed");
        Texts(buttons.levelFailed.transform, "level failed");
        buttons.FailedMonster = Make("FailedMonster", buttons.levelFailed.transform, typeof(Image));
        buttons.packageCleared = Panel("PackageCleared");
        buttons.levelPaused = Panel("LevelPaused");
        Texts(buttons.levelPaused.transform, "paused", "resume", "restart", "levels", "home");
        buttons.timeTrialFinished = Panel("TimeTrialFinished");
        // The time-trial stars here are bare objects under a Container, with no Image, one per
        // time-trial problem.
        GameObject timeTrialStars = Make("TimeTrialStars", Make("Container", buttons.timeTrialFinished.transform).transform);
        for (int i = 0; i < Globals.TimeTrialNumProblems; i++)
            Make("star" + i, timeTrialStars.transform);
        // The panel's text object becomes timeTrialFinishedText.
        buttons.timeTrialFinishedText = Texts(buttons.timeTrialFinished.transform, "time trial finished try again")[0];
        buttons.promotionPanel = Panel("PromotionPanel");
        GameObject promotions = Make("Container", buttons.promotionPanel.transform);
        // Four promotion buttons are made, each with a Button and an Image.
        foreach (string name in new[] { "Knight", "Bishop", "Queen", "Rook" })
            Make(name, promotions.transform, typeof(Button), typeof(Image));

        StarsCounter counter = Add<StarsCounter>("StarsCounter");
        counter.text = Make("Text", counter.transform, typeof(Text));
        TimeTrialStars trialStars = Add<TimeTrialStars>("TimeTrialStars");
        // The three star displays share the same two Sprite objects for active and inactive stars.
        trialStars.stars = Stars(trialStars.transform, Globals.TimeTrialNumProblems);
        trialStars.activeStar = new Sprite { name = "StarActive" };
        trialStars.inActiveStar = new Sprite { name = "StarInActive" };
        PuzzlesStars puzzleStars = Add<PuzzlesStars>("PuzzlesStars");
        puzzleStars.stars = Stars(puzzleStars.transform, 3);
        puzzleStars.activeStar = trialStars.activeStar;
        puzzleStars.inActiveStar = trialStars.inActiveStar;
        PointsSlider points = Add<PointsSlider>("PointsSlider");
        points.sliderObject = Make("Slider", points.transform, typeof(Slider));
        points.handle = Make("Handle", points.transform, typeof(Image));
        points.stars = Stars(points.transform, 3);
        points.activeStar = trialStars.activeStar;
        points.inActiveStar = trialStars.inActiveStar;
        CountDownTime time = Add<CountDownTime>("CountDownTime");
        time.text = Make("Text", time.transform, typeof(Text));
        time.soundTick = new AudioClip { name = "soundTick" };
        CountDownMoves moves = Add<CountDownMoves>("CountDownMoves");
        moves.text = Make("Text", moves.transform, typeof(Text));
        moves.soundTick = time.soundTick;
        GetReady getReady = Add<GetReady>("GetReady");
        getReady.countdownHolder = Make("CountdownHolder", getReady.transform);
        getReady.countdown = Make("Countdown", getReady.countdownHolder.transform, typeof(Text));
        PieceAndMonster pieceAndMonster = Add<PieceAndMonster>("PieceAndMonster");
        pieceAndMonster.piece = Make("Piece", pieceAndMonster.transform, typeof(SpriteRenderer), typeof(Animator));
        pieceAndMonster.monster = Make("Monster", pieceAndMonster.transform, typeof(SpriteRenderer), typeof(Animator));
        PieceSlider pieceSlider = Add<PieceSlider>("PieceSlider");
        pieceSlider.sliderObject = Make("Slider", pieceSlider.transform, typeof(Slider));
        pieceSlider.handle = Make("Handle", pieceSlider.transform, typeof(Image));
        pieceSlider.target = Make("Target", pieceSlider.transform, typeof(Image));
        pieceSlider.pieces = Placeholders("Piece", 6);
        // The handle shows "Piece0" and the target "Piece1", both taken from the slider's own six
        // placeholders.
        pieceSlider.handle.GetComponent<Image>().sprite = pieceSlider.pieces[0];
        pieceSlider.target.GetComponent<Image>().sprite = pieceSlider.pieces[1];
        SettingsPanel();
        // The help button is made here and handed to Game below as helpButton.
        GameObject help = Make("HelpButton", null, typeof(Button));

        GameObject instructions = Panel("Instructions", typeof(Instructions));
        instructions.GetComponent<Instructions>().levelNameObject = Texts(instructions.transform, "example")[0];
        GameObject instructions2 = Panel("Instruction_Panel2");

        Game game = Add<Game>("Game");
        game.gameObject.AddComponent<AudioSource>();
        game.instructionsPanel1 = instructions;
        game.instructionsPanel2 = instructions2;
        game.helpButton = help;
        // One monster sprite is made per package, named "Monster0" upward.
        game.monstersSprites = Placeholders("Monster", Globals.numPackages);
        game.piecesSprites = Placeholders("Piece", 6);
    }

    /// <summary>What every scene holds: the music, and in scenes with texts the fonts and sprites.</summary>
    static void Common(bool texts)
    {
        // Clearing here keeps panels limited to the scene being built, which is what Program
        // prints after the run.
        panels.Clear();
        // The music object is made in every scene, and its clip starts playing at once.
        AudioSource music = Make("MyUnitySingleton", null, typeof(MyUnitySingleton), typeof(AudioSource)).GetComponent<AudioSource>();
        music.clip = new AudioClip { name = "Music" };
        music.Play();
        // Only Story and ChooseMap pass false.
        if (!texts)
            return;
        Fonts fonts = Add<Fonts>("Fonts");
        fonts.font0 = new Font { name = "Font0" };
        fonts.font1 = new Font { name = "Font1" };
        fonts.font2 = new Font { name = "Font2" };
        Sprites sprites = Add<Sprites>("Sprites");
        sprites.piecesDefault = Placeholders("Default", pieceNames);
        sprites.piecesVincen = Placeholders("Vincen", pieceNames);
        sprites.piecesKingdom = Placeholders("Kingdom", pieceNames);
        sprites.monstersHolder = Placeholders("Monster", 6);
        // The item sprites are named "ItemHole", "ItemTarget" and "ItemCup".
        sprites.itemsHolder = Placeholders("Item", "Hole", "Target", "Cup");
    }

    /// <summary>
    /// Each named file must exist under Data/, because Asset reads it immediately and
    /// File.ReadAllText throws on a missing file. Only maps 2 to 4 have a PlayChess file.
    /// </summary>
    static void AddFiles()
    {
        Files files = Add<Files>("Files");
        files.filesLoader1 = Packages(1);
        files.filesLoader2 = Packages(2);
        files.filesLoader3 = Packages(3);
        files.filesLoader4 = Packages(4);
        files.instructionsFileLoader1 = Asset("Map1/Instructions.json");
        files.instructionsFileLoader2 = Asset("Map2/Instructions.json");
        files.instructionsFileLoader3 = Asset("Map3/Instructions.json");
        files.instructionsFileLoader4 = Asset("Map4/Instructions.json");
        files.instructionsMiniGamesFileLoader = Asset("MiniGamesInstructions.json");
        files.playChessFileLoader2 = Asset("Map2/PlayChess.json");
        files.playChessFileLoader3 = Asset("Map3/PlayChess.json");
        files.playChessFileLoader4 = Asset("Map4/PlayChess.json");
    }

    /// <summary>The settings panel of the Menu, the maps and the game, closed.</summary>
    static void SettingsPanel()
    {
        GameObject panel = Panel("SettingsPanel", typeof(SettingsPanel));
        Texts(panel.transform, "settings", "pieces", "language", "autoNextLevel");
        SettingsPanel settings = panel.GetComponent<SettingsPanel>();
        // Three piece toggles and three language toggles are made, each set in its own
        // ToggleGroup.
        settings.piecesToggles = Toggles(panel.transform, "PiecesToggle", 3);
        settings.languageToggles = Toggles(panel.transform, "LanguageToggle", 3);
        settings.soundToggle = Make("SoundToggle", panel.transform, typeof(Toggle));
        settings.musicToggle = Make("MusicToggle", panel.transform, typeof(Toggle));
        settings.autoToggle = Make("AutoToggle", panel.transform, typeof(Toggle));
    }

    /// <summary>
    /// Toggles makes a group object with children named from index 0. For example, ("PiecesToggle",
    /// 3) gives a group "PiecesToggles" holding PiecesToggle0 to PiecesToggle2, each joined to that
    /// group.
    /// </summary>
    static GameObject[] Toggles(Transform parent, string name, int count)
    {
        ToggleGroup group = Make(name + "s", parent, typeof(ToggleGroup)).GetComponent<ToggleGroup>();
        GameObject[] toggles = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            toggles[i] = Make(name + i, group.transform, typeof(Toggle));
            toggles[i].GetComponent<Toggle>().group = group;
        }
        return toggles;
    }

    /// <summary>
    /// With no parent, the object stays at the scene root. The components are passed straight to
    /// the GameObject constructor.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        if (parent != null)
            go.transform.SetParent(parent);
        return go;
    }

    /// <summary>
    /// Add makes a root object with the given name whose only added component is T, and returns
    /// that component.
    /// </summary>
    static T Add<T>(string name) where T : Component
    {
        return Make(name, null, typeof(T)).GetComponent<T>();
    }

    /// <summary>A closed panel with its Animator; the host prints it when it is open.</summary>
    static GameObject Panel(string name, params Type[] components)
    {
        // An Animator is appended to the given components. The panel is then deactivated and
        // recorded in panels.
        GameObject panel = Make(name, null, components.Append(typeof(Animator)).ToArray());
        panel.SetActive(false);
        panels.Add(panel);
        return panel;
    }

    /// <summary>Texts that the language changes: "Text_" and the key of Globals.dic, tagged "Text".</summary>
    static GameObject[] Texts(Transform parent, params string[] keys)
    {
        // ToArray runs the lazy Select once and at once. Without it, each enumeration would make a
        // new set of objects. For example, the key "start" gives the object "Text_start".
        return keys.Select(key =>
        {
            GameObject text = Make("Text_" + key, parent, typeof(Text));
            text.tag = "Text";
            return text;
        }).ToArray();
    }

    /// <summary>
    /// The children are bare objects with no components, used only as named markers.
    /// </summary>
    static void Children(Transform parent, params string[] names)
    {
        foreach (string name in names)
            Make(name, parent);
    }

    /// <summary>A particle effect prefab that removes itself when it has played.</summary>
    static GameObject Effect(string name)
    {
        // The effect object carries both Particle and ParticleSystem before it becomes a prefab.
        return Engine.Prefab(Make(name, null, typeof(Particle), typeof(ParticleSystem)));
    }

    static GameObject[] Stars(Transform parent, int count)
    {
        // The stars are named Star0 upward, each with an Image, under the given parent.
        return Enumerable.Range(0, count).Select(i => Make("Star" + i, parent, typeof(Image))).ToArray();
    }

    static Sprite[] Placeholders(string prefix, int count)
    {
        // Each name is the prefix plus the index, so ("Piece", 6) gives "Piece0" to "Piece5".
        return Enumerable.Range(0, count).Select(i => new Sprite { name = prefix + i }).ToArray();
    }

    static Sprite[] Placeholders(string prefix, params string[] names)
    {
        // The prefix is joined directly to each name, with no separator.
        return names.Select(name => new Sprite { name = prefix + name }).ToArray();
    }

    static string DataPath(string name)
    {
        // Paths resolve under Data beside the executable, so "Map1" becomes the folder
        // BaseDirectory/Data/Map1.
        return Path.Combine(AppContext.BaseDirectory, "Data", name);
    }

    static TextAsset Asset(string name)
    {
        // The whole file is read into the asset, named without folder or extension:
        // "Map2/PlayChess.json" becomes "PlayChess".
        return new TextAsset(File.ReadAllText(DataPath(name))) { name = Path.GetFileNameWithoutExtension(name) };
    }

    static TextAsset[] Packages(int map)
    {
        // The files are sorted by full path as text, so Package10.json comes before Package2.json.
        // Each path is rebuilt relative to Data before Asset reads it.
        return Directory.GetFiles(DataPath("Map" + map), "Package*.json").OrderBy(f => f).Select(f => Asset(Path.Combine("Map" + map, Path.GetFileName(f)))).ToArray();
    }
}
