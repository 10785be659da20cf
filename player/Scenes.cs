/*
 * Builds each scene's object tree from code: Build is handed to the engine as its scene builder
 * and picks one builder by scene name. Each builder makes its objects through Node and the small
 * helpers on top of it (Panel, Label, LabelledButton, List), hooks row templates into the list
 * scripts, and attaches the scene's scripts once the objects they look up exist. Templates live
 * under a "Prefabs" root that is switched off last, so the console player's Find and Screen, which
 * skip inactive objects, never show them.
 */
using AcientSoldier.Manager;
using UnityEngine;
using UnityEngine.UI;

namespace AcientSoldier.Player
{
    /// <summary>
    /// Builds the objects of each scene as the game's scripts look them up: names, paths, components,
    /// attached scripts and prefabs. The panels that a script shows on demand start hidden. Scripts are
    /// attached in the order in which their Start must run (Unity's script execution order).
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Portrait size for every full-screen canvas, background and cover panel.
        /// </summary>
        const float Width = 720, Height = 1280;

        public static void Build(string sceneName)
        {
            // Only these four names build anything; any other scene name leaves the scene empty.
            switch (sceneName)
            {
                case "title": BuildTitle(); break;
                case "welcom": BuildWelcom(); break;
                case "mainGame": BuildMainGame(); break;
                case "end": BuildEnd(); break;
            }
        }

        static void BuildTitle()
        {
            Node("UICanvas", null, Width, Height).AddComponent<AcientSoldier.Title.UICanvas>();
            // The AudioManager object is made in the title scene only; its script keeps the object
            // across scene loads, so later scenes do not build it again.
            AudioManager audioManager = Node("AudioManager", null, 0, 0).AddComponent<AudioManager>();
            // Sound is not rebuilt: the clips are blank placeholders.
            audioManager.BGM = AudioClip.Create("BGM", 1, 1, 44100, false);
            audioManager.CLK1 = AudioClip.Create("CLK1", 1, 1, 44100, false);
            audioManager.PRK = AudioClip.Create("PRK", 1, 1, 44100, false);
            audioManager.ESK = AudioClip.Create("ESK", 1, 1, 44100, false);
        }

        static void BuildWelcom()
        {
            // The canvas and the Prefabs root are both top-level objects, so every path here
            // starts with "UICanvas/" or "Prefabs/".
            Transform canvas = Node("UICanvas", null, Width, Height).transform;
            Transform prefabs = Node("Prefabs", null, 0, 0).transform;
            Panel("welcomBg", canvas, Width, Height);
            Image welcomDialog = Panel("welcomDialog", canvas, 400, 500);
            foreach (string name in new[] { "startButton", "memoButton", "settingButton", "achieveButton" }) LabelledButton(name, welcomDialog.transform);
            // From here the panels start hidden; the memo and setting dialogs each come with a
            // full-screen background object of their own.
            Panel("memoBg", canvas, Width, Height, false);
            Image memoDialog = Panel("memoDialog", canvas, 640, 1000, false);
            // Rows under memoList/Viewport/Content whose names end in "(Clone)" are shown by their
            // index, so the load button in the first row reads as
            // UICanvas/memoDialog/memoList/Viewport/Content/0/rightPart/loadButton.
            Welcom.MemoListContent memoList = List<Welcom.MemoListContent>("memoList", memoDialog.transform, 600, 900);
            Panel("settingBg", canvas, Width, Height, false);
            Image settingDialog = Panel("settingDialog", canvas, 600, 700, false);
            foreach (string name in new[] { "bgmText", "effectText", "languageText" }) Label(name, settingDialog.transform);
            // Sliders and the dropdown get no label child; the console player reads their values
            // directly and drives them with slide and pick.
            Node("bgmSlider", settingDialog.transform, 300, 40).AddComponent<Slider>();
            Node("effectSlider", settingDialog.transform, 300, 40).AddComponent<Slider>();
            Node("languageDropDown", settingDialog.transform, 300, 40).AddComponent<Dropdown>();
            LabelledButton("closeButton", settingDialog.transform);
            Image achieveDialog = Panel("achieveDialog", canvas, 640, 1000, false);
            Welcom.AchieveListContent achieveList = List<Welcom.AchieveListContent>("achieveList", achieveDialog.transform, 600, 900);

            // Two templates for the memo list, one for a filled slot and one for an empty slot,
            // both built under the Prefabs root.
            memoList.itemPrefab = MemoItem(prefabs);
            memoList.emptyItemPrefab = EmptyMemoItem(prefabs);
            Image achieveItem = Panel("achieveItem", prefabs, 580, 440);
            Panel("rightPart", achieveItem.transform, 290, 420);
            Label("descriptionText", achieveItem.transform);
            achieveList.itemPrefab = achieveItem;

            // Attached only after every object these scripts look up has been built.
            settingDialog.gameObject.AddComponent<Welcom.SettingDialog>();
            welcomDialog.gameObject.AddComponent<AcientSoldier.welcom.WelcomDialog>();
            // Switched off last, so the templates stay out of Find and Screen while the list
            // scripts still hold references to them.
            prefabs.gameObject.SetActive(false);
        }

