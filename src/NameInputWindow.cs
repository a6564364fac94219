/*
 * Runs a name-entry window for either the player's own name or a hamster's name, chosen by
 * catNameFlag. Start decides whether the player-name prompt opens at all, using a PlayerPrefs flag
 * that records whether a name was already entered. Open and OpenCatName copy the current name into
 * nameWork and the input field before showing the window. SaveUserName compares the input with
 * nameWork and writes only a changed name, to SaveData for the player or through oRMAccess with
 * catNo and identityNo for a hamster, then saves. InitText sets the language-dependent hint and
 * title.
 */
using UnityEngine;

public class NameInputWindow : MonoBehaviour
{
    const string AlreadyNameInputFlag_SaveKey = "AlreadyNameInputFlag";
    /// <summary>
    /// When SaveData already holds a non-empty userName but the key is still 0, the getter stores 1
    /// first, so a save that already has a name counts as entered. The setter does nothing.
    /// </summary>
    public static bool AlreadyNameInputFlag
    {
        get
        {
            //PlayerPrefsに保存されていない場合、SaveDataのユーザー名から設定する。
            if (SaveData.instance != null && SaveData.instance.data != null
                    && !string.IsNullOrEmpty(SaveData.instance.data.userName)
                    && PlayerPrefs.GetInt(AlreadyNameInputFlag_SaveKey, 0) == 0)
            {
                PlayerPrefs.SetInt(AlreadyNameInputFlag_SaveKey, 1);
            }

            return PlayerPrefs.GetInt(AlreadyNameInputFlag_SaveKey, 0) == 1;
        }
        private set
        {

        }
    }

    public UIInput inputName;
    public MessageWindow window;
    public UILabel titleText;
    public bool catNameFlag;
    public bool babyCatNameFlag;
    public HelpManager catHelpManager;

    string nameWork;

    /// <summary>
    /// Both stay -1 until OpenCatName supplies the hamster to rename; SaveUserName passes them to
    /// UpdateName.
    /// </summary>
    int catNo = -1;
    int identityNo = -1;

    // Use this for initialization
    public void Start()
    {
        if (!catNameFlag)
        {
            //一度だけしか使われないようにする。
            if (AlreadyNameInputFlag ||
                (MainManager.instance.catFlag && Application.loadedLevelName != "Cage")
                || (MainManager.instance.catFlag && catHelpManager && catHelpManager.HelpFlag == false))
            {
                return;
            }

            nameWork = string.Empty;
            inputName.text = nameWork;

            inputName.defaultText = MainManager.instance.GetLanguageIsJapanese(false) ? "10文字以内で入力してください" : "in 10 characters or less.";
            window.openFlag = true;
        }
        else
        {
            nameWork = string.Empty;
            inputName.text = nameWork;
        }
        InitText();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void SaveUserName()
    {
        // An empty player name is refused and the window stays open; an empty hamster name passes
        // this check.
        if (!catNameFlag && inputName.text == string.Empty)
        {
            //Changeしない
            return;
        }

        window.Close();

        // For an unchanged name nothing is saved, but a baby-hamster window still reloads the
        // current scene with the selection window set to open.
        if (nameWork == inputName.text)
        {
            if (babyCatNameFlag)
            {
                CatSelectWindow.CatSelectOpenFlag = true;
                SceneManager2.instance.Load(Application.loadedLevelName);
            }
            return;
        }

        if (!catNameFlag)
        {
            SaveData.instance.data.userName = inputName.text;
            MainManager.instance.InitUserStatus();

            // Setting the key here makes the Start check skip the prompt on later loads.
            PlayerPrefs.SetInt(AlreadyNameInputFlag_SaveKey, 1);
        }
        else
        {
            SaveData.instance.oRMAccess.UpdateName(ORMAccess.CategoryType.Cat, catNo, identityNo, inputName.text);
        }

        SaveData.instance.Save();

        if (babyCatNameFlag)
        {
            CatSelectWindow.CatSelectOpenFlag = true;
            SceneManager2.instance.Load(Application.loadedLevelName);
        }
    }

    void InitText()
    {
        if (!catNameFlag)
        {
            inputName.defaultText = MainManager.instance.GetLanguageIsJapanese(false) ? "10文字以内で入力してください" : "in 10 characters or less.";

            //catFlag時はお家の名前を決める
            if (MainManager.instance.catFlag)
            {
                titleText.text = MainManager.instance.GetLanguageIsJapanese(false) ? "お家の名前を決めましょう！" : "Please enter house name";
            }
            else
            {
                titleText.text = MainManager.instance.GetLanguageIsJapanese(false) ? "名前を決めましょう！" : "Please enter name";
            }
        }
        else
        {
            inputName.defaultText = MainManager.instance.GetLanguageIsJapanese(false) ? "8文字以内で入力してください" : "in 8 characters or less.";

            if (babyCatNameFlag)
            {
                titleText.text = MainManager.instance.GetLanguageIsJapanese(false) ? "さっそく名前を決めましょう！" : "Please enter hamster name";
            }
            else
            {
                titleText.text = MainManager.instance.GetLanguageIsJapanese(false) ? "ハムスターの名前を決めましょう！" : "Please enter hamster name";
            }
        }
    }

    public void Open()
    {
        nameWork = SaveData.instance.data.userName;
        inputName.text = nameWork;
        InitText();
        window.Open();
    }

    public void OpenCatName(string name, int catNo, int identityNo)
    {
        this.catNo = catNo;
        this.identityNo = identityNo;

        nameWork = name;
        inputName.text = nameWork;
        InitText();
        window.Open();
    }
}
