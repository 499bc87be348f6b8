/*
 * Runs the point-and-click rooms of a two-chapter escape game. Start rebuilds the inventory from
 * DataManager values and PlayerPrefsEx arrays, then builds the touch zones for the chapter 1 room
 * or the chapter 2 room as Image objects under four wall objects. Those objects are matched by
 * their GameObject name in Zoom, Down, Hold and Action, which read and advance progress counters
 * such as StatePC, StateSofa and the Item* values. choiceNo holds the selected inventory item,
 * which most puzzle steps compare against Number constants, and ItemZoom, FlickItem and ItemAction
 * handle taps on zoomed inventory items. The coroutines play the scene changes and cutscenes,
 * setting GameManager state to Stop and back to Play around them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A singleton MonoBehaviour that other code reaches through ActionManager.Instance, as RunPC does.
/// The zone fields below are assigned by Load1stRoom or Load2ndRoom, and after InitRoom they refer
/// to destroyed objects, which Unity's null checks treat as null.
/// </summary>
public class ActionManager : SingletonMonoBehaviour<ActionManager>
{
    // チュートリアル用
    public int choiceNo = 0;
    /// <summary>
    /// FlipManual turns pages only while searchNo is 1. choiceNo above holds the Number of the
    /// selected inventory item, and Action and ItemAction compare it against Number constants
    /// before they use an item.
    /// </summary>
    public int searchNo = 0;

    // 入力番号
		[Header("入力")]
	public int[] pcCode, pianoCode, bookCode, boxCode, volumeCode;
	/// <summary>
	/// Index (1 to 9) of the book currently lifted in the bookshelf puzzle, or 0 when no book is
	/// lifted. The BookBoxZone zoom and every completed swap reset it to 0.
	/// </summary>
	public int upBookRank;
    /// <summary>
    /// Set when bookCode reaches the solved order. It is an instance field, not a DataManager
    /// value, so each new ActionManager starts with it false. It gates BookBoxHollow and
    /// isDownException.
    /// </summary>
    bool isSolveBookPuzzle;
    /// <summary>
    /// Whether the remote control item is showing its back. ItemAction toggles it, and a battery
    /// can only be inserted while it is true.
    /// </summary>
    bool isReverseRemocon;

    // 操作状態
    int stateMagnetHollow;
    /// <summary>
    /// Drawer view state: 0 both closed, 1 top open, 21 bottom open with the manual still inside, 2
    /// bottom open after the manual is gone. The DrawerZone zoom resets it to 0.
    /// </summary>
    int stateDrawer;
    /// <summary>
    /// Current manual page, kept between 1 and 5 by FlipManual and reset to 1 by ItemZoom.
    /// </summary>
    int manualPage;
    /// <summary>
    /// Chapter 1 door opened this session. The door needs a tap to open it and a further tap to
    /// leave. The DoorZone zoom uses this flag to pick door3 over door2.
    /// </summary>
    bool isOpenDoor;
    /// <summary>
    /// Whether the button box lid is open. The BtnBoxZone zoom resets it, so the lid needs a tap to
    /// open on each visit.
    /// </summary>
    bool isOpenBox;
    /// <summary>
    /// Set by LightOn. Afterwards EscapeSwitch starts TakeoffAnim instead of only flashing, and
    /// isDownException returns true.
    /// </summary>
    bool isStartEngine;
    /// <summary>
    /// Music player state on the PC screen: 0 icon, 1 player open, 2 playing. The PcFrontZone zoom
    /// resets it to 0.
    /// </summary>
    int stateMusicPlayer;
    /// <summary>
    /// Besides choosing how PaperFile responds, this flag is part of the keyboard condition: digits
    /// are recorded while StatePC is 1, or while this is true and StatePC is not 4.
    /// </summary>
    public bool isOpenPaperfile;

    // UIオブジェクト
    public GameObject north, east, south, west;
    /// <summary>
    /// Full-screen overlay images used by the cutscenes. Index 0 also hosts the stair buttons and
    /// becomes the current view after ChangeToKaidan and StartChapter2.
    /// </summary>
    public GameObject[] animView;
    /// <summary>
    /// Its CanvasGroup is faded in at the end of Goal.
    /// </summary>
    public GameObject resultBtns;

    // 操作要素
    GameObject
    pcZone,
    concentZone,
    drawerZone,
    poleLightZone,
    sofaZone,
    kinkoZone,
    windowZone,
    doorZone,
    bookBoxZone,
    magnetBoxZone,
    pianoZone,
    stairTo1F,
    stairTo2F,

    // 操作要素（詳細）
    pcFrontZone,
    screen,
    musicFile,
        img_musicCircle,
        img_pass,
    paperFile,
    pcLeftZone,
    powerPort,
    pcRightZone,
    powerBtn,
    concentPort,
    drawerTop,
    drawerBottom,
    magnet,
    sofaPaper,
    sofaLeftBoxZone,
    sofaRightBoxZone,
    sofaKey,
    kinkoLock,
    kinkoPortZone,
    cord,
    kinkoPortHeri,
        img_kinkoHeri,
        img_kinkoPortHeriShadow,
    door,
    doorLockZone,
    doorLock,
    bookBoxHollow,
    magnetHollow,
    musicStandZone,
    pianoKeyboardZone,
    dropKey,
    underCockpitZone,
    underPortZone,
    volumeSwitchZone,
    enterStairZone,
    cockpitZone,
    remocon,
    btnBoxZone,
    btnBox,
    enterStair,
    heliFrontZone,
    controlPanelLeftZone,
    controlPanelRightZone,
    heliBackZone,
    heriPaper,
    controlPanelLock,
    escapeSwitch,
        img_bookBoxZone,
        img_bookBackGround,
        img_magnetBoxZone,
        img_pianoKey,
        img_kinkoZone,
        img_underCockpitZone,
        img_flyingHeri,
        img_flyingHeriShadow,
        img_flyingHeriCoverWall,
    touchItemBattery;
    /// <summary>
    /// Each element gets its loop index in ImageInfo.number. Action reads that number back to know
    /// which key, hollow, book, piano key, digit or dial was touched.
    /// </summary>
    GameObject[] keyboardKeys, pieceHollows, books, pianoKey, numberbtns, volumeSwitch;

    // 操作状態
    int propellerNo;
    /// <summary>
    /// escapeTimer collects Time.deltaTime in RotatePropeller, and propellerNo is the current
    /// propeller frame, 1 to 6.
    /// </summary>
    float escapeTimer;

    // オブジェクト
    GameObject propeller;



    /// <summary>
    /// Recreates an inventory slot only when the saved value is 1 to 9. Values of 0, 10 or more, or
    /// below 0 skip it. For example, ItemCord 2 calls CreateItem, while ItemCord 10 leaves the slot
    /// empty.
    /// </summary>
    void RestoreItem(string _itemName, int _itemNumber)
    {
        var _tempItemNo = DataManager.Instance[_itemName];
        if (_tempItemNo >= 1 && _tempItemNo < 10)
        {
            GameManager.Instance.CreateItem(_itemName, _itemNumber);
        }
    }



    //アクティブをまとめて管理
    public void ChangeActiveChildren(GameObject _obj, bool _active)
    {
        // Only direct children change. Nested zones, such as pcFrontZone under pcZone, keep their
        // own active state. Walls need this call because CreateUI leaves every new object
        // inactive.
        foreach (Transform child in _obj.transform)
        {
            child.gameObject.SetActive(_active);
        }
    }



    // 起動
    void Start()
    {
        // Chapter 0 opens the menu on the manual and then sets PlayingChapter to 1, so the second
        // switch below loads the chapter 1 room in this same Start call.
        switch (DataManager.Instance["PlayingChapter"])
        {
            //チュートリアル
            case 0:
                GameManager.Instance.isMenuOpen = true;
                // The blur is applied only where image effects are supported. Otherwise the menu
                // opens over an unblurred view.
                if (SystemInfo.supportsImageEffects)
                {
                    Camera.main.GetComponent<UnityStandardAssets.ImageEffects.Blur>().iterations = 8;
                    Camera.main.GetComponent<UnityStandardAssets.ImageEffects.Blur>().blurSpread = 1f;
                    Camera.main.GetComponent<UnityStandardAssets.ImageEffects.Blur>().enabled = true;
                }
                GameManager.Instance.uiCanvas.SetActive(true);
                GameManager.Instance.menuPage = 1;
                GameManager.Instance.backArrow.SetActive(false);
                GameManager.Instance.nextArrow.SetActive(false);
                GameManager.Instance.state = GameManager.State.Manual;
                GameManager.Instance.menuBase.SetActive(true);
                GameManager.Instance.pauseBase.SetActive(false);
                GameManager.Instance.unitManual.SetActive(true);
                GameManager.Instance.unitHint.SetActive(false);
                GameManager.Instance.unitHintCollection.SetActive(false);
                GameManager.Instance.menuBase.transform.localPosition = new Vector3(-640f, 0f, 0f);
                DataManager.Instance["PlayingChapter"] = 1;
                break;
            //チャプター１
            case 1:
                AdManager.Instance.ShowBanner();
                break;
            //チャプター２
            case 2:
                AdManager.Instance.ShowBanner();
                break;
        }
        // Runs for every chapter, after the banner choice above.
        AdManager.Instance.HideRect();

        // A fresh 15-slot array indexed by Number constants. It must exist before the RestoreItem
        // calls below, because GameManager.CreateItem fills these slots.
        GameManager.Instance.item = new GameObject[15];
        // The dial positions are not restored, so every new instance starts with all four volume
        // dials at 0. The VolumeSwitchZone zoom rotates the dials to these values.
        volumeCode = new int[4];

        // 空アイテムボックス作成
        RestoreItem("ItemManual", Number.Manual);
        // A restored manual always shows its first page image, which matches ItemZoom resetting
        // manualPage to 1.
        if (GameManager.Instance.item[Number.Manual] != null)
        {
            SetSprite(GameManager.Instance.item[Number.Manual].GetComponent<ImageInfo>().image.gameObject, "ItemManual1");
        }
        RestoreItem("ItemScrapPaper", Number.ScrapPaper);
        RestoreItem("ItemMagnet", Number.Magnet);
        RestoreItem("ItemCord", Number.Cord);
        RestoreItem("ItemPlateT", Number.PlateT);
        RestoreItem("ItemPlateH", Number.PlateH);
        RestoreItem("ItemPlateX", Number.PlateX);
        RestoreItem("ItemCore", Number.Core);
        // Rebuilds the core sprite name with the same scheme ItemAction uses when a part is added.
        // For example, with count 2 the name is "ItemCore2_" plus coreNum[0]. With count 3 it uses
        // the sum of the first two stored part numbers. Counts 1 and 4 use the count alone.
        if (GameManager.Instance.item[Number.Core] != null)
        {
            int coreCount = DataManager.Instance["ItemCore"];
            int[] coreNum = PlayerPrefsEx.GetIntArray("SetCoreParts");
            string picName = string.Empty;
            switch (coreCount)
            {
                case 1:
                    picName = "ItemCore" + coreCount;
                    break;
                case 2:
                    picName = "ItemCore" + coreCount + "_" + coreNum[0];
                    break;
                case 3:
                    picName = "ItemCore" + coreCount + "_" + (coreNum[0] + coreNum[1]);
                    break;
                case 4:
                    picName = "ItemCore" + coreCount;
                    break;
            }
            SetSprite(GameManager.Instance.item[Number.Core].GetComponent<ImageInfo>().image.gameObject, picName);
        }
        RestoreItem("ItemKeyKinko", Number.KeyKinko);
        RestoreItem("ItemKeyDoor", Number.KeyDoor);
        RestoreItem("ItemKeyHeri", Number.KeyHeri);
        RestoreItem("ItemRemocon", Number.Remocon);
        RestoreItem("ItemBattery", Number.Battery);
        RestoreItem("ItemMusicScore", Number.MusicScore);

        // チャプターによって初期化
        switch (DataManager.Instance["PlayingChapter"])
        {
            // チャプター１
            case 1:
                Load1stRoom();
                break;

            // チャプター２
            case 2:
                // IsChapter2Start makes the chapter 2 intro play only once. Later launches go
                // straight to Load2ndRoom.
                if(DataManager.Instance["IsChapter2Start"] == 0)
                {
                    DataManager.Instance["IsChapter2Start"] = 1;
                    StartCoroutine(StartChapter2());
                }
                else
                {
                    Load2ndRoom();
                }
                break;
        }

        // CreateUI creates objects inactive, so these calls are what make each wall's top-level
        // zones visible.
        ChangeActiveChildren(north, true);
        ChangeActiveChildren(east, true);
        ChangeActiveChildren(south, true);
        ChangeActiveChildren(west, true);
    }

    /// <summary>
    /// Destroys every child of all four walls. Unity's Destroy takes effect at the end of the
    /// frame. Called when the rooms are left (ChangeToKaidan, TakeoffAnim, StartChapter2);
    /// ChangeToRoom rebuilds them through Load1stRoom or Load2ndRoom.
    /// </summary>
    void InitRoom()
    {
        foreach (Transform child in north.transform)
        {
            Destroy(child.gameObject);
        }
        foreach (Transform child in east.transform)
        {
            Destroy(child.gameObject);
        }
        foreach (Transform child in south.transform)
        {
            Destroy(child.gameObject);
        }
        foreach (Transform child in west.transform)
        {
            Destroy(child.gameObject);
        }
    }

    void Load1stRoom()
    {
        // Wall sprites are chosen from saved progress, with the furthest stage tested first. For
        // example, StatePC 3 gives north4; StatePC 0 with ItemCord 10 gives north2; if no
        // condition matches, the wall keeps its current sprite.
        if (DataManager.Instance["StatePC"] >= 2) { SetSprite(north, "north4"); }
        else if (DataManager.Instance["StatePC"] >= 1) { SetSprite(north, "north3"); }
        else if (DataManager.Instance["ItemCord"] == 10) { SetSprite(north, "north2"); }
        if (DataManager.Instance["SolveVolumePuzzle"] == 1) { SetSprite(east, "east4"); }
        else if (DataManager.Instance["StateSofa"] == 2) { SetSprite(east, "east3"); }
        else if (DataManager.Instance["StateSofa"] == 1) { SetSprite(east, "east2"); }
        if (DataManager.Instance["PlayingChapter"] == 2) { SetSprite(south, "south3"); }
        else if (DataManager.Instance["ItemKeyDoor"] == 10) { SetSprite(south, "south2"); }
        if (DataManager.Instance["ItemKeyKinko"] == 10) { SetSprite(west, "west3"); }
        else if (DataManager.Instance["SolvePianoPuzzle"] == 1 && DataManager.Instance["ItemKeyKinko"] == 0) { SetSprite(west, "west2"); }

        // Canvasタッチ用Image作成
        pcZone = CreateUI("Zoom", north, "PcZone", 60, 60, 140, 258);
        drawerZone = CreateUI("Zoom", north, "DrawerZone", 50, 50, 195, 265);
        concentZone = CreateUI("Zoom", north, "ConcentZone", 40, 40, 80, 320);
        pcFrontZone = CreateUI("Zoom", pcZone, "PcFrontZone", 150, 250, 160, 200);
        pcLeftZone = CreateUI("Zoom", pcZone, "PcLeftZone", 80, 250, 45, 200);
        pcRightZone = CreateUI("Zoom", pcZone, "PcRightZone", 80, 250, 275, 200);
        sofaZone = CreateUI("Zoom", east, "SofaZone", 100, 60, 150, 320);
        img_kinkoZone = CreateUI("Image", east, "img_kinkoZone", 50, 60, 224, 319, "kinko_heri");
        // The overlay is always created, but it is visible only when ItemCore is 10 and
        // ItemKeyHeri is 0. KinkoPort later turns it white or destroys it.
        bool _active = DataManager.Instance["ItemCore"] == 10 && DataManager.Instance["ItemKeyHeri"] == 0;
        img_kinkoZone.GetComponent<Image>().color = _active ? Color.white : Color.clear;
        kinkoZone = CreateUI("Zoom", east, "KinkoZone", 50, 60, 224, 319);
        poleLightZone = CreateUI("Zoom", east, "PoleLightZone", 85, 95, 60, 295);
        windowZone = CreateUI("Zoom", east, "WindowZone", 90, 70, 160, 250);
        sofaLeftBoxZone = CreateUI("Zoom", sofaZone, "SofaLeftBoxZone", 120, 80, 100, 160);
        sofaRightBoxZone = CreateUI("Zoom", sofaZone, "SofaRightBoxZone", 120, 80, 220, 160);
        kinkoPortZone = CreateUI("Zoom", kinkoZone, "KinkoPortZone", 220, 100, 170, 100);
        doorZone = CreateUI("Zoom", south, "DoorZone", 80, 175, 160, 258);
        // The bookshelf overlay exists only until plate H has been taken. bookBoxZone below is
        // created either way.
        if (DataManager.Instance["ItemPlateH"] == 0)
        {
            img_bookBoxZone = CreateUI("Image", south, "img_bookBoxZone", 50, 50, 75, 247, "south_bookbox");
        }
        bookBoxZone = CreateUI("Zoom", south, "BookBoxZone", 50, 50, 75, 247);
        img_magnetBoxZone = CreateUI("Image", south, "img_magnetBoxZone", 50, 50, 245, 247, "south_magnet");
        // Down sets this same colour when the magnet box view is left, keeping the wall overlay in
        // step with SetMagnetHollow.
        img_magnetBoxZone.GetComponent<Image>().color = DataManager.Instance["SetMagnetHollow"] == 1 ? Color.white : Color.clear;
        magnetBoxZone = CreateUI("Zoom", south, "MagnetBoxZone", 50, 50, 245, 247);
        pianoZone = CreateUI("Zoom", west, "PianoZone", 150, 120, 160, 280);
        musicStandZone = CreateUI("Zoom", pianoZone, "MusicStandZone", 100, 60, 155, 140);
        pianoKeyboardZone = CreateUI("Zoom", pianoZone, "PianoKeyboardZone", 250, 100, 140, 215);

        // Canvasズーム時表示用Image作成
        screen = CreateUI("Image", pcFrontZone, "Screen", 267, 124, 160, 133);
        musicFile = CreateUI("Action", pcFrontZone, "MusicFile", 50, 50, 94, 135);
        img_musicCircle = CreateUI("Image", musicFile, "img_musicCircle", 10, 30, 180, 350, "musiccircle");
        // Keys 0 to 2 sit at x = 46, 126 and 206, and key 3 is placed at x = 279, two units wider.
        // Each key's number is the digit appended to pcCode. The keys start clear and are only
        // flashed white by Hold or Action.
        keyboardKeys = new GameObject[4];
        for (int i = 0; i < keyboardKeys.Length; i++)
        {
            if (i == 3) keyboardKeys[i] = CreateUI("Action", pcFrontZone, "KeyboardKeys", 82, 85, 279, 333, "key" + i);
            else keyboardKeys[i] = CreateUI("Action", pcFrontZone, "KeyboardKeys", 80, 85, 46 + i * 80, 333, "key" + i);
            keyboardKeys[i].GetComponent<ImageInfo>().number = i;
            keyboardKeys[i].GetComponent<Image>().color = GameManager.Instance.clearColor;
        }
        paperFile = CreateUI("Action", pcFrontZone, "PaperFile", 50, 50, 175, 135);
        img_pass = CreateUI("Image", pcFrontZone, "img_pass", 77, 11, 160, 151);
        powerPort = CreateUI("Action", pcLeftZone, "PowerPort", 50, 50, 220, 290);
        powerBtn = CreateUI("Action", pcRightZone, "PowerBtn", 50, 50, 98, 287, "powerbtn_on");
        powerBtn.GetComponent<Image>().color = GameManager.Instance.clearColor;
        concentPort = CreateUI("Action", concentZone, "ConcentPort", 100, 150, 160, 190);
        drawerTop = CreateUI("Action", drawerZone, "DrawerTop", 200, 100, 180, 165);
        drawerBottom = CreateUI("Action", drawerZone, "DrawerBottom", 200, 100, 180, 263);
        magnet = CreateUI("Action", poleLightZone, "Magnet", 50, 50, 40, 330);
        sofaPaper = CreateUI("Action", sofaZone, "SofaPaper", 50, 50, 280, 200);
        // Hollows 0 to 2 sit at x = 82, 120 and 158, and hollow 3 sits apart at x = 234. The index
        // matches the position in the SetSofaHollows array.
        pieceHollows = new GameObject[4];
        for (int i = 0; i < pieceHollows.Length; i++)
        {
            if (i == 3) pieceHollows[i] = CreateUI("Action", sofaLeftBoxZone, "PieceHollows", 38, 38, 234, 256);
            else pieceHollows[i] = CreateUI("Action", sofaLeftBoxZone, "PieceHollows", 38, 38, 82 + i * 38, 256);
            pieceHollows[i].GetComponent<ImageInfo>().number = i;
        }
        sofaKey = CreateUI("Action", sofaRightBoxZone, "SofaKey", 100, 80, 160, 235);
        kinkoLock = CreateUI("Action", kinkoZone, "KinkoLock", 200, 160, 180, 230);
        // The cord has its own sprite. Action destroys it once taken, which is why the
        // KinkoPortZone zoom checks it against null.
        cord = CreateUI("Action", kinkoPortZone, "Cord", 100, 50, 102, 25, "portconsent");
        kinkoPortHeri = CreateUI("Action", kinkoPortZone, "KinkoPort", 300, 220, 160, 200);
        door = CreateUI("Action", doorZone, "Door", 200, 380, 160, 208);
        doorLockZone = CreateUI("Zoom", doorZone, "DoorLockZone", 50, 50, 79, 204);
        doorLock = CreateUI("Action", doorLockZone, "DoorLock", 150, 150, 120, 200);
        // The book puzzle is built only while plate H has not been taken, so books and bookCode
        // are left unassigned otherwise. The BookBoxZone zoom touches them only in its ItemPlateH
        // 0 branch.
        if (DataManager.Instance["ItemPlateH"] == 0)
        {
            img_bookBackGround = CreateUI("Image", bookBoxZone, "img_bookBackGround", 300, 180, 160, 240, "bookBG" + 0);
            bookBoxHollow = CreateUI("Action", bookBoxZone, "BookBoxHollow", 100, 100, 160, 150);
            bookCode = new int[10];
            books = new GameObject[10];
            // Index 0 is left unused, so books and bookCode run from 1 to 9. x runs from 26 for
            // book 1 to 294 for book 9 in steps of 33.5. bookCode[i] = i is the starting order.
            for (int i = 1; i < books.Length; i++)
            {
                books[i] = CreateUI("Action", bookBoxZone, "Books", 30, 146, 26 + (i - 1) * 33.5f, 255, "pic" + i);
                books[i].GetComponent<ImageInfo>().number = i;
                bookCode[i] = i;
            }
        }
        magnetHollow = CreateUI("Action", magnetBoxZone, "MagnetHollow", 120, 100, 210, 230);
        img_pianoKey = CreateUI("Image", pianoKeyboardZone, "img_pianoKey", 320, 235, 160, 209);
        pianoKey = new GameObject[8];
        // Eight keys at x = 34 + i*36 (34 to 286). Each key's number 0 to 7 indexes SE_Tone and is
        // what pianoCode records.
        for (int i = 0; i < pianoKey.Length; i++)
        {
            pianoKey[i] = CreateUI("Action", pianoKeyboardZone, "PianoKey", 35, 80, 34 + i * 36, 260);

            pianoKey[i].GetComponent<ImageInfo>().number = i;
        }
        dropKey = CreateUI("Action", pianoZone, "DropKey", 70, 70, 180, 320);
    }

    void Load2ndRoom()
    {
        // Unlike the chapter 1 room, the chapter 2 walls always get the same four sprites. Only
        // the zones below depend on progress.
        SetSprite(north, "2north");
        SetSprite(east, "2east");
        SetSprite(south, "2south");
        SetSprite(west, "2west");
        // The overlay under the cockpit shows only while the remote has not been taken. Taking the
        // remote in Action destroys it.
        if (DataManager.Instance["ItemRemocon"] == 0)
        {
            img_underCockpitZone = CreateUI("Image", north, "UnderCockpitZone", 60, 60, 100, 197, "2south_underheri");
        }
        underCockpitZone = CreateUI("Zoom", north, "UnderCockpitZone", 60, 60, 100, 197);
        cockpitZone = CreateUI("Zoom", east, "CockpitZone", 100, 100, 120, 115);
        heliFrontZone = CreateUI("Zoom", cockpitZone, "HeliFrontZone", 200, 200, 100, 150);
        controlPanelLeftZone = CreateUI("Zoom", heliFrontZone, "ControlPanelLeftZone", 160, 200, 80, 250);
        controlPanelRightZone = CreateUI("Zoom", heliFrontZone, "ControlPanelRightZone", 160, 200, 240, 250);
        heliBackZone = CreateUI("Zoom", cockpitZone, "HeliBackZone", 100, 200, 270, 150);
        volumeSwitchZone = CreateUI("Zoom", south, "VolumeSwitchZone", 30, 50, 151, 315);
        enterStairZone = CreateUI("Zoom", south, "EnterStairZone", 80, 150, 255, 240);
        underPortZone = CreateUI("Zoom", west, "UnderPortZone", 100, 140, 108, 305);
        btnBoxZone = CreateUI("Zoom", underPortZone, "BtnBoxZone", 150, 100, 170, 265);
        remocon = CreateUI("Action", underCockpitZone, "Remocon", 150, 100, 150, 160);
        // The sheet in the cockpit is created only until the music score item has been picked up.
        if (DataManager.Instance["ItemMusicScore"] == 0)
        {
            heriPaper = CreateUI("Action", heliBackZone, "HeriPaper", 100, 100, 187, 260, "cockpit_gakuhu");
        }
        controlPanelLock = CreateUI("Action", controlPanelRightZone, "ControlPanelLock", 150, 150, 225, 80);
        escapeSwitch = CreateUI("Action", controlPanelRightZone, "EscapeSwitch", 50, 50, 175, 315);
        // The four dials are created only while the volume puzzle is unsolved. They sit at x = 159
        // with y = 113, 179, 245 and 311, coloured red, green, yellow and blue by index.
        if (DataManager.Instance["SolveVolumePuzzle"] == 0)
        {
            volumeSwitch = new GameObject[4];
            for (int i = 0; i < volumeSwitch.Length; i++)
            {
                switch (i)
                {
                    case 0:
                        volumeSwitch[i] = CreateUI("Action", volumeSwitchZone, "VolumeSwitch", 50, 50, 159, 113 + i * 66, "arrow_red");
                        break;
                    case 1:
                        volumeSwitch[i] = CreateUI("Action", volumeSwitchZone, "VolumeSwitch", 50, 50, 159, 113 + i * 66, "arrow_green");
                        break;
                    case 2:
                        volumeSwitch[i] = CreateUI("Action", volumeSwitchZone, "VolumeSwitch", 50, 50, 159, 113 + i * 66, "arrow_yellow");
                        break;
                    case 3:
                        volumeSwitch[i] = CreateUI("Action", volumeSwitchZone, "VolumeSwitch", 50, 50, 159, 113 + i * 66, "arrow_blue");
                        break;
                }
                volumeSwitch[i].GetComponent<ImageInfo>().number = i;
            }
        }
        enterStair = CreateUI("Action", enterStairZone, "EnterStair", 200, 380, 160, 208);
        btnBox = CreateUI("Action", btnBoxZone, "BtnBox", 300, 150, 160, 230);

        // 数字ボタン
        if(DataManager.Instance["SolveBoxPuzzle"] == 0)
        {
            numberbtns = new GameObject[10];
            for (int i = 0; i < numberbtns.Length; i++)
            {
                if (i == 0)
                {
                    numberbtns[i] = CreateUI("Action", btnBoxZone, "Numberbtns", 60, 60, 280, 240, "btn" + i);
                }
                else if (i <= 5)
                {
                    numberbtns[i] = CreateUI("Action", btnBoxZone, "Numberbtns", 60, 60, 40 + (i - 1) * 60, 180, "btn" + i);
                }
                else
                {
                    numberbtns[i] = CreateUI("Action", btnBoxZone, "Numberbtns", 60, 60, 40 + (i - 6) * 60, 240, "btn" + i);
                }
                numberbtns[i].GetComponent<ImageInfo>().number = i;
            }
        }
    }

    /// <summary>
    /// Builds an inactive, touch-coloured UI Image from layout units. The image is sized to the
    /// full base and then scaled down, rather than given a small sizeDelta. Example for PcZone (60,
    /// 60, 140, 258): position = (280 - 320, -516 + 430) = (-40, -86), and scale = (120/640,
    /// 120/860) ≈ (0.1875, 0.140). The position and scale are also stored in ImageInfo for later
    /// restoring.
    /// </summary>
    public GameObject CreateUI(string _tag, GameObject _parent, string _objName, float _width, float _height, float _posX, float _posY)
    {
        GameObject obj = new GameObject(_objName);
        Image img = obj.AddComponent<Image> ();
        // Layer 5 is Unity's built-in UI layer.
        obj.layer = 5;
        obj.tag = _tag;
        img.transform.SetParent(_parent.transform);
        float _baseWidth = 640, _baseHeight = 860;
        // Objects tagged ItemAction sit on item views and use a 600x600 base. For example,
        // TouchItemBattery (50, 50, 155, 95) lands at (310 - 300, -190 + 300) = (10, 110) with
        // scale 100/600 ≈ 0.167.
        if (_tag == "ItemAction")
        {
            _baseWidth = 600;
            _baseHeight = 600;
        }
        img.rectTransform.sizeDelta = new Vector2 (_baseWidth, _baseHeight);
        Vector3 imgVec = new Vector3 (_posX * 2f, -_posY * 2f, 0f);
        imgVec.x -= _baseWidth / 2;
        imgVec.y += _baseHeight / 2;
        Vector3 imgSca = new Vector3 (_width * 2f / _baseWidth, _height * 2f / _baseHeight, 1f);
        img.rectTransform.anchoredPosition = imgVec;
        img.transform.localScale = imgSca;
        obj.AddComponent<ImageInfo>().image = img;
        obj.GetComponent<ImageInfo>().pos = imgVec;
        obj.GetComponent<ImageInfo>().scale = imgSca;
        // SetParent above keeps the world position by default, so the local z can be non-zero.
        // anchoredPosition sets only x and y, so z is forced to 0 here.
        Vector3 _localPos = img.transform.localPosition;
        _localPos.z = 0;
        img.transform.localPosition = _localPos;
        // Callers activate the object themselves, or the owning wall or zone does so. Until then
        // it cannot be seen or touched.
        obj.SetActive(false);
        img.color = GameManager.Instance.touchColor;
        return obj;
    }

    /// <summary>
    /// Same as the overload above, plus a sprite and full white colour. Objects tagged Image stop
    /// being raycast targets, so decorative overlays don't take touches meant for the zone under
    /// them.
    /// </summary>
    public GameObject CreateUI(string _tag, GameObject _parent, string _objName, float _width, float _height, float _posX, float _posY, string _imageName)
    {
        GameObject obj = CreateUI(_tag, _parent, _objName, _width, _height, _posX, _posY);
        SetSprite(obj, _imageName);
        
        var img = obj.GetComponent<Image>();
        img.color = Color.white;
        if (_tag == "Image") img.raycastTarget = false;

        return obj;
    }

    /// <summary>
    /// All sprites, including wall, inventory and cutscene images, load from the Resources folder
    /// Images/zoom. A missing name makes Resources.Load return null, which clears the sprite.
    /// </summary>
    public void SetSprite(GameObject _obj, string _imgName)
    {
        _obj.GetComponent<Image>().sprite = Resources.Load("Images/zoom/" + _imgName, typeof(Sprite)) as Sprite;
    }

    /// <summary>
    /// Re-lays an existing object with CreateUI's maths, always on the 640x860 base, and updates
    /// ImageInfo. Drawers, books and the music file use it to snap back to their resting layout.
    /// </summary>
    public void ChangeImagePos(GameObject _obj, float _width, float _height, float _posX, float _posY)
    {
        Image img = _obj.GetComponent<Image>();
        float _baseWidth = 640, _baseHeight = 860;
        img.rectTransform.sizeDelta = new Vector2(_baseWidth, _baseHeight);
        Vector3 imgVec = new Vector3(_posX * 2f, -_posY * 2f, 0f);
        imgVec.x -= _baseWidth / 2;
        imgVec.y += _baseHeight / 2;
        Vector3 imgSca = new Vector3(_width * 2f / _baseWidth, _height * 2f / _baseHeight, 1f);
        img.rectTransform.anchoredPosition = imgVec;
        img.transform.localScale = imgSca;
        _obj.GetComponent<ImageInfo>().pos = imgVec;
        _obj.GetComponent<ImageInfo>().scale = imgSca;
        Vector3 _localPos = img.transform.localPosition;
        _localPos.z = 0;
        img.transform.localPosition = _localPos;
    }

    /// <summary>
    /// Animated version of ChangeImagePos using iTween with a delay and an ease. ImageInfo is
    /// updated to the end values as soon as the tween is scheduled, not when it finishes. With a
    /// tween time of 0, as used when the second password is accepted in Hold, the object jumps once
    /// the delay ends.
    /// </summary>
    public void TweenImagePos(GameObject _obj, float _width, float _height, float _posX, float _posY, float _waitTime, float _tweenTime, iTween.EaseType easeType)
    {
        Image img = _obj.GetComponent<Image>();
        float _baseWidth = 640, _baseHeight = 860;
        img.rectTransform.sizeDelta = new Vector2(_baseWidth, _baseHeight);
        Vector3 imgVec = new Vector3(_posX * 2f, -_posY * 2f, 0f);
        imgVec.x -= _baseWidth / 2;
        imgVec.y += _baseHeight / 2;
        Vector3 imgSca = new Vector3(_width * 2f / _baseWidth, _height * 2f / _baseHeight, 1f);
        iTween.MoveTo(_obj, iTween.Hash("x", imgVec.x, "y", imgVec.y, "Time", _tweenTime, "islocal", true, "delay", _waitTime,"easeType", easeType));
        iTween.ScaleTo(_obj, iTween.Hash("x", imgSca.x, "y", imgSca.y, "time", _tweenTime, "delay", _waitTime, "easeType", easeType));
        _obj.GetComponent<ImageInfo>().pos = imgVec;
        _obj.GetComponent<ImageInfo>().scale = imgSca;
    }

    //特定のオブジェクトをクリックしても、ズームアップしない場合、trueを返す
    public bool isZoomException(GameObject _obj)
    {
        bool result = false;
        return result;
    }

    //特定のオブジェクトを触ってもズームダウンしない場合、trueを返す
    public bool isDownException(GameObject _obj)
    {
        // Two cases keep the view from zooming out: the book puzzle is solved but plate H has not
        // been taken yet, or the engine has been started.
        bool result = false;
        if (isSolveBookPuzzle && DataManager.Instance["ItemPlateH"] == 0)
        {
            result = true;
        }
        if (isStartEngine)
        {
            result = true;
        }
        return result;
    }



	// 拡大切り替え後に実行される処理
	public void AfterChangeDirException(bool _next)
	{
	}



    //特殊なオブジェクトを拡大・下げした場合
    public bool isItemDownException(GameObject _obj)
    {
        bool result = false;
        return result;
    }


    //拡大
    public void Zoom(GameObject _obj)
    {
        // Dispatches on the name of the zone being zoomed into. Each case picks the zone's sprite
        // from saved progress and resets that view's per-visit state. Example for PcZone: ItemCord
        // 0 or 1 gives pc1; otherwise StatePC 0 gives pc2, 1 gives pc3, and anything else gives
        // pc4.
        switch (_obj.name)
        {
            case "PcZone":
                if (DataManager.Instance["ItemCord"] <= 1)
                {
                    SetSprite(_obj, "pc1");
                }
                else if (DataManager.Instance["StatePC"] == 0)
                {
                    SetSprite(_obj, "pc2");
                }
                else if (DataManager.Instance["StatePC"] == 1)
                {
                    SetSprite(_obj, "pc3");
                }
                else
                {
                    SetSprite(_obj, "pc4");
                }
                break;
            case "ConcentZone":
                if (DataManager.Instance["ItemCord"] <= 2)
                {
                    SetSprite(_obj, "concent");
                }
                else
                {
                    SetSprite(_obj, "concent2");
                }
                break;
            case "DrawerZone":
                // Both drawers are snapped back to their closed layout, so the drawers always
                // start closed on each visit.
                ChangeImagePos(drawerTop, 200, 100, 180, 165);
                ChangeImagePos(drawerBottom, 200, 100, 180, 263);
                stateDrawer = 0;
                SetSprite(_obj, "drawer0");
                break;
            case "PoleLightZone":
                if (DataManager.Instance["ItemMagnet"] == 0)
                {
                    SetSprite(_obj, "polelight1");
                }
                else
                {
                    SetSprite(_obj, "polelight2");
                }
                break;
            case "PcFrontZone":
                // Emptying pcCode on each visit means a half-typed password never carries over.
                System.Array.Resize(ref pcCode, 0);
                SetSprite(_obj, "monitor");
                if (DataManager.Instance["StatePC"] == 1)
                {
                    SetSprite(screen, "display0");
                    screen.GetComponent<Image>().color = Color.white;
                }
                else if (DataManager.Instance["StatePC"] >= 2)
                {
                    SetSprite(screen, "display2");
                    screen.GetComponent<Image>().color = Color.white;
                }
                stateMusicPlayer = 0;
                isOpenPaperfile = false;
                ChangeImagePos(musicFile, 50, 50, 94, 135);
                musicFile.GetComponent<Image>().color = GameManager.Instance.touchColor;
                ChangeImagePos(paperFile, 50, 50, 175, 135);
                paperFile.GetComponent<Image>().color = GameManager.Instance.touchColor;
                img_pass.GetComponent<Image>().color = Color.clear;
                // The music and paper files appear only after the first password, once StatePC is
                // 2 or more.
                musicFile.SetActive(DataManager.Instance["StatePC"] >= 2);
                paperFile.SetActive(DataManager.Instance["StatePC"] >= 2);
                img_musicCircle.SetActive(false);
                break;
            case "Screen":
                if (DataManager.Instance["StatePC"] <= 1)
                {
                    SetSprite(_obj, "display0");
                }
                else
                {
                    SetSprite(_obj, "display2");
                }
                break;
            case "PcLeftZone":
                if (DataManager.Instance["ItemCord"] <= 1)
                {
                    SetSprite(_obj, "leftpc1");
                }
                else
                {
                    SetSprite(_obj, "leftpc2");
                }
                break;
            case "PcRightZone":
                if (DataManager.Instance["ItemCord"] <= 1)
                {
                    SetSprite(_obj, "rightpc1");
                }
                else
                {
                    SetSprite(_obj, "rightpc2");
                }
                // Once the PC is on (StatePC 1), the power button is hidden in the side view.
                if (DataManager.Instance["StatePC"] == 1)
                {
                    powerBtn.SetActive(false);
                }
                break;
            case "SofaZone":
                // The left box opens at StateSofa 1 and the right box at StateSofa 2. A solved
                // volume puzzle overrides the sofa sprite with sofa5.
                sofaLeftBoxZone.SetActive(DataManager.Instance["StateSofa"] >= 1);
                sofaRightBoxZone.SetActive(DataManager.Instance["StateSofa"] >= 2);
                if (DataManager.Instance["SolveVolumePuzzle"] == 0)
                {
                    if (DataManager.Instance["StateSofa"] == 0)
                    {
                        if (DataManager.Instance["ItemScrapPaper"] == 0)
                        {
                            SetSprite(_obj, "sofa1");
                        }
                        else
                        {
                            SetSprite(_obj, "sofa2");
                        }
                    }
                    else if (DataManager.Instance["StateSofa"] == 1)
                    {
                        SetSprite(_obj, "sofa3");
                    }
                    else if (DataManager.Instance["StateSofa"] >= 2)
                    {
                        SetSprite(_obj, "sofa4");
                    }
                }
                else
                {
                    SetSprite(_obj, "sofa5");
                }
                break;
            case "KinkoZone":
                if (DataManager.Instance["ItemCore"] == 10 && DataManager.Instance["ItemKeyHeri"] == 0)
                {
                    SetSprite(_obj, "kinko5");
                }
                else
                {
                    SetSprite(_obj, "kinko1");
                }
                break;
            case "WindowZone":
                if (DataManager.Instance["ItemRemocon"] != 10)
                {
                    if (DataManager.Instance["SolveVolumePuzzle"] == 0)
                    {
                        SetSprite(_obj, "window1");
                    }
                    else
                    {
                        SetSprite(_obj, "window2");
                    }
                }
                else
                {
                    SetSprite(_obj, "window3");
                }
                break;
            case "SofaLeftBoxZone":
                SetSprite(_obj, "sofa_left1");
                // Restores the pieces placed earlier from the persisted SetSofaHollows array,
                // drawing "plate" plus each stored Number. Empty entries (0) keep the touch colour
                // from CreateUI.
                int[] colPieces = PlayerPrefsEx.GetIntArray("SetSofaHollows");
                for (int i = 0; i < pieceHollows.Length; i++)
                {
                    int piece = colPieces[i];
                    if (piece != 0)
                    {
                        SetSprite(pieceHollows[i], "plate" + piece);
                        pieceHollows[i].GetComponent<Image>().color = Color.white;
                    }
                }
                break;
            case "SofaRightBoxZone":
                if (DataManager.Instance["ItemKeyDoor"] == 0)
                {
                    SetSprite(_obj, "sofa_right1");
                }
                else
                {
                    SetSprite(_obj, "sofa_right2");
                }
                break;
            case "KinkoPortZone":
                if (cord != null)
                {
                    cord.SetActive(DataManager.Instance["ItemCord"] == 0);
                }
                // The port sprite follows the progress chain, with earlier stages tested first:
                // sofa not fully open, then volume unsolved, then core not placed, then remote not
                // used, then key not taken.
                if (DataManager.Instance["StateSofa"] <= 1)
                {
                    SetSprite(_obj, "kinkoport1");
                }
                else if (DataManager.Instance["SolveVolumePuzzle"] == 0)
                {
                    SetSprite(_obj, "kinkoport2");
                }
                else if (DataManager.Instance["ItemCore"] != 10)
                {
                    SetSprite(_obj, "kinkoport3");
                }
                else if (DataManager.Instance["ItemRemocon"] != 10)
                {
                    SetSprite(_obj, "kinkoport4-2");
                }
                else if (DataManager.Instance["ItemKeyHeri"] == 0)
                {
                    SetSprite(_obj, "kinkoport6");
                }
                else
                {
                    SetSprite(_obj, "kinkoport3");
                }
                break;
            case "DoorZone":
                // With the door key used, the lock sub-zone is hidden. In chapter 1 the door shows
                // locked, unlocked or open. Any other chapter always shows it open.
                if (DataManager.Instance["ItemKeyDoor"] == 10)
                {
                    doorLockZone.SetActive(false);
                }
                if (DataManager.Instance["PlayingChapter"] == 1)
                {
                    if (DataManager.Instance["ItemKeyDoor"] != 10)
                    {
                        SetSprite(_obj, "door1");
                    }
                    else
                    {
						if (isOpenDoor) {
							SetSprite (_obj, "door3");
						} else {
							SetSprite(_obj, "door2");
						}
                    }
                }
                else
                {
                    SetSprite(_obj, "door3");
                }
                break;
            case "BookBoxZone":
                // Every visit puts the books back in order 1 to 9, so an unsolved arrangement does
                // not survive leaving and re-entering.
                upBookRank = 0;
                if (DataManager.Instance["ItemPlateH"] >= 1)
                {
                    SetSprite(_obj, "bookbox3");
                }
                else
                {
                    SetSprite(_obj, "bookbox1");
                    SetSprite(img_bookBackGround, "bookBG" + upBookRank);
                    for (int i = 1; i < books.Length; i++)
                    {
                        bookCode[i] = i;
                        ChangeImagePos(books[i], 30, 146, 26 + (i - 1) * 33.5f, 255);
                        books[i].GetComponent<ImageInfo>().number = i;
                        SetSprite(books[i], "pic" + i);
                    }
                }
                break;
            case "MagnetBoxZone":
                stateMagnetHollow = 0;
                if (DataManager.Instance["SetMagnetHollow"] == 1)
                {
                    SetSprite(_obj, "magnetbox2");
                }
                else
                {
                    SetSprite(_obj, "magnetbox1");
                }
                break;
            case "DoorLockZone":
                if (DataManager.Instance["ItemKeyDoor"] != 10)
                {
                    SetSprite(_obj, "doorlock1");
                }
                else
                {
                    SetSprite(_obj, "doorlock2");
                }
                break;
            case "PianoZone":
                if (DataManager.Instance["SolvePianoPuzzle"] == 0)
                {
                    SetSprite(pianoZone, "piano1");
                				}
                else if (DataManager.Instance["ItemKeyKinko"] == 0)
                {
                    SetSprite(pianoZone, "piano2");
                }
                else
                {
                    SetSprite(pianoZone, "piano3");
                }
                break;
            case "MusicStandZone":
                // The music stand sprite name carries the saved Language string as a suffix.
                SetSprite(_obj, "humen_" + PlayerPrefs.GetString("Language"));
                break;
            case "PianoKeyboardZone":
                // Emptying pianoCode on each close-up means a partial melody never carries over.
                System.Array.Resize(ref pianoCode, 0);
                SetSprite(_obj, "piano_closeup");
                break;
            case "StairZone":
                SetSprite(_obj, string.Empty);
                break;
            case "UnderCockpitZone":
                if (DataManager.Instance["ItemRemocon"] == 0)
                {
                    SetSprite(_obj, "underheri1");
                }
                else
                {
                    SetSprite(_obj, "underheri2");
                }
                break;
            case "CockpitZone":
                if (DataManager.Instance["ItemMusicScore"] == 0)
                {
                    SetSprite(_obj, "cockpit_ent1");
                }
                else
                {
                    SetSprite(_obj, "cockpit_ent2");
                }
                break;
            case "HeliFrontZone":
                SetSprite(_obj, "cockpit1");
                break;
            case "ControlPanelLeftZone":
                SetSprite(_obj, "cockpit_left1");
                break;
            case "ControlPanelRightZone":
                SetSprite(_obj, "cockpit_right1");
                break;
            case "HeliBackZone":
                SetSprite(_obj, "cockpit_back");
                break;
            case "VolumeSwitchZone":
                if (DataManager.Instance["SolveVolumePuzzle"] == 0)
                {
                    SetSprite(_obj, "volumeswitch1");
                    // Each dial is rotated instantly (time 0) to -45 degrees per step of its saved
                    // value, so the view matches volumeCode.
                    for (int i = 0; i < 4; i++)
                    {
                        iTween.RotateTo(volumeSwitch[i], iTween.Hash("z", -volumeCode[i] * 45, "Time", 0, "islocal", true));
                    }
                }
                else
                {
                    SetSprite(_obj, "volumeswitch2");
                }
                break;
            case "EnterStairZone":
                SetSprite(_obj, "2door");
                break;
            case "UnderPortZone":
                SetSprite(_obj, "underport");
                break;
            case "BtnBoxZone":
                // Each visit closes the lid and clears boxCode. Buttons 1 to 9 are reactivated
                // because pressing a button hides it; the loop starts at 1, so button 0 is not
                // reactivated here.
                isOpenBox = false;
                System.Array.Resize(ref boxCode, 0);
                if (DataManager.Instance["SolveBoxPuzzle"] == 0)
                {
                    SetSprite(_obj, "box1");
                    btnBox.SetActive(false);
                    for (int i = 1; i < numberbtns.Length; i++)
                    {
                        numberbtns[i].SetActive(true);
                    }
                }
                else
                {
                    SetSprite(_obj, "box2");
                    btnBox.SetActive(true);
                }
                break;
        }
    }


    /// <summary>
    /// Called with the name of the zone being left. The magnet overlay exists only in the first
    /// room, hence the null check.
    /// </summary>
    public void Down(string _name)
    {
        switch (_name)
        {
            case "MagnetBoxZone":
                if (img_magnetBoxZone != null)
                {
                    img_magnetBoxZone.GetComponent<Image>().color = DataManager.Instance["SetMagnetHollow"] == 1 ? Color.white : Color.clear;
                }
                break;
            case "PcFrontZone":
                // Leaving the PC screen stops the music effect and the progress circle's move
                // tween, so playback does not continue off-screen.
                SoundManager.Instance.PlayStopSE(SoundManager.Instance.SE_Butterfly, false);
                iTween.Stop(img_musicCircle, "move");
                break;
        }
    }

    // 隠しボタン
    public void Up(string _name)
    {
        switch(_name)
        {
            case "view1":
                // The view1 name reaches Goal only through Up, after TakeoffAnim has shown the up
                // gesture.
                StartCoroutine(Goal());
                break;
        }
    }


    //事前条件無しに、長押しで実行する処理
    public void Hold(GameObject _obj)
    {
        // Only the PC keyboard has a hold handler. Its body matches the keyboard case in Action
        // but adds a second password branch.
        switch (_obj.name)
        {
            //PCの数字キー
            case "KeyboardKeys":
                SoundManager.Instance.PlaySE(SoundManager.Instance.SE_Click);

                // Flashes the key from white to clear over 0.3 seconds through a ChangeColor
                // callback on the key object.
                iTween.ValueTo(_obj, iTween.Hash("from", Color.white, "to", GameManager.Instance.clearColor, "time", 0.3, "onupdatetarget", _obj, "onupdate", "ChangeColor"));

                //電源入ってなければreturn
                if (DataManager.Instance["StatePC"] == 0) break;
                //解除してなければ且つback作っていない or クリア時にはreturn
                if (DataManager.Instance["StatePC"] == 1 || isOpenPaperfile && DataManager.Instance["StatePC"] != 4)
                {
                    System.Array.Resize(ref pcCode, pcCode.Length + 1);
                    int j = pcCode.Length;
                    pcCode[j - 1] = _obj.GetComponent<ImageInfo>().number;

                    // Up to seven digits light the matching pass image. An eighth press clears
                    // pcCode and the display. For example, at StatePC 1 a wrong seven-digit entry
                    // is wiped by the next press, and that press's own digit is lost too.
                    if (j <= 7)
                    {
                        SetSprite(img_pass, "pass" + j);
                        img_pass.GetComponent<Image>().color = Color.white;
                        if (DataManager.Instance["StatePC"] == 1)
                        {
                            // First password: exactly seven digits 1,3,2,0,3,1,3 while StatePC is
                            // 1. Success moves StatePC to 2, removes the scrap paper unless its
                            // value is 10, switches the screen after 0.5 seconds and reveals both
                            // files.
                            if (j == 7 && pcCode[0] == 1 && pcCode[1] == 3 && pcCode[2] == 2 && pcCode[3] == 0 && pcCode[4] == 3 && pcCode[5] == 1 && pcCode[6] == 3)
                            {
                                DataManager.Instance["StatePC"] = 2;
                                SoundManager.Instance.PlaySE(SoundManager.Instance.SE_PcLock);
                                if (DataManager.Instance["ItemScrapPaper"] != 10)
                                {
                                    GameManager.Instance.DestroyItem("ItemScrapPaper", Number.ScrapPaper);
                                }
                                SetSprite(screen, "display1");
                                SetSprite(pcZone, "pc4");
                                SetSprite(north, "north4");
                                StartCoroutine(SystemManager.DelayChangeImage(screen, "display2", 0.5f));
                                img_pass.GetComponent<Image>().color = Color.clear;
                                musicFile.SetActive(true);
                                paperFile.SetActive(true);
                                img_musicCircle.SetActive(false);
                            }
                        }
                        else if (DataManager.Instance["ItemMusicScore"] != 0)
                        {
                            if (j == 4 && pcCode[0] == 1 && pcCode[1] == 1 && pcCode[2] == 1 && pcCode[3] == 1)
                            {
                                GameManager.Instance.DestroyItem("ItemManual", Number.Manual);

                                SoundManager.Instance.PlaySE(SoundManager.Instance.SE_PcLock);
                                SetSprite(paperFile, "2ndpass2");
                                StartCoroutine(SystemManager.DelayChangeImage(paperFile, "burger", 0.5f));
                                TweenImagePos(paperFile, 89, 124, 160, 133, 0.45f, 0f, iTween.EaseType.easeOutQuad);
                                DataManager.Instance["StatePC"] = 4;
                                img_pass.GetComponent<Image>().color = Color.clear;
                            }
                        }
                    }
                    else
                    {
                        System.Array.Resize(ref pcCode, 0);
                        img_pass.GetComponent<Image>().color = Color.clear;
                    }
                }
                break;
        }
    }

    //Poolのオブジェクトに必要な条件を求めて実行する処理
    public void Action(GameObject _obj)
    {
        // Dispatches a tap on an Action-tagged object by name. Most cases check saved progress and
        // choiceNo, then change DataManager values, inventory and sprites together.
        switch (_obj.name)
        {
            //PCの数字キー
            case "KeyboardKeys":
                SoundManager.Instance.PlaySE(SoundManager.Instance.SE_Click);

                iTween.ValueTo(_obj, iTween.Hash("from", Color.white, "to", GameManager.Instance.clearColor, "time", 0.3, "onupdatetarget", _obj, "onupdate", "ChangeColor"));

                //電源入ってなければreturn
                if (DataManager.Instance["StatePC"] == 0) break;
                //解除してなければ且つback作っていない or クリア時にはreturn
                if (DataManager.Instance["StatePC"] == 1 || isOpenPaperfile && DataManager.Instance["StatePC"] != 4)
                {
                    System.Array.Resize(ref pcCode, pcCode.Length + 1);
                    int j = pcCode.Length;
                    pcCode[j - 1] = _obj.GetComponent<ImageInfo>().number;

                    if (j <= 7)
                    {
                        SetSprite(img_pass, "pass" + j);
                        img_pass.GetComponent<Image>().color = Color.white;
                        if (DataManager.Instance["StatePC"] == 1 && j == 7 && pcCode[0] == 1 && pcCode[1] == 3 && pcCode[2] == 2 && pcCode[3] == 0 && pcCode[4] == 3 && pcCode[5] == 1 && pcCode[6] == 3)
                        {
                            DataManager.Instance["StatePC"] = 2;
                            SoundManager.Instance.PlaySE(SoundManager.Instance.SE_PcLock);
                            if (DataManager.Instance["ItemScrapPaper"] != 10)
                            {
                                GameManager.Instance.DestroyItem("ItemScrapPaper", Number.ScrapPaper);
                            }
                            SetSprite(screen, "display1");
                            SetSprite(pcZone, "pc4");
                            SetSprite(north, "north4");
                            StartCoroutine(SystemManager.DelayChangeImage(screen, "display2", 0.5f));
                            img_pass.GetComponent<Image>().color = Color.clear;
                            musicFile.SetActive(true);
                            paperFile.SetActive(true);
                            img_musicCircle.SetActive(false);
                        }
                    }
                    else
                    {
                        System.Array.Resize(ref pcCode, 0);
                        img_pass.GetComponent<Image>().color = Color.clear;
                    }
                }
                break;

            //再生ボタン
            case "MusicFile":
                // Three-step cycle: the first tap opens the player full-width and hides the paper
                // file; the second starts playback; the third closes the player and stops
                // playback.
                if (stateMusicPlayer == 0)
                {
                    SetSprite(musicFile, "musicplayer");
                    TweenImagePos(musicFile, 267, 124, 160, 133, 0, 0.4f, iTween.EaseType.easeOutQuad);
                    iTween.ValueTo(musicFile, iTween.Hash("from", GameManager.Instance.touchColor, "to", Color.white, "time", 0.4, "onupdatetarget", musicFile, "onupdate", "ChangeColor"));
                    ChangeImagePos(img_musicCircle, 10, 30, 180, 350);
                    stateMusicPlayer = 1;
                    paperFile.SetActive(false);
                    img_musicCircle.SetActive(true);
                }
                else if (stateMusicPlayer == 1)
                {
                    SoundManager.Instance.PlayStopSE(SoundManager.Instance.SE_Butterfly, true);
                    // The circle slides to x = 270 over 9.75 seconds. StatePC becomes 3, the value
                    // the PianoKey handler requires before it records notes.
                    iTween.MoveTo(img_musicCircle, iTween.Hash("x", 270, "easeType", iTween.EaseType.linear, "Time", 9.75, "islocal", true));
                    DataManager.Instance["StatePC"] = 3;
                    stateMusicPlayer = 2;
                }
                else if (stateMusicPlayer == 2)
                {
                    SoundManager.Instance.PlayStopSE(SoundManager.Instance.SE_Butterfly, false);
                    TweenImagePos(musicFile, 50, 50, 94, 133, 0, 0.4f, iTween.EaseType.easeOutQuad);
                    iTween.ValueTo(musicFile, iTween.Hash("from", Color.white, "to", GameManager.Instance.touchColor, "time", 0.4, "onupdatetarget", musicFile, "onupdate", "ChangeColor"));
                    stateMusicPlayer = 0;
                    paperFile.SetActive(true);
                    img_musicCircle.SetActive(false);
                    iTween.Stop(img_musicCircle, "move");
                }
                break;

            //閉じるボタン
            case "PaperFile":
                // At StatePC 4 the first tap opens the burger image and the second tap grows it to
                // fill the view. At lower states the paper toggles open and closed, and closing
                // also clears the typed digits.
                if (DataManager.Instance["StatePC"] == 4)
                {
                    if (!isOpenPaperfile)
                    {
                        isOpenPaperfile = true;
                        SetSprite(paperFile, "burger");
                        TweenImagePos(paperFile, 89, 124, 160, 133, 0, 0.4f, iTween.EaseType.easeOutQuad);
                        iTween.ValueTo(paperFile, iTween.Hash("from", GameManager.Instance.touchColor, "to", Color.white, "time", 0.4, "onupdatetarget", paperFile, "onupdate", "ChangeColor"));
                    }
                    else
                    {
                        SetSprite(_obj, "burgermenu_" + PlayerPrefs.GetString("Language"));
                        GameManager.Instance.SetFPSTimer = GameManager.Instance.tweenTime;
                        // The target of 0,0 at scale 1 is CreateUI's full-view layout, the one
                        // that (160, 215) at size 320x430 produces.
                        iTween.MoveTo(_obj, iTween.Hash("x", 0, "y", 0, "easeType", iTween.EaseType.easeOutQuad, "Time", GameManager.Instance.tweenTime, "islocal", true));
                        iTween.ScaleTo(_obj, iTween.Hash("x", 1, "y", 1, "easeType", iTween.EaseType.easeOutQuad, "Time", GameManager.Instance.tweenTime, "islocal", true));
                    }
                }
                else if (DataManager.Instance["StatePC"] <= 3)
                {
                    if (!isOpenPaperfile)
                    {
                        isOpenPaperfile = true;
                        SetSprite(paperFile, "2ndpass1");
                        TweenImagePos(paperFile, 267, 124, 160, 133, 0, 0.4f, iTween.EaseType.easeOutQuad);
                        iTween.ValueTo(paperFile, iTween.Hash("from", GameManager.Instance.touchColor, "to", Color.white, "time", 0.4, "onupdatetarget", paperFile, "onupdate", "ChangeColor"));
                    }
                    else
                    {
                        isOpenPaperfile = false;
                        TweenImagePos(paperFile, 50, 50, 175, 133, 0, 0.4f, iTween.EaseType.easeOutQuad);
                        iTween.ValueTo(paperFile, iTween.Hash("from", Color.white, "to", GameManager.Instance.touchColor, "time", 0.4, "onupdatetarget", paperFile, "onupdate", "ChangeColor"));
                        img_pass.GetComponent<Image>().color = Color.clear;
                        System.Array.Resize(ref pcCode, 0);
                    }
                }
                break;

            //コンセントポート
            case "PowerPort":
                // The cord goes into the PC's back only with value 1 selected. It then becomes 2
                // and the port object is removed so it can't be used twice.
                if (choiceNo == Number.Cord & DataManager.Instance["ItemCord"] == 1)
                {
                    SoundManager.Instance.PlaySE(SoundManager.Instance.SE_Button);
                    SetSprite(pcLeftZone, "leftpc2");
                    DataManager.Instance["ItemCord"] = 2;
                    GameManager.Instance.UpdateItemImage("ItemCord", Number.Cord);
                    Destroy(_obj);
                }
                break;
            //PCの電源
            case "PowerBtn":
                // Before the cord value reaches 10, the button only flashes. After that, at
                // StatePC 0, it starts RunPC, which sets StatePC to 1 when the boot ends.
                if (DataManager.Instance["ItemCord"] != 10)
                {
                    SoundManager.Instance.PlaySE(SoundManager.Instance.SE_Button);
                    iTween.ValueTo(_obj, iTween.Hash("from", Color.white, "to", GameManager.Instance.clearColor, "time", 0.3, "onupdatetarget", _obj, "onupdate", "ChangeColor"));
                }
                else if (DataManager.Instance["StatePC"] == 0)
                {
                    SoundManager.Instance.PlaySE(SoundManager.Instance.SE_Button);
                    _obj.GetComponent<Image>().color = Color.white;
                    StartCoroutine(RunPC());
                }
                break;
            //コンセントの穴
            case "ConcentPort":
                // The wall socket takes the cord at value 2, after it has been plugged into the
                // PC. The cord item is removed and the north wall shows the plugged cord.
                if (choiceNo == Number.Cord && DataManager.Instance["ItemCord"] == 2)
                {
                    SoundManager.Instance.PlaySE(SoundManager.Instance.SE_Button);
                    GameManager.Instance.DestroyItem("ItemCord", Number.Cord);
                    Destroy(_obj);
                    SetSprite(concentZone, "concent2");
                    SetSprite(north, "north2");
                }
                break;
            //引き出し（上）
            case "DrawerTop":
                // Opening the top drawer hides the bottom handle, and closing it brings the handle
                // back. The touch area grows to 200 high while the drawer is open.
                if (stateDrawer == 0)
                {
                    SoundManager.Instance.PlaySE(SoundManager.Instance.SE_Open);
                    SetSprite(drawerZone, "drawer1");
                    stateDrawer = 1;
                    ChangeImagePos(_obj, 200, 200, 180, 196);
                    drawerBottom.SetActive(false);
                }
                else
                {
                    SetSprite(drawerZone, "drawer0");
                    stateDrawer = 0;
                    SoundManager.Instance.PlaySE(SoundManager.Instance.SE_Close);
                    ChangeImagePos(_obj, 200, 100, 180, 165);
                    drawerBottom.SetActive(true);
                }
                break;
            //引き出し（下）
            case "DrawerBottom":
                if (stateDrawer == 0)
                {
                    drawerTop.SetActive(false);
                    ChangeImagePos(_obj, 200, 200, 180, 263);
                    // If the manual is still there, the first tap only opens the drawer (state 21)
                    // and a second tap takes the manual. Otherwise the drawer opens already empty
                    // (state 2). From state 1 or 2, the next tap closes it.
                    if (DataManager.Instance["ItemManual"] == 0)
                    {
                        SetSprite(drawerZone, "drawer2");
                        SoundManager.Instance.PlaySE(SoundManager.Instance.SE_Open);
                        stateDrawer = 21;
                    }
                    else
                    {
                        SoundManager.Instance.PlaySE(SoundManager.Instance.SE_Open);
                        SetSprite(drawerZone, "drawer22");
                        stateDrawer = 2;
                    }
                }
                else if (stateDrawer == 21)
                {
                    if (DataManager.Instance["ItemManual"] == 0)
                    {
                        SetSprite(drawerZone, "drawer22");
                        stateDrawer = 2;
                        GameManager.Instance.GetItem("ItemManual", Number.Manual);
                    }
                }
                else
                {
                    SetSprite(drawerZone, "drawer0");
                    stateDrawer = 0;
                    SoundManager.Instance.PlaySE(SoundManager.Instance.SE_Close);
                    drawerTop.SetActive(true);
                    ChangeImagePos(_obj, 200, 100, 180, 263);
                }
                break;
            //S極のマグネット
            case "Magnet":
                if (DataManager.Instance["ItemMagnet"] == 0)
                {
                    Destroy(_obj);
                    SetSprite(poleLightZone, "polelight2");
                    GameManager.Instance.GetItem("ItemMagnet", Number.Magnet);
                }
                break;
            case "SofaPaper":
                if (DataManager.Instance["ItemScrapPaper"] == 0)
                {
                    Destroy(_obj);
                   	SetSprite(sofaZone, "sofa2");
                    GameManager.Instance.GetItem("ItemScrapPaper", Number.ScrapPaper);
                }
                break;
            case "PieceHollows":
                // Works only after StateSofa reaches 1. The hollow layout is read from
                // PlayerPrefsEx and written back at the end of each tap.
                if (DataManager.Instance["StateSofa"] >= 1)
                {
                    int[] colHollows = PlayerPrefsEx.GetIntArray("SetSofaHollows");
                    int j = _obj.GetComponent<ImageInfo>().number;
                    if (colHollows[j] == 0)
                    {
                        // An empty hollow accepts plate T, H, X or the magnet. The chosen item is
                        // drawn in the hollow and removed from the inventory.
                        if (choiceNo == Number.PlateT || choiceNo == Number.PlateH || choiceNo == Number.PlateX || choiceNo == Number.Magnet)
                        {
							SoundManager.Instance.PlaySE(SoundManager.Instance.SE_Put);
                            _obj.GetComponent<Image>().color = Color.white;
                            colHollows[j] = choiceNo;
                            SetSprite(_obj, "plate" + choiceNo);
                            switch (choiceNo)
                            {
                                case Number.PlateT:
                                    GameManager.Instance.DestroyItem("ItemPlateT", Number.PlateT);
                                    break;
                                case Number.PlateH:
                                    GameManager.Instance.DestroyItem("ItemPlateH", Number.PlateH);
                                    break;
                                case Number.PlateX:
                                    GameManager.Instance.DestroyItem("ItemPlateX", Number.PlateX);
                                    break;
                                case Number.Magnet:
                                    GameManager.Instance.DestroyItem("ItemMagnet", Number.Magnet);
                                    break;
                            }
                            // Solved only with T, H, X and the magnet in hollows 0 to 3 in that
                            // order. That sets StateSofa to 2 and opens the right box.
                            if (colHollows[0] == Number.PlateT && colHollows[1] == Number.PlateH && colHollows[2] == Number.PlateX && colHollows[3] == Number.Magnet)
                            {
                                SoundManager.Instance.PlaySE(SoundManager.Instance.SE_OpenKey2);
                                DataManager.Instance["StateSofa"] = 2;
                                SetSprite(sofaZone, "sofa4");
                                SetSprite(east, "east3");
                                sofaRightBoxZone.SetActive(true);
                            }
                        }
                    }
                    else
                    {
                        bool isGetItem = true;
                        switch (colHollows[j])
                        {
                            case Number.PlateT:
                                GameManager.Instance.GetItem("ItemPlateT", Number.PlateT);
                                break;
                            case Number.PlateH:
                                GameManager.Instance.GetItem("ItemPlateH", Number.PlateH);
                                break;
                            case Number.PlateX:
                                GameManager.Instance.GetItem("ItemPlateX", Number.PlateX);
                                break;
                            // Once the sofa is solved (StateSofa 2), the magnet is locked in place
                            // and the hollow keeps it. Plates can still be taken back.
                            case Number.Magnet:
                                if (DataManager.Instance["StateSofa"] <= 1)
                                {
                                    GameManager.Instance.GetItem("ItemMagnet", Number.Magnet);
                                }
                                else
                                {
                                    isGetItem = false;
                                }
                                break;
                        }
                        if (isGetItem)
                        {
                            _obj.GetComponent<Image>().color = GameManager.Instance.touchColor;
                            colHollows[j] = 0;
                        }
                    }
                    PlayerPrefsEx.SetIntArray("SetSofaHollows", colHollows);
                }
                break;
            case "SofaKey":
                if (DataManager.Instance["StateSofa"] == 2)
                {
                    if (DataManager.Instance["ItemKeyDoor"] == 0)
                    {
                        Destroy(_obj);
                        SetSprite(sofaRightBoxZone, "sofa_right2");
                        GameManager.Instance.GetItem("ItemKeyDoor", Number.KeyDoor);
                    }
                }
                break;
            //金庫の鍵穴
            case "KinkoLock":
                // Before the safe is opened, only the safe key at stage 3 works and any other tap
                // plays the locked sound. After that, taps give plate X, then the battery, then
                // only show the open safe.
                if (DataManager.Instance["ItemKeyKinko"] != 10)
                {
                    if(choiceNo == Number.KeyKinko && DataManager.Instance["ItemKeyKinko"] == 3)
                    {
                        SetSprite(kinkoZone, "kinko2");
                        SoundManager.Instance.PlaySE(SoundManager.Instance.SE_OpenKey1);
                        GameManager.Instance.DestroyItem("ItemKeyKinko", Number.KeyKinko);
                    }
                    else
                    {
                        SoundManager.Instance.PlaySE(SoundManager.Instance.SE_Kinko);
                    }
                }
                else if (DataManager.Instance["ItemPlateX"] == 0)
                {
                    SetSprite(kinkoZone, "kinko3");
                    GameManager.Instance.GetItem("ItemPlateX", Number.PlateX);
                }
                else if (DataManager.Instance["ItemBattery"] == 0)
                {
                    SetSprite(kinkoZone, "kinko4");
                    GameManager.Instance.GetItem("ItemBattery", Number.Battery);
                    kinkoLock.SetActive(false);
                }
                else
                {
                    SoundManager.Instance.PlaySE(SoundManager.Instance.SE_OpenKey1);
                    kinkoLock.SetActive(false);
                    if (DataManager.Instance["ItemCore"] == 10 && DataManager.Instance["ItemKeyHeri"] == 0)
                    {
                        SetSprite(kinkoZone, "kinko6");
                    }
                    else
                    {
                        SetSprite(kinkoZone, "kinko4");
                    }
                }
                break;
            //キンコーの後ろの電源コード
            case "Cord":
                if (DataManager.Instance["ItemCord"] == 0)
                {
                    Destroy(_obj);
                    GameManager.Instance.GetItem("ItemCord", Number.Cord);
                }
                break;
            //キンコーの電源ポート
            case "KinkoPort":
                // Three stages: insert the finished core (value 4) after the volume puzzle; then
                // use the remote (value 2 or more) once the core value is 10, which starts the
                // helicopter cutscene; then take the helicopter key once the remote value is 10.
                if ((choiceNo == Number.Core) && DataManager.Instance["ItemCore"] == 4 && DataManager.Instance["SolveVolumePuzzle"] == 1)
                {
                    SoundManager.Instance.PlaySE(SoundManager.Instance.SE_BookDown);
                    GameManager.Instance.DestroyItem("ItemCore", Number.Core);
                    img_kinkoZone.GetComponent<Image>().color = Color.white;
                    SetSprite(kinkoPortZone, "kinkoport4");
                    SetSprite(kinkoZone, "kinko5");
                    // A remote that already holds the battery (value 2) moves to 3 when the core
                    // goes in. The same state ItemAction sets directly if the core is placed
                    // first.
                    if (DataManager.Instance["ItemRemocon"] == 2)
                    {
                        DataManager.Instance["ItemRemocon"] = 3;
                        GameManager.Instance.UpdateItemImage("ItemRemocon", Number.Remocon);
                    }
                    StartCoroutine(SystemManager.DelayChangeImage(kinkoPortZone, "kinkoport4-2", 0.8f));
                }
                else if ((choiceNo == Number.Remocon) && DataManager.Instance["ItemCore"] == 10 && DataManager.Instance["ItemRemocon"] >= 2)
                {
                    GameManager.Instance.DestroyItem("ItemRemocon", Number.Remocon);
                    SoundManager.Instance.PlayStopSE(SoundManager.Instance.SE_Heri1, true);
                    SetSprite(kinkoPortZone, "kinkoport5");
                    StartCoroutine(MoveHericopter());
                }
                else if (DataManager.Instance["ItemRemocon"] == 10 && DataManager.Instance["ItemKeyHeri"] == 0)
                {
                    GameManager.Instance.GetItem("ItemKeyHeri", Number.KeyHeri);
                    Destroy (img_kinkoZone);
                    SetSprite(kinkoPortZone, "kinkoport3");
                    SetSprite(kinkoZone, "kinko1");
                    Destroy (_obj);
                }
                break;
            //チャプター１の外へ行く扉
            case "Door":
                // Chapter 1: locked door sound, then open, then the stairs. In other chapters the
                // door always leads to the stairs.
                if (DataManager.Instance["PlayingChapter"] == 1)
                {
                    if (DataManager.Instance["ItemKeyDoor"] != 10)
                    {
                        SoundManager.Instance.PlaySE(SoundManager.Instance.SE_Door);
                    }
                    else if (!isOpenDoor)
                    {
                        SetSprite(doorZone, "door3");
                        SoundManager.Instance.PlaySE(SoundManager.Instance.SE_DoorOpen);
                        SetSprite(south, "south3");
                        isOpenDoor = true;
                        doorLockZone.SetActive(false);
                    }
                    else
                    {
                        StartCoroutine(ChangeToKaidan());
                    }
                }
                else
                {
                    StartCoroutine(ChangeToKaidan());
                }
                break;
            //扉のカギ穴
            case "DoorLock":
                if (DataManager.Instance["ItemKeyDoor"] != 10 && choiceNo == Number.KeyDoor)
                {
                    SetSprite(doorLockZone, "doorlock2");
                    SoundManager.Instance.PlaySE(SoundManager.Instance.SE_OpenKey1);
                    GameManager.Instance.DestroyItem("ItemKeyDoor", Number.KeyDoor);
                    SetSprite(doorZone, "door2");
                    SetSprite(south, "south2");
                }
                break;
            //本棚裏の金属穴
            case "BookBoxHollow":
                // Only after the book puzzle is solved. Taking plate H clears every child of the
                // bookshelf view: books, background and this hollow.
                if (isSolveBookPuzzle && DataManager.Instance["ItemPlateH"] == 0)
                {
                    GameManager.Instance.GetItem("ItemPlateH", Number.PlateH);
                    SetSprite(bookBoxZone, "bookbox3");
                    foreach(Transform child in bookBoxZone.transform)
                    {
                        DestroyObject(child.gameObject);
                    }
                }
                break;
            //本棚の本
            case "Books":
                // Two-tap swap. Example: tap book 3 and it rises (upBookRank 3). Tap book 7 and
                // bookCode[3] and bookCode[7] are exchanged along with their pictures, every book
                // is snapped back to the row, and upBookRank returns to 0. Tapping the raised book
                // again just lowers it.
                if (upBookRank == 0)
                {
                    upBookRank = _obj.GetComponent<ImageInfo>().number;
                    SoundManager.Instance.PlaySE(SoundManager.Instance.SE_BookUp);
                    // The lift writes localPosition directly, so -42 is in local units, not in the
                    // 320x430 layout units.
                    Vector2 tempVec = _obj.transform.localPosition;
                    tempVec.y = -42;
                    _obj.transform.localPosition = tempVec;
                    SetSprite(img_bookBackGround, "bookBG" + upBookRank);
                }
                else
                {
                    SoundManager.Instance.PlaySE(SoundManager.Instance.SE_BookDown);
                    int tempBook = _obj.GetComponent<ImageInfo>().number;
                    Debug.Log(upBookRank + "版目を" + tempBook + "番目と交換");
                    if (upBookRank != tempBook)
                    {
                        int tempBookNo = bookCode[tempBook];
                        bookCode[tempBook] = bookCode[upBookRank];
                        bookCode[upBookRank] = tempBookNo;
                        SetSprite(books[tempBook], "pic" + bookCode[tempBook]);
                        SetSprite(books[upBookRank], "pic" + bookCode[upBookRank]);
                        // The solved order of slots 1 to 9 is 6,4,1,9,8,5,3,2,7. The background is
                        // cleared and the bookbox2 sprite appears after 1.1 seconds.
                        if (bookCode[1] == 6 && bookCode[2] == 4 && bookCode[3] == 1 && bookCode[4] == 9 && bookCode[5] == 8 && bookCode[6] == 5 && bookCode[7] == 3 && bookCode[8] == 2 && bookCode[9] == 7)
                        {
                            SoundManager.Instance.PlaySE(SoundManager.Instance.SE_OpenKey2);
                            StartCoroutine(SystemManager.DelayChangeImage(bookBoxZone, "bookbox2", 1.1f));
                            img_bookBackGround.GetComponent<Image>().color = GameManager.Instance.clearColor;
                            isSolveBookPuzzle = true;
                        }
                    }
                    for (int i = 1; i < books.Length; i++)
                    {
                        ChangeImagePos(books[i], 30, 146, 26 + (i - 1) * 33.5f, 255);
                    }
                    upBookRank = 0;
                    SetSprite(img_bookBackGround, "bookBG" + upBookRank);
                }
                break;
            //マグネットボックスの穴
            case "MagnetHollow":
                // With the magnet in place, taps step through states 0 to 3: open (with plate T if
                // it is still there), take plate T, close, then take the magnet back and reset.
                // Without the magnet, only choosing the magnet does anything.
                if (DataManager.Instance["SetMagnetHollow"] == 1)
                {
                    if (stateMagnetHollow == 0)
                    {
                        SoundManager.Instance.PlaySE(SoundManager.Instance.SE_Open);
                        if (DataManager.Instance["ItemPlateT"] == 0)
                        {
                            SetSprite(magnetBoxZone, "magnetbox3");
                            stateMagnetHollow = 1;
                        }
                        else
                        {
                            SetSprite(magnetBoxZone, "magnetbox4");
                            stateMagnetHollow = 2;
                        }
                    }
                    else if (stateMagnetHollow == 1)
                    {
                        GameManager.Instance.GetItem("ItemPlateT", Number.PlateT);
                        SetSprite(magnetBoxZone, "magnetbox4");
                        stateMagnetHollow = 2;
                    }
                    else if (stateMagnetHollow == 2)
                    {
                        SoundManager.Instance.PlaySE(SoundManager.Instance.SE_Close);
                        SetSprite(magnetBoxZone, "magnetbox2");
                        stateMagnetHollow = 3;
                    }
                    else if (stateMagnetHollow == 3)
                    {
                        SetSprite(magnetBoxZone, "magnetbox1");
                        DataManager.Instance["SetMagnetHollow"] = 0;
                        GameManager.Instance.GetItem("ItemMagnet", Number.Magnet);
                        stateMagnetHollow = 0;
                    }
                }
                else if(choiceNo == Number.Magnet)
                {
                    SoundManager.Instance.PlaySE(SoundManager.Instance.SE_Button);
                    SetSprite(magnetBoxZone, "magnetbox2");
                    DataManager.Instance["SetMagnetHollow"] = 1;
                    GameManager.Instance.DestroyItem("ItemMagnet", Number.Magnet);
                }
                break;
            //ピアノ鍵盤
            case "PianoKey":
                // The key's number 0 to 7 selects the tone, and the tone plays at any PC state.
                SoundManager.Instance.PlaySE(SoundManager.Instance.SE_Tone[_obj.GetComponent<ImageInfo>().number]);

                int _tempNumber = _obj.GetComponent<ImageInfo>().number;

                SetSprite(img_pianoKey, "tone" + _tempNumber);

                iTween.ValueTo(img_pianoKey, iTween.Hash("from", Color.white, "to", GameManager.Instance.clearColor, "time", 0.3, "onupdatetarget", img_pianoKey, "onupdate", "ChangeColor"));

                // Notes count only while StatePC is 3, which the music player sets when playback
                // starts.
                if (DataManager.Instance["StatePC"] == 3)
                {
                    System.Array.Resize(ref pianoCode, pianoCode.Length + 1);
                    pianoCode[pianoCode.Length - 1] = _tempNumber;
                    // The melody is the 13 key numbers 4,2,2,3,1,1,0,1,2,3,4,4,4. Any wrong note
                    // empties pianoCode, so the next press is checked as note 1, even if the wrong
                    // note was a 4. A 14th press after solving also falls through and clears the
                    // array.
                    if (pianoCode.Length == 1 && _tempNumber == 4) { }
                    else if (pianoCode.Length == 2 && _tempNumber == 2) { }
                    else if (pianoCode.Length == 3 && _tempNumber == 2) { }
                    else if (pianoCode.Length == 4 && _tempNumber == 3) { }
                    else if (pianoCode.Length == 5 && _tempNumber == 1) { }
                    else if (pianoCode.Length == 6 && _tempNumber == 1) { }
                    else if (pianoCode.Length == 7 && _tempNumber == 0) { }
                    else if (pianoCode.Length == 8 && _tempNumber == 1) { }
                    else if (pianoCode.Length == 9 && _tempNumber == 2) { }
                    else if (pianoCode.Length == 10 && _tempNumber == 3) { }
                    else if (pianoCode.Length == 11 && _tempNumber == 4) { }
                    else if (pianoCode.Length == 12 && _tempNumber == 4) { }
                    else if (pianoCode.Length == 13 && _tempNumber == 4)
                    {
                        DataManager.Instance["SolvePianoPuzzle"] = 1;
                        SoundManager.Instance.PlaySE(SoundManager.Instance.SE_Falldown);
                        SetSprite(pianoZone, "piano2");
                        SetSprite(west, "west2");
                    }
                    else
                    {
                        System.Array.Resize(ref pianoCode, 0);
                    }
                }
                break;
            //落下してきた金庫の鍵
            case "DropKey":
                // The dropped key can be picked up only after the piano is solved and before the
                // safe key has been taken.
                if (DataManager.Instance["SolvePianoPuzzle"] == 1 && DataManager.Instance["ItemKeyKinko"] == 0)
                {
                    Destroy(_obj);
                    SetSprite(sofaZone, "sofa2");
                    GameManager.Instance.GetItem("ItemKeyKinko", Number.KeyKinko);
                    SetSprite(pianoZone, "piano3");
                    SetSprite(west, "west3");
                }
                break;
            //操縦室下のリモコン
            case "Remocon":
                if (DataManager.Instance["ItemRemocon"] == 0)
                {
                    GameManager.Instance.GetItem("ItemRemocon", Number.Remocon);
                    Destroy(_obj);
                    SetSprite(underCockpitZone, "underheri2");
                    Destroy(img_underCockpitZone);
                }
                break;
            //ボタンボックス
            case "BtnBox":
                // With the box solved, the first tap opens the lid and the second takes the core.
                // If the core was already taken, a tap only opens the lid.
                if (DataManager.Instance["SolveBoxPuzzle"] == 1)
                {
                    if (DataManager.Instance["ItemCore"] == 0)
                    {
                        if (!isOpenBox)
                        {
                            isOpenBox = true;
                            SoundManager.Instance.PlaySE(SoundManager.Instance.SE_Open);
                            SetSprite(btnBoxZone, "box3");
                        }
                        else
                        {
                            SetSprite(btnBoxZone, "box4");
                            GameManager.Instance.GetItem("ItemCore", Number.Core);
                        }
                    }
                    else if (!isOpenBox)
                    {
                        isOpenBox = true;
                        SoundManager.Instance.PlaySE(SoundManager.Instance.SE_Open);
                        SetSprite(btnBoxZone, "box4");
                    }
                }
                break;
            //ボタンボックスの数字ボタン
            case "Numberbtns":
                // Each pressed digit hides itself, so a digit can be used once per visit. Only the
                // first three entries are compared, so once those are wrong, later presses cannot
                // succeed until the BtnBoxZone zoom clears boxCode.
                if (DataManager.Instance["SolveBoxPuzzle"] == 0)
                {
                    _obj.SetActive(false);
                    SoundManager.Instance.PlaySE(SoundManager.Instance.SE_LegoSwitch);
                    System.Array.Resize(ref boxCode, boxCode.Length + 1);
                    boxCode[boxCode.Length - 1] = _obj.GetComponent<ImageInfo>().number;

                    // The code 8,3,5 works only once StatePC is 4 or more. Success removes the
                    // music score item and all digit buttons.
                    if (boxCode.Length >= 3 && boxCode[0] == 8 && boxCode[1] == 3 && boxCode[2] == 5 && DataManager.Instance["StatePC"] >= 4)
                    {
                        DataManager.Instance["SolveBoxPuzzle"] = 1;
                        GameManager.Instance.DestroyItem("ItemMusicScore", Number.MusicScore);
                        SoundManager.Instance.PlaySE(SoundManager.Instance.SE_OpenKey1);
                        for (int i = 0; i < numberbtns.Length; i++)
                        {
                            Destroy(numberbtns[i]);
                        }
                        StartCoroutine(SystemManager.DelayChangeImage(btnBoxZone, "box2", 0.3f));
                        btnBox.SetActive(true);
                    }
                }
                break;
            //音量調節スイッチ
            case "VolumeSwitch":
                // Each tap turns one dial a step, counting 0 to 7 and wrapping at 8, and rotates
                // it to -45 degrees per step. Example: dial 2 at 7 goes to 0 and rotates back to 0
                // degrees.
                if (DataManager.Instance["SolveVolumePuzzle"] == 0)
                {
                    int _volNo = _obj.GetComponent<ImageInfo>().number;
                    volumeCode[_volNo]++;
                    if (volumeCode[_volNo] >= 8)
                    {
                        volumeCode[_volNo] = 0;
                    }
                    iTween.RotateTo(_obj, iTween.Hash("z", -volumeCode[_volNo] * 45, "easeType", iTween.EaseType.easeOutQuad, "Time", 0.2, "islocal", true));
                    SoundManager.Instance.PlaySE(SoundManager.Instance.SE_Vol);
                    // Dials red, green, yellow, blue at 5, 1, 7, 4 (-225, -45, -315 and -180
                    // degrees) start OpenWindow, which marks the puzzle solved at once.
                    if (volumeCode[0] == 5 && volumeCode[1] == 1 && volumeCode[2] == 7 && volumeCode[3] == 4)
                    {
                        StartCoroutine(OpenWindow());
                    }
                }
                break;
            //脱出口への階段を昇る
            case "EnterStair":
                SoundManager.Instance.PlaySE(SoundManager.Instance.SE_Kaidan);
                StartCoroutine(ChangeToKaidan());
                break;
            //コクピットの音楽譜
            case "HeriPaper":
                if (DataManager.Instance["ItemMusicScore"] == 0)
                {
                    GameManager.Instance.GetItem("ItemMusicScore", Number.MusicScore);
                    Destroy(_obj);
                }
                break;
            //コクピットの鍵穴
            case "ControlPanelLock":
                // The panel lock needs the helicopter key at value 2, which ItemAction sets when
                // the key is used once.
                if ((choiceNo == Number.KeyHeri) && DataManager.Instance["ItemKeyHeri"] == 2)
                {
                    StartCoroutine(LightOn());
                }
                break;
            //離陸スイッチ
            case "EscapeSwitch":
                // Before the engine is started the switch just flashes. After LightOn it starts
                // the takeoff.
                if (!isStartEngine)
                {
                    SoundManager.Instance.PlaySE(SoundManager.Instance.SE_Button);
                    SetSprite(_obj, "takeoffbtn1");
                    iTween.ValueTo(_obj, iTween.Hash("from", Color.white, "to", GameManager.Instance.clearColor, "time", 0.5, "onupdatetarget", _obj, "onupdate", "ChangeColor"));
                }
                else
                {
                    StartCoroutine(TakeoffAnim());
                }
                break;

            //ゲーム終了時の1階へ降りる階段
            case "StairTo1F":
                StartCoroutine(ChangeToRoom(1));
                break;
            //ゲーム終了時の2階へ降りる階段
            case "StairTo2F":
                // The upper stair ends chapter 1 when played from chapter 1. From any other
                // chapter it returns to the second room.
                if (DataManager.Instance["PlayingChapter"] == 1)
                {
                    StartCoroutine(FinishChapter1());
                }
                else
                {
                    StartCoroutine(ChangeToRoom(2));
                }
                break;
            //電池のタッチ
            case "TouchItemBattery":
                // Touching the battery flashes its image for 0.5 seconds. The first touch while
                // StateSofa is 0 opens the sofa's left box (StateSofa 1).
                SoundManager.Instance.PlaySE(SoundManager.Instance.SE_Button);
                SetSprite(GameManager.Instance.item[Number.Battery].GetComponent<ImageInfo>().image.gameObject, "ItemBattery2");
                StartCoroutine(SystemManager.DelayChangeImage(GameManager.Instance.item[Number.Battery].GetComponent<ImageInfo>().image.gameObject, "ItemBattery1", 0.5f));
                if (DataManager.Instance["StateSofa"] == 0)
                {
                    SoundManager.Instance.PlaySE(SoundManager.Instance.SE_OpenKey2);
                    DataManager.Instance["StateSofa"] = 1;
                    SetSprite(sofaZone, "sofa3");
                    SetSprite(east, "east2");
                    // The left box is shown right away only if the sofa is the current view.
                    // Otherwise the next SofaZone zoom shows it from StateSofa.
                    if (GameManager.Instance.currentViewObj == sofaZone)
                    {
                        sofaLeftBoxZone.SetActive(true);
                    }
                }
                break;
        }
    }

    //Zoom時に発生する、特殊な操作
    public void Flick(GameObject _obj, bool _next)
    {
        switch (_obj.name)
        {

        }
    }

    //アイテムズームした時、発生する処理
    public void ItemZoom(GameObject _obj)
    {
        // The item number comes from ImageInfo on this object or a parent, so a tap on a child of
        // the zoomed item still resolves.
        int _itemNumber = _obj.GetComponentInParent<ImageInfo>().number;

        switch (_itemNumber)
        {
            //説明書
            case Number.Manual:
                manualPage = 1;
                SetSprite(GameManager.Instance.item[Number.Manual].GetComponent<ImageInfo>().image.gameObject, "ItemManual" + manualPage);
                break;

            //電池
            case Number.Battery:
                // The touch area is created once, on the 600x600 item base, and reused on later
                // zooms of the battery.
                if(touchItemBattery == null)
                {
                    touchItemBattery = CreateUI("ItemAction", _obj, "TouchItemBattery", 50, 50, 155, 95);
                    touchItemBattery.SetActive(true);
                }
                break;
        }
    }

    //アイテム縮小した時、発生する処理
    public void ItemDown(GameObject _obj)
    {
        int _itemNumber = _obj.GetComponentInParent<ImageInfo>().number;

        switch (_itemNumber)
        {
        }
    }

    //アイテムズームしている時、発生する操作
    public void FlickItem(GameObject _obj, bool _next)
    {
        int _itemNumber = _obj.GetComponentInParent<ImageInfo>().number;

        switch (_itemNumber)
        {
            //説明書
            case Number.Manual:
                // The flick direction is inverted before it is passed on, so a flick reported as
                // next turns the page back.
                FlipManual(!_next);
                break;
        }
    }

    //アイテム稼働処理
    public void ItemAction(int _itemNo)
    {
        switch (_itemNo)
        {
            //説明書
            case Number.Manual:
                // On page 5 with the scrap paper selected, the paper is used: ItemManual becomes 2
                // and the page shows its _ON image. FlipManual(true) then clamps at page 5, so on
                // that page it neither turns nor plays the page sound.
                if (manualPage == 5 && choiceNo == Number.ScrapPaper)
                {
                    SoundManager.Instance.PlaySE(SoundManager.Instance.SE_Get);
                    DataManager.Instance["ItemManual"] = 2;
                    GameManager.Instance.DestroyItem("ItemScrapPaper", Number.ScrapPaper);
                    SetSprite(GameManager.Instance.item[Number.Manual].GetComponent<ImageInfo>().image.gameObject, "ItemManual5_ON");
                }
                FlipManual(true);
                break;
            //鍵
            case Number.KeyKinko:
                // Each use moves the safe key one stage, 1 to 2 to 3. Stage 3 is what KinkoLock
                // requires.
                if (DataManager.Instance["ItemKeyKinko"] == 1)
                {
                    SetSprite(GameManager.Instance.item[Number.KeyKinko], "itemkeykinko2");
                    DataManager.Instance["ItemKeyKinko"] = 2;
                    GameManager.Instance.UpdateItemImage("ItemKeyKinko", Number.KeyKinko);
                }
                else if (DataManager.Instance["ItemKeyKinko"] == 2)
                {
                    SetSprite(GameManager.Instance.item[Number.KeyKinko], "itemkeykinko3");
                    SoundManager.Instance.PlaySE(SoundManager.Instance.SE_Get);
                    DataManager.Instance["ItemKeyKinko"] = 3;
                    GameManager.Instance.UpdateItemImage("ItemKeyKinko", Number.KeyKinko);
                }
                break;
            //鍵２
            case Number.KeyHeri:
                if (DataManager.Instance["ItemKeyHeri"] == 1)
                {
                    SoundManager.Instance.PlaySE(SoundManager.Instance.SE_Get);
                    DataManager.Instance["ItemKeyHeri"] = 2;
                    GameManager.Instance.UpdateItemImage("ItemKeyHeri", Number.KeyHeri);
                }
                break;
            //リモコン
            case Number.Remocon:
                // At value 1 a tap flips the remote to its back. A tap on the back with the
                // battery selected inserts it, giving value 3 if the core value is already 10 and
                // 2 otherwise; any other tap flips it front side up. At other values a tap only
                // turns a reversed remote back to its front.
                if (DataManager.Instance["ItemRemocon"] == 1)
                {
                    if (isReverseRemocon)
                    {
                        if(choiceNo == Number.Battery)
                        {
                            if(DataManager.Instance["ItemCore"] == 10)
                            {
                                DataManager.Instance["ItemRemocon"] = 3;
                            }
                            else
                            {
                                DataManager.Instance["ItemRemocon"] = 2;
                            }
                            SetSprite(GameManager.Instance.item[Number.Remocon].GetComponent<ImageInfo>().image.gameObject, "ItemRemoconBack2");

                            SoundManager.Instance.PlaySE(SoundManager.Instance.SE_Put);
                            GameManager.Instance.DestroyItem("ItemBattery", Number.Battery);
                        }
                        else
                        {
                            SetSprite(GameManager.Instance.item[Number.Remocon].GetComponent<ImageInfo>().image.gameObject, "ItemRemocon1");
                            isReverseRemocon = false;
                        }
                    }
                    else
                    {
                        isReverseRemocon = true;
                        SetSprite(GameManager.Instance.item[Number.Remocon].GetComponent<ImageInfo>().image.gameObject, "ItemRemoconBack1");
                    }
                }
                else 
                {
                    if (isReverseRemocon)
                    {
                        if(DataManager.Instance["ItemCore"] == 10)
                        {
                            SetSprite(GameManager.Instance.item[Number.Remocon].GetComponent<ImageInfo>().image.gameObject, "ItemRemocon3");
                        }
                        else
                        {
                            SetSprite(GameManager.Instance.item[Number.Remocon].GetComponent<ImageInfo>().image.gameObject, "ItemRemocon2");
                        }
                        isReverseRemocon = false;
                    }
                }
                break;
            //楽譜
            case Number.MusicScore:
                SoundManager.Instance.PlaySE(SoundManager.Instance.SE_Paper);
                // Each use toggles the score between values 1 and 2, and any other value becomes
                // 1.
                DataManager.Instance["ItemMusicScore"] = DataManager.Instance["ItemMusicScore"] == 1 ? 2 : 1;
                GameManager.Instance.UpdateItemImage("ItemMusicScore", Number.MusicScore);
                break;
            //コアパーツ
            case Number.Core:
                // Adding a plate raises ItemCore by one and stores the plate at index count - 2.
                // Example: the first plate moves the count from 1 to 2 and goes into coreNum[0],
                // and the third plate gives count 4 and coreNum[2]. The sprite name follows the
                // same scheme Start uses.
                if(choiceNo == Number.PlateT || choiceNo == Number.PlateH || choiceNo == Number.PlateX)
                {
                    SoundManager.Instance.PlaySE(SoundManager.Instance.SE_Get);
                    
                    DataManager.Instance["ItemCore"] += 1;
                    int coreCount = DataManager.Instance["ItemCore"];
                    int[] coreNum = PlayerPrefsEx.GetIntArray("SetCoreParts");
                    coreNum[coreCount - 2] = choiceNo;
                    PlayerPrefsEx.SetIntArray("SetCoreParts", coreNum);
                    string picName = string.Empty;
                    switch (coreCount)
                    {
                        case 2:
                            picName = "ItemCore" + coreCount + "_" + coreNum[0];
                            break;
                        case 3:
                            picName = "ItemCore" + coreCount + "_" + (coreNum[0] + coreNum[1]);
                            break;
                        case 4:
                            picName = "ItemCore" + coreCount;
                            break;
                    }
                    Debug.Log(picName);
                    
                    SetSprite(GameManager.Instance.item[Number.Core].GetComponent<ImageInfo>().image.gameObject, picName);

                    switch (choiceNo)
                    {
                        case Number.PlateT:
                            GameManager.Instance.DestroyItem("ItemPlateT", Number.PlateT);
                            break;
                        case Number.PlateH:
                            GameManager.Instance.DestroyItem("ItemPlateH", Number.PlateH);
                            break;
                        case Number.PlateX:
                            GameManager.Instance.DestroyItem("ItemPlateX", Number.PlateX);
                            break;
                    }
                }
                break;
        }
    }

    //説明書ページめくり
    void FlipManual(bool _next)
    {
        // Pages are clamped to 1..5, and sound and image change only if the page actually moved.
        // Page 1 has a plain name, page 5 adds _ON or _OFF depending on whether ItemScrapPaper is
        // 10, and pages 2 to 4 add the Language suffix.
        if (searchNo == 1)
        {
            int _tempPage = manualPage;
            manualPage += _next ? 1 : -1;
            manualPage = Mathf.Clamp(manualPage, 1, 5);
            if (manualPage != _tempPage)
            {
                SoundManager.Instance.PlaySE(SoundManager.Instance.SE_Paper);
                string extension = string.Empty + manualPage;
                if (manualPage == 1)
                {
                    extension = manualPage + string.Empty;
                }
                else if (manualPage == 5)
                {
                    extension = manualPage + (DataManager.Instance["ItemScrapPaper"] == 10 ? "_ON" : "_OFF");
                }
                else
                {
                    extension = manualPage + "_" + PlayerPrefs.GetString("Language");
                }
                SetSprite(GameManager.Instance.item[Number.Manual].GetComponent<ImageInfo>().image.gameObject, "ItemManual" + extension);
            }
        }
    }

    #region Coroutines
    //PC起動時の処理
    IEnumerator RunPC()
    {
        // Boot sequence of about ten seconds with input stopped: power-on sound, then after 2
        // seconds the view jumps from the side to the front screen, then after 2 more the logo
        // fades in over 4 seconds, and after 6 seconds the PC is marked on (StatePC 1).
        GameManager.Instance.state = GameManager.State.Stop;
        SoundManager.Instance.PlaySE(SoundManager.Instance.SE_PowerOn);
        yield return new WaitForSeconds(2);
        // The side view is reset to the layout stored in ImageInfo, undoing its zoomed transform
        // before the front view is shown directly.
        pcRightZone.transform.localPosition = pcRightZone.GetComponent<ImageInfo>().pos;
        pcRightZone.transform.localScale = pcRightZone.GetComponent<ImageInfo>().scale;
        pcRightZone.GetComponent<Image>().color = GameManager.Instance.touchColor;
        ActionManager.Instance.ChangeActiveChildren(pcRightZone, false);
        ActionManager.Instance.ChangeActiveChildren(pcFrontZone, true);
        musicFile.SetActive(false);
        paperFile.SetActive(false);
        img_musicCircle.SetActive(false);
        pcFrontZone.transform.localPosition = Vector3.zero;
        pcFrontZone.transform.localScale = Vector3.one;
        pcFrontZone.GetComponent<Image>().color = Color.white;
        pcFrontZone.transform.SetAsLastSibling();
        GameManager.Instance.currentViewObj = pcFrontZone;
        SetSprite(pcFrontZone, "monitor");
        yield return new WaitForSeconds(2);
        SetSprite(screen, "display-logo");
        iTween.ValueTo(screen, iTween.Hash("from", GameManager.Instance.clearColor, "to", Color.white, "time", 4, "onupdatetarget", screen, "onupdate", "ChangeColor"));
        yield return new WaitForSeconds(6);
        SetSprite(screen, "display0");
        SetSprite(pcZone, "pc3");
        SetSprite(north, "north3");
        GameManager.Instance.state = GameManager.State.Play;
        DataManager.Instance["StatePC"] = 1;
    }

    //階段への移動処理
    IEnumerator ChangeToKaidan()
    {
        // Fades the stair image in over black, waits 2 seconds, adds the two stair buttons if they
        // are missing, and then clears both rooms with InitRoom.
        GameManager.Instance.state = GameManager.State.Stop;
        SoundManager.Instance.PlaySE(SoundManager.Instance.SE_Kaidan);
        SetSprite(animView[0], "kaidan");
        animView[0].GetComponent<Image>().color = GameManager.Instance.clearColor;
        animView[0].SetActive(true);
        iTween.ValueTo(animView[0], iTween.Hash("from", Color.clear, "to", Color.black, "time", 1, "onupdatetarget", animView[0], "onupdate", "ChangeColor"));
        yield return new WaitForSeconds(2);
        if(stairTo1F == null)
        {
            stairTo1F = CreateUI("Action", animView[0], "StairTo1F", 50, 100, 215, 320);
            stairTo1F.SetActive(true);
        }
        if(stairTo2F == null)
        {
            stairTo2F = CreateUI("Action", animView[0], "StairTo2F", 50, 100, 100, 100);
            stairTo2F.SetActive(true);
        }
        animView[0].GetComponent<Image>().color = Color.white;
        GameManager.Instance.state = GameManager.State.Play;
        GameManager.Instance.currentViewObj = animView[0];
        InitRoom();
        SoundManager.Instance.StopBGM();
    }

    IEnumerator ChangeToRoom(int _stair)
    {
        // The stair buttons are removed first, then the chosen room is rebuilt and its walls
        // activated while the overlay fades from white to black. Both ChangeDirection calls run
        // after 1 second, under the dark overlay.
        if(stairTo1F != null)
        {
            Destroy(stairTo1F);
        }
        if (stairTo2F != null)
        {
            Destroy(stairTo2F);
        }
        GameManager.Instance.state = GameManager.State.Stop;
        SoundManager.Instance.PlaySE(SoundManager.Instance.SE_Kaidan);
        SetSprite(animView[0], "kaidan");
        animView[0].GetComponent<Image>().color = Color.white;
        animView[0].SetActive(true);
        iTween.ValueTo(animView[0], iTween.Hash("from", Color.white, "to", Color.black, "time", 1, "onupdatetarget", animView[0], "onupdate", "ChangeColor"));
        switch (_stair)
        {
            case 1:
                Load1stRoom();
                break;
            case 2:
                Load2ndRoom();
                break;
        }
        ChangeActiveChildren(north, true);
        ChangeActiveChildren(east, true);
        ChangeActiveChildren(south, true);
        ChangeActiveChildren(west, true);
        yield return new WaitForSeconds(1f);
        GameManager.Instance.ChangeDirection(true);
        GameManager.Instance.ChangeDirection(true);
        yield return new WaitForSeconds(1f);
        animView[0].GetComponent<Image>().color = Color.white;
        animView[0].SetActive(false);
        GameManager.Instance.state = GameManager.State.Play;
        if(_stair == 2)
        {
            SoundManager.Instance.PlayBGM(SoundManager.Instance.SE_Wind);
        }
    }

    //窓オープン時の処理
    IEnumerator OpenWindow()
    {
        // The puzzle is marked solved before the first wait, so dial taps during that 0.2 seconds
        // are ignored. The cutscene then removes the dials, fades to black, shows the two window
        // halves and swings them open (y ±90 degrees over 4 seconds), then fades back after about
        // 10 seconds.
        GameManager.Instance.state = GameManager.State.Stop;
        DataManager.Instance["SolveVolumePuzzle"] = 1;
        yield return new WaitForSeconds(0.2f);
        for (int i = 0; i < volumeSwitch.Length; i++)
        {
            Destroy(volumeSwitch[i]);
        }
        SoundManager.Instance.PlaySE(SoundManager.Instance.SE_OpenWindow);
        SetSprite(volumeSwitchZone, "volumeswitch2");
        yield return new WaitForSeconds(1f);
        animView[0].GetComponent<Image>().sprite = null;
        animView[0].GetComponent<Image>().color = Color.clear;
        iTween.ValueTo(animView[0], iTween.Hash("from", Color.clear, "to", Color.black, "time", 0.8, "onupdatetarget", animView[0], "onupdate", "ChangeColor"));
        animView[0].SetActive(true);
        yield return new WaitForSeconds(1f);
        SoundManager.Instance.PauseBGM(true);
        SetSprite(animView[0], "window_sky");
        SetSprite(animView[1], "window_open");
        animView[0].GetComponent<Image>().color = Color.white;
        animView[1].GetComponent<Image>().color = Color.white;
        animView[0].SetActive(true);
        animView[1].SetActive(true);
        GameObject img_windowLeft, img_windowRight;
        img_windowLeft = CreateUI("Image", animView[0], "img_windowLeft", 149, 91, 86, 185, "window_left");
        img_windowRight = CreateUI("Image", animView[0], "img_windowRight", 149, 91, 235, 185, "window_right");
        img_windowLeft.SetActive(true);
        img_windowRight.SetActive(true);
        yield return new WaitForSeconds(2f);
        iTween.RotateTo(img_windowLeft, iTween.Hash("y", -90, "easeType", iTween.EaseType.linear, "Time", 4, "islocal", true));
        iTween.RotateTo(img_windowRight, iTween.Hash("y", 90, "easeType", iTween.EaseType.linear, "Time", 4, "islocal", true));
        yield return new WaitForSeconds(5f);
        Destroy(img_windowLeft);
        Destroy(img_windowRight);
        iTween.ValueTo(animView[1], iTween.Hash("from", Color.white, "to", Color.black, "time", 0.8, "onupdatetarget", animView[1], "onupdate", "ChangeColor"));
        iTween.ValueTo(animView[0], iTween.Hash("from", Color.white, "to", Color.black, "time", 0.8, "onupdatetarget", animView[0], "onupdate", "ChangeColor"));
        yield return new WaitForSeconds(1f);
        animView[1].SetActive(false);
        animView[0].SetActive(false);
        GameManager.Instance.state = GameManager.State.Play;
        SoundManager.Instance.PauseBGM(false);
    }

    //ヘリ登場時の処理
    IEnumerator MoveHericopter()
    {
        // Helicopter cutscene of about 25 seconds with input stopped. The helicopter image is
        // moved through several waypoints while timed DelayChangeImage calls swap its frames
        // (heri2 to heri19) and the shadow fades in and out. Sibling order is swapped so the
        // helicopter passes behind and then in front of the cover wall. The port finally shows
        // kinkoport6.
        GameManager.Instance.state = GameManager.State.Stop;

        yield return new WaitForSeconds(1f);

        SetSprite(animView[0], "herimove");
        img_flyingHeriCoverWall = CreateUI("Image", animView[0], "img_flyingHeriCoverWall", 320, 430, 160, 215, "herimovecover");
        img_flyingHeriShadow = CreateUI("Image", animView[0], "img_flyingHeriShadow", 50, 50, 250, 390, "shadow");
        img_flyingHeri = CreateUI("Image", animView[0], "img_flyingHeri", 50, 50, 240, 340, "heri1");
        animView[0].SetActive(true);
        img_flyingHeriCoverWall.SetActive(true);
        img_flyingHeriShadow.SetActive(true);
        img_flyingHeriShadow.GetComponent<Image>().color = GameManager.Instance.clearColor;
        img_flyingHeri.SetActive(true);
        img_flyingHeri.transform.SetAsLastSibling();

        yield return new WaitForSeconds(0.5f);
        TweenImagePos(img_flyingHeri, 50, 50, 255, 330, 0, 1.5f, iTween.EaseType.easeInOutQuad);
        yield return new WaitForSeconds(1.4f);
        TweenImagePos(img_flyingHeri, 50, 50, 220, 320, 0, 2f, iTween.EaseType.easeInOutQuad);
        yield return new WaitForSeconds(1.8f);
        TweenImagePos(img_flyingHeri, 50, 50, 118, 95, 0, 5f, iTween.EaseType.easeInOutQuad);
        TweenImagePos(img_flyingHeriShadow, 30, 30, 118, 105, 0, 5f, iTween.EaseType.easeInOutQuad);
        iTween.ValueTo(img_flyingHeriShadow, iTween.Hash("from", GameManager.Instance.clearColor, "to", Color.white, "time", 3, "delay", 1.8, "onupdatetarget", img_flyingHeriShadow, "onupdate", "ChangeColor"));
        
        StartCoroutine(SystemManager.DelayChangeImage(img_flyingHeri, "heri2", 0.6f));
        StartCoroutine(SystemManager.DelayChangeImage(img_flyingHeri, "heri3", 1f));
        StartCoroutine(SystemManager.DelayChangeImage(img_flyingHeri, "heri4", 1.4f));
        StartCoroutine(SystemManager.DelayChangeImage(img_flyingHeri, "heri5", 1.8f));
        StartCoroutine(SystemManager.DelayChangeImage(img_flyingHeri, "heri6", 2.2f));
        StartCoroutine(SystemManager.DelayChangeImage(img_flyingHeri, "heri7", 2.6f));
        StartCoroutine(SystemManager.DelayChangeImage(img_flyingHeri, "heri8", 3.2f));
        StartCoroutine(SystemManager.DelayChangeImage(img_flyingHeri, "heri9", 3.8f));
        
        yield return new WaitForSeconds(4.9f);
        img_flyingHeri.transform.SetAsFirstSibling();
        iTween.ValueTo(img_flyingHeriShadow, iTween.Hash("from", Color.white, "to", GameManager.Instance.clearColor, "time", 1, "onupdatetarget", img_flyingHeriShadow, "onupdate", "ChangeColor"));
        
        StartCoroutine(SystemManager.DelayChangeImage(img_flyingHeri, "heri10", 1.5f));

        SoundManager.Instance.PlayStopSE(SoundManager.Instance.SE_Heri2, true);
        // The helicopter sound is played at 0.2 volume for the middle legs, and the volume is put
        // back to 1 before the last leg.
        SoundManager.Instance.audioSE.volume = 0.2f;
        TweenImagePos(img_flyingHeri, 50, 50, 158, 288, 0, 5f, iTween.EaseType.easeInOutQuad);
        StartCoroutine(SystemManager.DelayPlaySE(SoundManager.Instance.SE_key, 4.5f));
        yield return new WaitForSeconds(4.9f);

        StartCoroutine(SystemManager.DelayChangeImage(img_flyingHeri, "heri11", 2f));
        
        SoundManager.Instance.PlayStopSE(SoundManager.Instance.SE_Heri2, true);
        SoundManager.Instance.audioSE.volume = 0.2f;
        TweenImagePos(img_flyingHeri, 50, 50, 200, 96, 0, 5f, iTween.EaseType.easeInOutQuad);

        ChangeImagePos(img_flyingHeriShadow, 30, 30, 198, 101);
        yield return new WaitForSeconds(4.9f);

        img_flyingHeri.transform.SetAsLastSibling();

        StartCoroutine(SystemManager.DelayChangeImage(img_flyingHeri, "heri12", 1.8f));
        StartCoroutine(SystemManager.DelayChangeImage(img_flyingHeri, "heri13", 2.2f));
        StartCoroutine(SystemManager.DelayChangeImage(img_flyingHeri, "heri14", 2.6f));
        StartCoroutine(SystemManager.DelayChangeImage(img_flyingHeri, "heri15", 3f));
        StartCoroutine(SystemManager.DelayChangeImage(img_flyingHeri, "heri16", 3.4f));
		StartCoroutine(SystemManager.DelayChangeImage(img_flyingHeri, "heri17", 3.8f));
		StartCoroutine(SystemManager.DelayChangeImage(img_flyingHeri, "heri18", 4.2f));
		StartCoroutine(SystemManager.DelayChangeImage(img_flyingHeri, "heri19", 4.6f));
        SoundManager.Instance.PlayStopSE(SoundManager.Instance.SE_Heri2, true);
        SoundManager.Instance.audioSE.volume = 1f;

        TweenImagePos(img_flyingHeri, 50, 50, 240, 340, 0, 5f, iTween.EaseType.easeInOutQuad);
        TweenImagePos(img_flyingHeriShadow, 30, 30, 245, 390, 0, 5f, iTween.EaseType.easeInOutQuad);
        iTween.ValueTo(img_flyingHeriShadow, iTween.Hash("from", GameManager.Instance.clearColor, "to", Color.white, "time", 0.5, "onupdatetarget", img_flyingHeriShadow, "onupdate", "ChangeColor"));
        iTween.ValueTo(img_flyingHeriShadow, iTween.Hash("from", Color.white, "to", GameManager.Instance.clearColor, "time", 3, "delay", 0.6, "onupdatetarget", img_flyingHeriShadow, "onupdate", "ChangeColor"));
        yield return new WaitForSeconds(6f);

        animView[0].SetActive(false);
        // All cutscene images are destroyed along with their children, so animView[0] is empty for
        // later scenes.
        foreach (Transform child in animView[0].transform)
        {
            Destroy(child.gameObject);
        }
        SetSprite(kinkoPortZone, "kinkoport6");
        GameManager.Instance.state = GameManager.State.Play;
    }

    //コクピットの照明オン処理
    IEnumerator LightOn()
    {
        // The takeoff button fades in after a 2-second delay, while the key is hidden and the
        // panel lights up in two steps one second apart. isStartEngine is set immediately, so
        // EscapeSwitch works as soon as this runs.
        SetSprite(escapeSwitch, "takeoffbtn2");
        
        iTween.ValueTo(escapeSwitch, iTween.Hash("from", GameManager.Instance.clearColor, "to", Color.white, "time", 0.5, "delay", 2, "onupdatetarget", escapeSwitch, "onupdate", "ChangeColor"));
        Destroy(controlPanelLock);
        isStartEngine = true;
        GameManager.Instance.item[Number.KeyHeri].SetActive(false);
        SoundManager.Instance.PlaySE(SoundManager.Instance.SE_OpenKey1);
        SetSprite(controlPanelRightZone, "cockpit_right2");
        yield return new WaitForSeconds(1f);
        SoundManager.Instance.PlaySE(SoundManager.Instance.SE_Light);
        SetSprite(controlPanelRightZone, "cockpit_right3");
        yield return new WaitForSeconds(1f);
    }

    //離陸シーン処理
    IEnumerator TakeoffAnim()
    {
        // Stops any colour tween still running on the switch, such as LightOn's fade or an earlier
        // flash, so the white set below is not overwritten.
        iTween.Stop(escapeSwitch, "value");
        SoundManager.Instance.PlaySE(SoundManager.Instance.SE_Startup);

        GameManager.Instance.state = GameManager.State.Stop;
        SetSprite(escapeSwitch, "takeoffbtn3");
        escapeSwitch.GetComponent<Image>().color = Color.white;

        yield return new WaitForSeconds(10f);

        animView[0].GetComponent<Image>().color = Color.clear;
        animView[0].SetActive(true);
        iTween.ValueTo(animView[0], iTween.Hash("from", Color.clear, "to", Color.black, "time", 0.5, "onupdatetarget", animView[0], "onupdate", "ChangeColor"));
        yield return new WaitForSeconds(1f);
        SetSprite(animView[0], "escapeback");
        // The background is laid out wider than the view: (540, 430) at (260, -30) gives position
        // (200, 490) and scale (1.6875, 1). The tween below moves it to x = 50, a position x of
        // -220, a pan of 420 base units over 4 seconds.
        ChangeImagePos(animView[0], 540, 430, 260, -30);
        InitRoom();
        GameManager.Instance.currentViewObj = animView[1];
        SoundManager.Instance.PlayBGM(SoundManager.Instance.SE_Takeoff);
        SetSprite(animView[1], "cockpit_clear");
        animView[0].GetComponent<Image>().color = Color.white;
        animView[1].GetComponent<Image>().color = Color.white;
        animView[0].SetActive(true);
        animView[1].SetActive(true);
        yield return new WaitForSeconds(2f);
        TweenImagePos(animView[0], 540, 430, 50, -30, 0, 4f, iTween.EaseType.linear);
        yield return new WaitForSeconds(5f);
        GameManager.Instance.state = GameManager.State.Play;
        // Only after the pan finishes does input resume, and the up gesture is shown on
        // animView[1]. Up("view1") then leads to Goal.
        GameManager.Instance.ShowGesture(animView[1], GameManager.Direction.Up);
    }

    //脱出シーンのプロペラ回転
    IEnumerator RotatePropeller()
    {
        // Advances one frame whenever at least 0.03 seconds have collected. propellerNo cycles 1
        // to 6, and even numbers show propeller0, so the frames run propeller1, 0, 3, 0, 5, 0 and
        // repeat. The loop never ends by itself; it stops only when Unity stops the coroutine.
        while (true)
        {
            escapeTimer += Time.deltaTime;
            if (escapeTimer >= 0.03f)
            {
                // The timer is reset to 0 rather than reduced by 0.03, so leftover time is dropped
                // and the frame rate sets the exact spin speed.
                escapeTimer = 0;
                propellerNo++;
                if (propellerNo >= 7)
                {
                    propellerNo = 1;
                }
                if (propellerNo % 2 == 0)
                {
                    SetSprite(propeller, "propeller0");
                }
                else
                {
                    SetSprite(propeller, "propeller" + propellerNo);
                }
            }
            yield return null;
        }
    }

    //ゲームクリア
    IEnumerator FinishChapter1()
    {
        // Fades animView[1] to black, shows COMPLETE with a CHAPTER1 subtitle (with a JP-only
        // suffix), hides the item box, and after 2 seconds fades in the chapter video button. Its
        // coroutine handle is stored on SystemManager.Instance.
        GameManager.Instance.state = GameManager.State.Stop;
        SoundManager.Instance.PlaySE(SoundManager.Instance.SE_Kaidan);
        animView[1].GetComponent<Image>().color = GameManager.Instance.clearColor;
        animView[1].SetActive(true);
        iTween.ValueTo(animView[1], iTween.Hash("from", Color.clear, "to", Color.black, "time", 1, "onupdatetarget", animView[1], "onupdate", "ChangeColor"));

        GameManager.Instance.completeText.GetComponent<Text>().text = "COMPLETE";
        string _addSubText = PlayerPrefs.GetString("Language") == "JP" ? " 〜前編〜" : string.Empty;
        GameManager.Instance.completeText.transform.FindChild("Sub").GetComponent<Text>().text = "CHAPTER1" + _addSubText;
		Color _color;
		// TryParseHtmlString reads the #RRGGBBAA string into _color.
		ColorUtility.TryParseHtmlString("#DC0075FF", out _color);
        GameManager.Instance.completeText.transform.FindChild("Sub").GetComponent<Text>().color = _color;
        GameManager.Instance.completeText.transform.localPosition = new Vector2(0, 80f);

        StartCoroutine(SystemManager.FadeCanvasGroup(GameManager.Instance.completeText.GetComponent<CanvasGroup>(), 0, 2f, true));

        GameManager.Instance.itemBox.SetActive(false);
        
        yield return new WaitForSeconds(2f);
        SystemManager.Instance.btnChapterVideoFadeCoroutine = StartCoroutine(SystemManager.FadeCanvasGroup(GameManager.Instance.btnChapterVideo.GetComponent<CanvasGroup>(), 0, 1, true));
    }

    /// <summary>
    /// The code before the first yield, including both ChangeDirection calls, runs inside Start's
    /// StartCoroutine call. ClearChapter is raised to 1 only from 0, so a higher value is kept.
    /// </summary>
    IEnumerator StartChapter2()
    {
        GameManager.Instance.ChangeDirection(true);
        GameManager.Instance.ChangeDirection(true);
        if(DataManager.Instance["ClearChapter"] == 0)
        {
            DataManager.Instance["ClearChapter"] = 1;
        }

        GameManager.Instance.state = GameManager.State.Stop;
        SetSprite(animView[0], "kaidan");
        animView[0].GetComponent<Image>().color = Color.white;
        animView[1].GetComponent<Image>().color = Color.black;
        animView[0].SetActive(true);
        animView[1].SetActive(true);
        GameManager.Instance.completeText.SetActive(true);
        GameManager.Instance.completeText.GetComponent<Text>().text = "START";
        string _addSubText = PlayerPrefs.GetString("Language") == "JP" ? " 〜後編〜" : string.Empty;
        GameManager.Instance.completeText.transform.FindChild("Sub").GetComponent<Text>().text = "CHAPTER2" + _addSubText;
        Color _color;
        ColorUtility.TryParseHtmlString("#0ABFF4FF", out _color);
        GameManager.Instance.completeText.transform.FindChild("Sub").GetComponent<Text>().color = _color;
        StartCoroutine(SystemManager.FadeCanvasGroup(GameManager.Instance.completeText.GetComponent<CanvasGroup>(), 1.5f, 1, false));
        yield return new WaitForSeconds(2f);
        // The black layer fades out over 0.5 seconds after the title has shown for 2 seconds. Then
        // the stair buttons are added and the rooms are cleared, leaving the stair view current.
        StartCoroutine(SystemManager.FadeImage(animView[1].GetComponent<Image>(), Color.black, Color.clear, 0, 0.5f));
        yield return new WaitForSeconds(0.5f);
        animView[1].SetActive(false);
        if (stairTo1F == null)
        {
            stairTo1F = CreateUI("Action", animView[0], "StairTo1F", 50, 100, 215, 320);
            stairTo1F.SetActive(true);
        }
        if (stairTo2F == null)
        {
            stairTo2F = CreateUI("Action", animView[0], "StairTo2F", 50, 100, 100, 100);
            stairTo2F.SetActive(true);
        }
        GameManager.Instance.state = GameManager.State.Play;
        GameManager.Instance.currentViewObj = animView[0];
        InitRoom();
        SoundManager.Instance.StopBGM();
    }

    /// <summary>
    /// Ending sequence: marks ClearChapter 2, hides the item box, banner and buttons, whites out
    /// the view, swaps in the escape image with a spinning propeller, and after about 8 seconds
    /// fades in the result buttons, then the menu and hint buttons.
    /// </summary>
    public IEnumerator Goal()
    {
        DataManager.Instance["ClearChapter"] = 2;
        GameManager.Instance.state = GameManager.State.Finish;

        GameManager.Instance.itemBox.SetActive(false);
        AdManager.Instance.HideBanner();
        GameManager.Instance.btnMenu.SetActive(false);
        GameManager.Instance.btnHint.SetActive(false);

        Destroy(GameManager.Instance.gestureImage);

        // (320, 430) at (160, 215) lays the cover exactly over the full base: position (0, 0),
        // scale (1, 1). This overload does not turn off raycasting, so the next lines do it,
        // letting touches pass through the cover.
        GameObject _whiteCover = CreateUI("Image", animView[0].transform.parent.gameObject, "whiteCover", 320, 430, 160, 215);
        _whiteCover.SetActive(true);
        _whiteCover.GetComponent<Image>().raycastTarget = false;
        StartCoroutine(SystemManager.FadeImage(_whiteCover.GetComponent<Image>(), Color.clear, Color.white, 0.5f, 1f));
        // Continues TakeoffAnim's pan: (50, 100) gives position (-220, 230), so the background
        // slides vertically from 490 to 230 over 1.5 seconds while the cover fades in.
        TweenImagePos(animView[0], 540, 430, 50, 100, 0f, 1.5f, iTween.EaseType.linear);

        SoundManager.Instance.StopBGM();
        SoundManager.Instance.PlayBGM(SoundManager.Instance.SE_Escape);

        yield return new WaitForSeconds(2f);

        // The item slots are destroyed once the white cover is fully opaque, two seconds in.
        foreach(Transform child in GameManager.Instance.itemBox.transform)
        {
            Destroy(child.gameObject);
        }
        animView[0].SetActive(false);
        SetSprite(animView[1], "escape");
        propeller = CreateUI("Image", animView[1], "propeller", 150, 35, 156, 107, "propeller0");
        propeller.SetActive(true);
        StartCoroutine(RotatePropeller());
        StartCoroutine(SystemManager.FadeImage(_whiteCover.GetComponent<Image>(), Color.white, Color.clear, 0, 1f));

        SoundManager.Instance.PlaySE(SoundManager.Instance.SE_Goal);
        SoundManager.Instance.PlayBGM(SoundManager.Instance.SE_HeriSound);

        yield return new WaitForSeconds(5.4f);

        Destroy(_whiteCover);
        StartCoroutine(SystemManager.FadeCanvasGroup(resultBtns.GetComponent<CanvasGroup>(), 0, 2f, true));

        yield return new WaitForSeconds(1f);
        StartCoroutine(SystemManager.FadeImage(GameManager.Instance.btnMenu.GetComponent<Image>(), GameManager.Instance.clearColor, Color.white, 0f, 2f));
        StartCoroutine(SystemManager.FadeImage(GameManager.Instance.btnHint.GetComponent<Image>(), GameManager.Instance.clearColor, Color.white, 0f, 2f));
    }
    #endregion
}