        static void BuildMainGame()
        {
            // Besides Prefabs the scene has three top-level objects: a background canvas with the
            // day and night images, RootGameObject with the fire objects, and the UI canvas.
            Transform background = Node("BgCanvas", null, Width, Height).transform;
            Panel("dayBg", background, Width, Height);
            Panel("nightBg", background, Width, Height);
            Transform root = Node("RootGameObject", null, 0, 0).transform;
            // The fire nodes have no components and no children, so the console player's screen
            // lists them as plain objects.
            Node("fireAnimation", root, 200, 200);
            Node("fireLight", root, 400, 400);
            Transform canvas = Node("UICanvas", null, Width, Height).transform;
            Transform prefabs = Node("Prefabs", null, 0, 0).transform;

            Image eventDialog = Panel("eventDialog", canvas, Width, 1100);
            Label("eventTitleText", eventDialog.transform);
            Label("eventDescriptionText", eventDialog.transform);
            MainGame.DecisionListContent decisionList = List<MainGame.DecisionListContent>("decisionList", eventDialog.transform, 680, 400);
            // The decision list's rows are copies of this button, and the Button sits on the row
            // itself, so the second decision is clicked as
            // UICanvas/eventDialog/decisionList/Viewport/Content/1.
            decisionList.itemPrefab = LabelledButton("decisionButton", prefabs);
            Button eventButton = LabelledButton("eventButton", canvas);
            ((RectTransform)eventButton.transform).anchoredPosition = new Vector2(0, 590);
            Slider eventSlider = Node("eventSlider", canvas, 600, 40).AddComponent<Slider>();
            // The process text is a child of the slider, so Screen prints it right after the
            // slider's value.
            Label("eventProcessText", eventSlider.transform);

            // nightCanvas carries a Canvas component of its own and holds the night-time buttons.
            Canvas nightCanvas = Node("nightCanvas", canvas, Width, 200).AddComponent<Canvas>();
            foreach (string name in new[] { "personButton", "objectButton", "newsButton", "filreButton", "memoButton", "preSceneButton", "adverTreasureButton" })
                LabelledButton(name, nightCanvas.transform);

            Panel("memoBg", canvas, Width, Height, false);
            Image memoDialog = Panel("memoDialog", canvas, 640, 1000, false);
            LabelledButton("closeButton", memoDialog.transform);
            MainGame.MemoListContent memoList = List<MainGame.MemoListContent>("memoList", memoDialog.transform, 600, 900);
            memoList.itemPrefab = MemoItem(prefabs);
            memoList.emptyItemPrefab = EmptyMemoItem(prefabs);

            Image newsDialog = Panel("newsTalkingDialog", canvas, 600, 400, false);
            Label("talkingText", newsDialog.transform);
            LabelledButton("nextButton", newsDialog.transform);

            // The three value dialogs share one shape, a close button plus a list named
            // "valueList", and differ only by dialog name and row template.
            Image personDialog = ValueDialog("personValueDialog", canvas, out MainGame.ValueListContent personList);
            Image personRow = Panel("personRow", prefabs, 580, 30);
            Label("leftText", personRow.transform);
            Label("rightText", personRow.transform);
            personList.itemPrefab = personRow;
            Image objectDialog = ValueDialog("objectValueDialog", canvas, out MainGame.ValueListContent objectList);
            Image objectRow = Panel("objectRow", prefabs, 580, 100);
            Label("descriptionText", objectRow.transform);
            foreach (string name in new[] { "coverButton", "loadButton", "deleteButton" }) LabelledButton(name, objectRow.transform);
            // The object list takes its template through threeButtonItemPrefab rather than
            // itemPrefab; its rows carry cover, load and delete buttons.
            objectList.threeButtonItemPrefab = objectRow;
            Image recordDialog = ValueDialog("eventRecordValueDialog", canvas, out MainGame.ValueListContent recordList);
            Image recordRow = Panel("recordRow", prefabs, 580, 50);
            Label("valueText", recordRow.transform);
            recordList.itemPrefab = recordRow;

            // A hidden general modal with a text and three buttons; the GeneralPopModal script
            // goes on it below.
            Image popModal = Panel("generalPopModal", canvas, 500, 300, false);
            Label("modalText", popModal.transform);
            foreach (string name in new[] { "ensureButton", "cancelButton", "otherEnsureButton" }) LabelledButton(name, popModal.transform);

            eventButton.gameObject.AddComponent<MainGame.EventButton>();
            eventDialog.gameObject.AddComponent<MainGame.EventDialog>();
            nightCanvas.gameObject.AddComponent<MainGame.NightCanvas>();
            newsDialog.gameObject.AddComponent<MainGame.TalkingDialog>();
            memoDialog.gameObject.AddComponent<MainGame.MemoDialog>();
            personDialog.gameObject.AddComponent<MainGame.PersonValueDialog>();
            objectDialog.gameObject.AddComponent<MainGame.ObjectValueDialog>();
            recordDialog.gameObject.AddComponent<MainGame.EventRecordDialog>();
            popModal.gameObject.AddComponent<GenralComponent.GeneralPopModal>();
            canvas.gameObject.AddComponent<MainGame.UICanvas>();
            // Hidden at the end, as in the welcome scene, which keeps the row templates out of the
            // console player's output.
            prefabs.gameObject.SetActive(false);
        }

