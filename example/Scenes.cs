/*
 * Builds the two scenes in code, as scene files would hold them. Register puts Menu at index 0 and
 * Board at index 1 in Engine.scenes. Each builder makes objects through Obj and Add, sets
 * component fields and wires listeners with AddPersistentListener. Objects that start hidden are
 * made inactive. Board keeps the board root, IncreaseField and ShowDice in static fields while it
 * builds; Field, Quiz and the ShowDice method read them, so Board sets them before those are used.
 * The names chosen here form the slash paths Host commands address, such as Menu/Next or
 * Board/Field04/MilkCan/Popup/Start.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;
using Vuforia;
using Image = UnityEngine.UI.Image;

/// <summary>
/// The two scenes as saved scenes would hold them: objects, components, inspector values and
/// persistent event wiring, field contents saved inactive.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// This is the root of the board and the parent of every FieldNN object; it is set in Board
    /// before the first Field call.
    /// </summary>
    private static GameObject board;
    /// <summary>
    /// It is set in Board before any Increase listener is wired from it, including every Quiz field
    /// and the wheel field.
    /// </summary>
    private static IncreaseField increase;
    /// <summary>
    /// It is read when a ShowDice listener fires, not when it is wired, so it reaches the ShowDice
    /// made by the latest Board call.
    /// </summary>
    private static ShowDice showDice;

    public static void Register()
    {
        // The indices are the ones the Play buttons (1) and the finish screen's Menu button (0)
        // pass to AppManager.LoadScene.
        Engine.scenes[0] = Menu;
        Engine.scenes[1] = Board;
    }

    /// <summary>
    /// Scene 0: language, name, game type, rules and the way to the board.
    /// </summary>
    private static void Menu()
    {
        // The menu passes Quit as its back behaviour; the board passes LastScene.
        var app = App(AppManager.returnType.Quit);
        // Config sits at the root so that the language, name and game-type controls below can all
        // point at it.
        var config = Add<ConfigSetter>(null, "Config");
        Add<GraphicSetter>(null, "Graphics");
        var menu = Add<MenuUIAnimHelper>(null, "Menu");
        var m = menu.gameObject;
        m.AddComponent<Animator>();
        var title = Text(m, "Title");
        // labelId is a non-public instance field, so it is set through reflection, with the value
        // a saved scene would hold.
        typeof(LocalizeText).GetField("labelId", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(title.gameObject.AddComponent<LocalizeText>(), "title");
        var flag = Add<LocalizeImage>(m, "Flag");
        // Entries 0 and 1 are indexed without being added here; they are paired with the hu and en
        // codes that the two language buttons pass.
        flag.localizedImages[0].img = new Sprite { name = "flag_hu" };
        flag.localizedImages[1].img = new Sprite { name = "flag_en" };
        Button(m, "Hungarian", () => config.ChangeLanguage("hu"));
        Button(m, "English", () => config.ChangeLanguage("en"));
        // There is one EnumSetter object per game type. Its button sits on the setter's own
        // object, because the name is null, so the paths are Menu/Home and Menu/Giant.
        foreach (var type in new[] { GameType.HOME, GameType.GIANT })
        {
            var setter = Add<EnumSetter>(m, type == GameType.HOME ? "Home" : "Giant");
            setter.gameType = type;
            setter.configSetter = config;
            Button(setter.gameObject, null, setter.SetGameType);
        }
        var name = Add<InputField>(m, "Name");
        // Host's type command fires onEndEdit, which reaches ChangeName here.
        name.onEndEdit.AddPersistentListener(config.ChangeName);
        // ButtonConditionName gets the name field as the one to check; the click itself moves to
        // the next screen.
        Button(m, "NameOK", menu.ChangeNextScreen).gameObject.AddComponent<ButtonConditionName>().inputFields = new[] { name };
        var rules = new[] { Add<Toggle>(m, "Rules"), Add<Toggle>(m, "Privacy") };
        // Accept gets both toggles, Rules and Privacy, as the ones to check.
        Button(m, "Accept", menu.ChangeNextScreen).gameObject.AddComponent<ButtonConditionCheckbox>().chechboxes = rules;
        Button(m, "Next", menu.ChangeNextScreen);
        Button(m, "Previous", menu.ChangePrewScreen);
        Button(m, "Popup", () => menu.ShowPopup(0));
        Button(m, "HidePopup", menu.HidePopup);
        Button(m, "Play", () => app.LoadScene(1));
        Button(m, "PlayDelayed", () => app.LoadSceneWithDelay(1));
        Button(m, "Web", () => app.GoToURL("https://example.com/"));
        Button(m, "Quit", app.QuitApp);
        // The debug panel is a root object of its own, with Log, Hide and Close on an inner Panel.
        var debug = Add<UIDebugPanel>(null, "Debug");
        debug.panel = Obj("Panel", debug.gameObject);
        debug.textUI = Text(debug.panel, "Log");
        Button(debug.panel, "Hide", debug.Hide);
        Button(debug.panel, "Close", debug.Close);
    }

    /// <summary>
    /// Scene 1: the AR camera, the game, the dice and the board's fields 0 to 12.
    /// </summary>
    private static void Board()
    {
        var app = App(AppManager.returnType.LastScene);
        var ui = Obj("UI", null);
        // The AR camera object carries the Vuforia behaviour, the scanner and ARSetups together.
        var camera = Add<Camera>(null, "ARCamera");
        camera.transform.position = new Vector3(0, 5, -5);
        camera.gameObject.AddComponent<VuforiaBehaviour>();
        camera.gameObject.AddComponent<VuforiaScanner>();
        var ar = camera.gameObject.AddComponent<ARSetups>();
        ar.focusMode = CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO;
        ar.isFrontCameraMirrored = true;
        // ChangePicture is saved inactive under UI.
        ar.cameraChangePicture = Obj("ChangePicture", ui, false);
        Button(ui, "Flash", ar.SwapFlashLight);
        Button(ui, "FrontCamera", () => ar.ChangeCamera(true));
        Button(ui, "BackCamera", () => ar.ChangeCamera(false));

        // The game's logic components all go on the GameManager's object.
        var game = Add<GameManager>(null, "GameManager");
        var g = game.gameObject;
        g.AddComponent<FieldManager>();
        // There are three scroll pictures, each an image name with an x and y location.
        g.AddComponent<ScrollPicGameManager>().sprites = new[] { Picture("scroll1", 120, -300), Picture("scroll2", -200, 400), Picture("scroll3", 0, 0) };
        g.AddComponent<DefaultButtonClickSound>();
        // No AudioSource is added on g here; this line relies on one already being there after the
        // components above.
        g.GetComponent<AudioSource>().clip = new AudioClip { name = "click", length = 0.2f };
        increase = g.AddComponent<IncreaseField>();
        showDice = g.AddComponent<ShowDice>();
        var jump = g.AddComponent<JumpField>();
        var set = g.AddComponent<SetField>();
        var multiplier = g.AddComponent<DiceMultiplier>();
        // The multiplier's after event and both EvenOrOdd outcomes end in IncreaseField.Increase.
        multiplier.after.AddPersistentListener(increase.Increase);
        var evenOrOdd = g.AddComponent<EvenOrOdd>();
        evenOrOdd.OnEven.AddPersistentListener(increase.Increase);
        evenOrOdd.OnOdd.AddPersistentListener(increase.Increase);
        // Each label is an inactive child of UI, with a Text child named Text; only the QR and AR
        // labels carry a prompt.
        game.labelFwdField = Label(ui, "LabelForward", "");
        game.labelBwdField = Label(ui, "LabelBack", "");
        game.labelQRScan = Label(ui, "LabelQR", "Scan the field's QR code");
        game.labelARScan = Label(ui, "LabelAR", "Aim the camera at the field's picture");
        var cheat = g.AddComponent<Cheat>();
        cheat.panelCheat = Obj("Cheat", ui, false);
        // A number typed into Cheat/Number reaches SetIncreaseNumber through onEndEdit.
        Add<InputField>(cheat.panelCheat, "Number").onEndEdit.AddPersistentListener(cheat.SetIncreaseNumber);
        Button(cheat.panelCheat, "Send", cheat.SendCheat);

        var dice = Add<Dice>(null, "Dice");
        dice.transform.position = new Vector3(0, 1, 0);
        dice.throwForce = 60;
        // Body is the dice's physical child and carries DiceSound.
        var body = Add<DiceSound>(dice.gameObject, "Body");
        body.GetComponent<AudioSource>().clip = new AudioClip { name = "knock", length = 0.3f };
        // As with the click sound above, the Rigidbody is read from Body without being added here.
        dice.dicePhysic = body.GetComponent<Rigidbody>();
        dice.dicePhysic.drag = 1;
        dice.dicePhysic.angularDrag = 2;
        dice.diceUI = Text(dice.gameObject, "DiceUI", "Swipe to throw the dice").gameObject;
        dice.diceCamera = Add<Camera>(dice.gameObject, "DiceCamera").transform;
        dice.diceCamera.localPosition = new Vector3(0, 4, 0);

        // The board root is made before any Field call, because each field is parented under it.
        board = Obj("Board", null);
        // Field 0 ends through ShowDice, and its Go popup ends the field with value 0.
        Popup(Field(0, "Start", ShowDice), "Go", false, 0);
        Quiz(1, 0);

        // Field 2 is not AR, so Field saved its ScrollPic content inactive.
        var c = Field(2, "ScrollPic", ShowDice);
        var pic = c.AddComponent<FieldScrollPic>();
        pic.searchTime = 30;
        pic.clockAudioSource = Sound(c, "clock", 1);
        pic.clockSound = pic.clockAudioSource.clip;
        pic.endSound = new AudioClip { name = "gong", length = 2 };
        pic.panelStart = Obj("Start", c);
        // Go runs StartScrollPicGame and then StartGame, in listener order.
        Button(pic.panelStart, "Go", pic.StartScrollPicGame, pic.StartGame);
        pic.panelGame = Obj("Game", c, false);
        var picture = Add<Image>(pic.panelGame, "Picture");
        pic.transformPicture = (RectTransform)picture.transform;
        pic.transformPicture.sizeDelta = new Vector2(2160, 3840);
        pic.btnTarget = Add<Button>(picture.gameObject, "Target");
        pic.textTimer = Text(pic.panelGame, "Timer");
        pic.panelHelp = Obj("Help", c);
        Button(pic.panelHelp, "Close", () => pic.panelHelp.SetActive(false));
        pic.panelEndWin = Obj("Won", c, false);
        Popup(pic.panelEndWin, "OK", false, 0);
        pic.panelEndLost = Obj("Lost", c, false);
        Popup(pic.panelEndLost, "OK", false, 0);

        // Field 3 calls SetDice after the dice; its two popups end the field with 0 and then set
        // the multiplier.
        c = Field(3, "Multiplier", ShowDice, multiplier.SetDice);
        // ButtonContainer holds the same number the click passes to SetMultiplier.
        Popup(c, "Single", false, 0, () => multiplier.SetMultiplier(1)).gameObject.AddComponent<ButtonContainer>().intValue = 1;
        Popup(c, "Double", false, 0, () => multiplier.SetMultiplier(2)).gameObject.AddComponent<ButtonContainer>().intValue = 2;

        // As an AR field, 4 gets the image target Target04, and its MilkCan content is saved
        // active.
        c = Field(4, "MilkCan", jump.Jump, ar: true);
        var milk = c.AddComponent<FieldMilkCan>();
        milk.messageFlySpeed = 5;
        // Three field numbers, all on this board.
        milk.jumpTargetField = new[] { 6, 8, 2 };
        milk.sourceSound = Sound(c, "moo", 20);
        milk.contentAR = Model(c, "Can", false);
        milk.contentAR.AddComponent<Animator>();
        milk.transformMessage = Add<Renderer>(milk.contentAR, "Message").transform;
        milk.panelPopup = Obj("Popup", c);
        Popup(milk.panelPopup, "Start", true, 0, milk.StartContent);
        // Three end panels, Mail0 to Mail2, are saved inactive, each with an OK that ends the
        // field.
        milk.panelEndLabels = Enumerable.Range(0, 3).Select(i => Obj("Mail" + i, c, false)).ToArray();
        foreach (var mail in milk.panelEndLabels) Button(mail, "OK", milk.OnFieldEnd);

        c = Field(5, "ARContent", ShowDice, ar: true);
        var content = c.AddComponent<FieldARContent>();
        content.timeAnim = 5;
        content.sourceSound = Sound(c, "music", 30);
        content.contentAR = Model(c, "Model", false);
        content.contentAR.AddComponent<Animator>();
        // A point cache child with a renderer sits under the model.
        Add<MegaPointCache>(content.contentAR, "PointCache").gameObject.AddComponent<Renderer>();
        content.panelPopup = Obj("Popup", c);
        Popup(content.panelPopup, "Start", true, 0, content.StartContent);
        // The Next popup ends the field with 0 and is saved hidden.
        content.btnNext = Popup(c, "Next", false, 0).gameObject;
        content.btnNext.SetActive(false);

        // Field 6 runs EvenOrOdd.Check after the dice; its content holds only FieldNoContent.
        Field(6, "EvenOrOdd", ShowDice, evenOrOdd.Check).AddComponent<FieldNoContent>();
        Quiz(7, 1);
        // Field 8 ends through SetField.Set and uses a negative QR; its OK ends the field with
        // value 2.
        Popup(Field(8, "Back", set.Set, negativeQR: true), "OK", false, 2);

        c = Field(9, "Cinema", ShowDice, ar: true);
        // The VideoPlayer sits on the same content object as FieldCinema.
        c.AddComponent<VideoPlayer>();
        var cinema = c.AddComponent<FieldCinema>();
        cinema.videoURL = "cinema.mp4";
        cinema.timeAnim = 5;
        cinema.videoPlane = Model(c, "Screen", false);
        // The Screen is saved inactive and the Projector active.
        Model(c, "Projector", true).AddComponent<Animator>();
        cinema.ui = Obj("UI", c);
        Popup(cinema.ui, "Start", true, 0, cinema.StartCinema);
        // Next runs SetFinished and then StopCinema, and is saved hidden.
        cinema.btnNext = Button(c, "Next", cinema.SetFinished, cinema.StopCinema).gameObject;
        cinema.btnNext.SetActive(false);

        Quiz(10, 2);

        // Field 11 ends through Increase.
        c = Field(11, "Wheel", increase.Increase, ar: true);
        var wheel = c.AddComponent<FieldFortuneWheel>();
        wheel.wheelStartSpeed = 20;
        wheel.wheelStopThreshold = 0.1f;
        wheel.sourceSound = Sound(c, "rattle", 5);
        var model = Model(c, "Wheel", true);
        model.transform.localPosition = new Vector3(0, 1, 0);
        wheel.animatorContent = model.AddComponent<Animator>();
        wheel.physicWheel = model.AddComponent<Rigidbody>();
        // The wheel body has gravity off and an angular drag of 0.5.
        wheel.physicWheel.useGravity = false;
        wheel.physicWheel.angularDrag = 0.5f;
        wheel.panelStart = Obj("Start", c);
        Button(wheel.panelStart, "Spin", wheel.StartFortuneWheelGame);
        // By index, Forward2's OK ends the field with 2 and Back1's with -1; BackByName's ends
        // with 0 and then calls JumpBackWithNameLength.
        wheel.wheelResultPanels = new[] { Obj("Forward2", c, false), Obj("Back1", c, false), Obj("BackByName", c, false) };
        Popup(wheel.wheelResultPanels[0], "OK", false, 2);
        Popup(wheel.wheelResultPanels[1], "OK", false, -1);
        Popup(wheel.wheelResultPanels[2], "OK", false, 0, jump.JumpBackWithNameLength);

        // With a null end, no endEvent listener is added for the finish field.
        c = Field(12, "Finish", null, ar: true);
        var finish = c.AddComponent<FieldFinish>();
        var share = c.AddComponent<ShareManager>();
        var emit = c.AddComponent<EmitParticle>();
        finish.panelEnd = Obj("End", c);
        // End starts active and Round inactive; both Celebrate buttons start the marker scan and
        // then StartContent.
        Popup(finish.panelEnd, "Celebrate", true, 0, finish.StartContent);
        finish.panelRound = Obj("Round", c, false);
        Popup(finish.panelRound, "Celebrate", true, 0, finish.StartContent);
        finish.arContent = Model(c, "Show", false);
        finish.fireworks = Add<ParticleSystem>(finish.arContent, "Fireworks");
        // The bang sound sits on the Fireworks object.
        finish.sourceSound = Sound(finish.fireworks.gameObject, "bang", 0.5f);
        emit.particles = new[] { finish.fireworks };
        // Rocket passes 0 to EmitOneShot, and the fireworks are the only entry in particles.
        Button(finish.arContent, "Rocket", () => emit.EmitOneShot(0));
        var sharing = Obj("Share", c, false);
        // Next shows the Share panel; both are hidden at first.
        finish.btnNext = Button(c, "Next", () => sharing.SetActive(true)).gameObject;
        finish.btnNext.SetActive(false);
        Button(sharing, "Mail", share.ShareViaEmail);
        Button(sharing, "Facebook", share.ShareViaFB);
        Button(sharing, "Sheet", share.ShareViaShareSheet);
        Button(sharing, "Menu", () => app.LoadScene(0));
        share.panelShareFinished = Obj("Shared", c, false);

        // Wireframe and Word are root objects outside the board.
        var wireframe = Add<ImageTargetBehaviour>(null, "Wireframe");
        wireframe.gameObject.AddComponent<WireframeTrackableEventHandler>();
        Add<WireframeBehaviour>(wireframe.gameObject, "Frame").gameObject.AddComponent<Renderer>();
        Add<WordBehaviour>(null, "Word");
    }

    /// <summary>
    /// The scene's AppManager with its sound, EventSystem, loading screen (opaque at first) and bar.
    /// </summary>
    private static AppManager App(AppManager.returnType back)
    {
        var app = Add<AppManager>(null, "AppManager");
        app.gameObject.AddComponent<AudioSource>();
        // This is the back behaviour chosen by the caller: Quit for the menu, LastScene for the
        // board.
        app.backCommandMethod = back;
        app.buttonAudio = new AudioClip { name = "click", length = 0.2f };
        app.networkReachabilityType = NetworkReachability.ReachableViaCarrierDataNetwork;
        app.overrideOrientation = true;
        app.newOrientation = ScreenOrientation.AutoRotation;
        app.autoRotationPortrait = true;
        // The EventSystem is a child of the AppManager object.
        Add<EventSystem>(app.gameObject, "EventSystem");
        app.loadingScreen = Add<Image>(app.gameObject, "LoadingScreen");
        // It is saved active in opaque black. While it stays active in the hierarchy, Host's
        // click, toggle and type print that the loading screen covers the screen, and act on
        // nothing.
        app.loadingScreen.color = new Color(0, 0, 0, 1);
        // The loading icon is a child of the loading screen, so it hides along with it.
        app.loadingIcon = (RectTransform)Obj("LoadingIcon", app.loadingScreen.gameObject).transform;
        // The bar is a sibling of the screen and is saved inactive.
        app.loadingBar = Add<Image>(app.gameObject, "LoadingBar", false);
        return app;
    }

    /// <summary>
    /// Field NUMBER on the board, with its QR text (and image target for an AR field), and its
    /// content object, saved active on an AR field (the field hides it when it starts), else inactive.
    /// </summary>
    private static GameObject Field(int number, string content, UnityAction<int> end, UnityAction<int> afterDice = null, bool ar = false, bool negativeQR = false)
    {
        // Names use two digits: field 4 is Field04 with QR text field04.
        var field = Add<Field>(board, "Field" + number.ToString("00"));
        field.number = number;
        field.qr = "field" + number.ToString("00");
        field.isQRNegative = negativeQR;
        if (end != null) field.endEvent.AddPersistentListener(end);
        if (afterDice != null) field.afterDice.AddPersistentListener(afterDice);
        if (ar)
        {
            // Image targets sit at the root, one unit apart on x by field number: Target09 is at
            // (9, 0, 0).
            field.imageTarget = Add<ImageTargetBehaviour>(null, "Target" + number.ToString("00"));
            field.imageTarget.transform.position = new Vector3(number, 0, 0);
            field.imageTarget.gameObject.AddComponent<CustomTrackableEventHandler>();
        }
        // The content is active only for AR fields.
        return Obj(content, field.gameObject, ar);
    }

    /// <summary>
    /// This matches the int-taking event signature; the value is ignored.
    /// </summary>
    private static void ShowDice(int value) => showDice.Show();

    private static void Quiz(int number, int group)
    {
        // Every Quiz field ends through Increase.
        var c = Field(number, "Quiz", increase.Increase);
        var quiz = c.AddComponent<FieldQuiz>();
        quiz.groupIndex = group;
        quiz.panelPopup = Obj("Popup", c);
        // Start runs ThrowNewQuiz and then hides its own popup.
        Button(quiz.panelPopup, "Start", quiz.ThrowNewQuiz, () => quiz.panelPopup.SetActive(false));
        // The out arguments fill the quiz's question, answer and button fields directly.
        quiz.panelQuizA = QuizPanel(c, "QuizA", out quiz.questionQuizA, out quiz.answersQuizA, out quiz.buttonsQuizA);
        quiz.panelQuizB = QuizPanel(c, "QuizB", out quiz.questionQuizB, out quiz.answersQuizB, out quiz.buttonsQuizB);
        quiz.panelAnswerTrue = Obj("Right", c, false);
        Button(quiz.panelAnswerTrue, "OK", quiz.OnFieldEnd);
        quiz.panelAnswerFalse = Obj("Wrong", c, false);
        Button(quiz.panelAnswerFalse, "OK", quiz.OnFieldEnd);
    }

    private static GameObject QuizPanel(GameObject c, string name, out Text question, out Text[] answers, out Button[] buttons)
    {
        var panel = Obj(name, c, false);
        question = Text(panel, "Question");
        // Four buttons, Answer0 to Answer3, each get a Text child named Text, so answers[i] is the
        // text of buttons[i].
        buttons = Enumerable.Range(0, 4).Select(i => Add<Button>(panel, "Answer" + i)).ToArray();
        answers = buttons.Select(b => Text(b.gameObject, "Text")).ToArray();
        return panel;
    }

    private static ScrollPicGameManager.ScrollPicGameContent Picture(string img, float x, float y) => new ScrollPicGameManager.ScrollPicGameContent { img = img, locationX = x, locationY = y };

    /// <summary>
    /// A null parent makes a root object; active set to false saves it inactive.
    /// </summary>
    private static GameObject Obj(string name, GameObject parent, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The component goes on a new object of its own, named and parented as given.
    /// </summary>
    private static T Add<T>(GameObject parent, string name, bool active = true) where T : Component => Obj(name, parent, active).AddComponent<T>();

    /// <summary>
    /// A button whose click runs the calls, as persistent listeners; a null name puts it on PARENT.
    /// </summary>
    private static Button Button(GameObject parent, string name, params UnityAction[] onClick)
    {
        // A null name puts the Button on the parent itself instead of a new child.
        var button = name == null ? parent.AddComponent<Button>() : Add<Button>(parent, name);
        // Listeners are added, and so run, in the order given.
        foreach (var call in onClick) button.onClick.AddPersistentListener(call);
        return button;
    }

    /// <summary>
    /// A button with a FieldPopup that starts the marker scan or ends the field with VALUE, then runs the calls.
    /// </summary>
    private static Button Popup(GameObject parent, string name, bool scan, int value, params UnityAction[] then)
    {
        var popup = Add<FieldPopup>(parent, name);
        popup.fieldEndValue = value;
        // Popup(c, "Single", false, 0, X) gives a Single object whose click runs OnFieldEnd with
        // value 0, then X.
        return Button(popup.gameObject, null, new UnityAction[] { scan ? popup.StartMarkerScan : popup.OnFieldEnd }.Concat(then).ToArray());
    }

    private static Text Text(GameObject parent, string name, string text = "")
    {
        var t = Add<Text>(parent, name);
        t.text = text;
        return t;
    }

    private static GameObject Label(GameObject ui, string name, string text)
    {
        // The label object is saved inactive, with its text on a child named Text.
        var label = Obj(name, ui, false);
        Text(label, "Text", text);
        return label;
    }

    private static AudioSource Sound(GameObject go, string clip, float length)
    {
        var source = go.AddComponent<AudioSource>();
        // The clip has only a name and a length in seconds.
        source.clip = new AudioClip { name = clip, length = length };
        return source;
    }

    /// <summary>
    /// A piece of AR content: rendered, and scaled by the game type.
    /// </summary>
    private static GameObject Model(GameObject parent, string name, bool active)
    {
        var model = Obj(name, parent, active);
        model.AddComponent<Renderer>();
        // Every model gets a renderer and a giant-size factor of 3.
        model.AddComponent<ContentScaler>().sizeAtGiant = 3;
        return model;
    }
}