        static void BuildEnd()
        {
            Transform canvas = Node("UICanvas", null, Width, Height).transform;
            Label("authorText", canvas);
            LabelledButton("restartButton", canvas);
            canvas.gameObject.AddComponent<AcientSoldier.End.UICanvas>();
        }

        static Image MemoItem(Transform prefabs)
        {
            // Shared by both memo lists; the three buttons sit under rightPart, so their paths
            // include it, while descriptionText hangs directly under the item.
            Image item = Panel("memoItem", prefabs, 580, 440);
            Image rightPart = Panel("rightPart", item.transform, 290, 420);
            foreach (string name in new[] { "loadButton", "deleteButton", "coverButton" }) LabelledButton(name, rightPart.transform);
            Label("descriptionText", item.transform);
            return item;
        }

        static Image EmptyMemoItem(Transform prefabs)
        {
            // Template for an empty save slot: a preserve button in place of the three memo
            // buttons.
            Image item = Panel("emptyMemoItem", prefabs, 580, 440);
            LabelledButton("preserveButton", item.transform);
            Label("descriptionText", item.transform);
            return item;
        }

        static Image ValueDialog(string name, Transform canvas, out MainGame.ValueListContent list)
        {
            // The dialog is built hidden at 600 by 900, and its list is handed back through list
            // so the caller can give it a row template.
            Image dialog = Panel(name, canvas, 600, 900, false);
            LabelledButton("closeButton", dialog.transform);
            list = List<MainGame.ValueListContent>("valueList", dialog.transform, 580, 800);
            return dialog;
        }

        /// <summary>A scroll list: name/Viewport/Content, with the grid layout and the list's script on Content.</summary>
        static T List<T>(string name, Transform parent, float width, float height) where T : Component
        {
            // Example: List<T>("memoList", dialog, 600, 900) gives memoList/Viewport/Content, all
            // three sized 600 by 900, and returns the T on Content.
            Transform list = Node(name, parent, width, height).transform;
            GameObject content = Node("Content", Node("Viewport", list, width, height).transform, width, height);
            // The grid layout on Content arranges the rows that the list script places there.
            content.AddComponent<GridLayoutGroup>();
            return content.AddComponent<T>();
        }

        static Button LabelledButton(string name, Transform parent)
        {
            // A button is a 200 by 60 Image with a child Text named "Text"; the console player
            // reads that child for the label it shows in brackets.
            GameObject button = Node(name, parent, 200, 60);
            button.AddComponent<Image>();
            Label("Text", button.transform);
            return button.AddComponent<Button>();
        }

        /// <summary>
        /// Every label is 500 by 60; Screen skips labels whose text is still empty.
        /// </summary>
        static Text Label(string name, Transform parent) => Node(name, parent, 500, 60).AddComponent<Text>();

        static Image Panel(string name, Transform parent, float width, float height, bool active = true)
        {
            GameObject panel = Node(name, parent, width, height);
            // The active flag is set before the Image goes on; an inactive panel and everything
            // under it are skipped by Find and Screen.
            panel.SetActive(active);
            return panel.AddComponent<Image>();
        }

        /// <summary>
        /// Base of every helper; a null parent leaves the object at the top of the scene.
        /// </summary>
        static GameObject Node(string name, Transform parent, float width, float height)
        {
            GameObject node = new GameObject(name);
            // Parented first and then sized through its RectTransform, which the cast assumes each
            // object built here has.
            node.transform.SetParent(parent);
            ((RectTransform)node.transform).sizeDelta = new Vector2(width, height);
            return node;
        }
    }
}
