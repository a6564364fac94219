/*
 * Keeps one persistent component that signs in to Facebook, loads the user's profile and friends,
 * and builds a friend list window with invite buttons and icons. Sign-in runs as a chain of event
 * handlers: read permissions, then publish permissions, then an app access token, then a graph
 * request for the user, then one graph request per friend issued from each previous reply. Friend
 * data, icon materials and rows are kept in lists that share indexes. A feed post or a post sent
 * to a friend grants one diamond in SaveData, with PlayerPrefs flags limiting repeats.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using Prime31;
using ObveZa;

public class FacebookWindow : MonoBehaviour
{
    public const string appId = "YOUR_FACEBOOK_APP_ID";
    const string appSecret = "YOUR_FACEBOOK_APP_SECRET";
    const string appNameJp = "ジュエリーバード";
    const string appNameEn = "Jewellery Bird";
    const string descriptionJp = "可愛くて楽しい鳥さん達！";
    const string descriptionEn = "Fun puzzle game with lovely cute birds";
    const string appPictureUrl = "http://games.example/img/hr_356.png";
    const string appLink = "http://applink.example/UK/S/90eWu";
    const string itemNameJp = "ジュエル";
    const string itemNameEn = "Jewel";
    const int pageIndexCount = 50;
    /// <summary>
    /// Set by the first instance in Awake; later instances remove this component.
    /// </summary>
    public static FacebookWindow instance;
    /// <summary>
    /// Actions run once after a successful login and then cleared; PostFacebook queues itself here
    /// while no session exists.
    /// </summary>
    public List<System.Action> loginFinishMethod = new List<System.Action>();
    public Attribute userGraph;
    public List<Attribute> friendsGraph = new List<Attribute>();
    /// <summary>
    /// Shares indexes with friendsGraph: entry i is the icon material for friend i, given a
    /// downloaded texture later.
    /// </summary>
    List<Material> friendIconMaterialList = new List<Material>();
    public List<FriendIndex> friendIndexList = new List<FriendIndex>();
    /// <summary>
    /// Index of the next friend in userGraph.friends.data to request; reset to 0 before each friend
    /// chain.
    /// </summary>
    int count = 0;
    float start;
    public MessageWindow checkWindow;
    public MessageWindow friendWindow;
    public Material friendIconMaterialOriginal;
    public FriendIndex friendIndexOriginal;
    public UILabel friendWindowTitle;
    /// <summary>
    /// PlayerPrefs key set to 1 once a feed post has paid its bonus; PostFacebook refuses further
    /// bonuses while it is 1.
    /// </summary>
    public const string facebookOneTimeFlag_SaveKey = "facebookOneTimeFlag";

    /// <summary>
    /// Shape of the graph replies, filled by serializing the reply object to JSON and reading it
    /// back with JsonFx.
    /// </summary>
    [Serializable]
    public class Attribute
    {
        public string id;
        public string name;
        public Score scores;
        public Picture picture;
        public Friends friends;

        [Serializable]
        public class Score
        {
            public Data[] data;

            [Serializable]
            public class Data
            {
                public int score;
                public Application_ application;
                public User user;

                [Serializable]
                public class Application_
                {
                    public string id;
                    /// <summary>
                    /// The @ prefix lets the C# keyword namespace serve as the field name.
                    /// </summary>
                    public string @namespace;
                    public string name;
                }

                [Serializable]
                public class User
                {
                    public string id;
                    public string name;
                }
            }
        }

        [Serializable]
        public class Picture
        {
            public Data data;

            [Serializable]
            public class Data
            {
                public string url;
                public Boolean is_silhouette;
            }
        }

        [Serializable]
        public class Friends
        {
            public Data[] data;
            public Paging paging;

            [Serializable]
            public class Data
            {
                public string id;
                public string name;
            }

            [Serializable]
            public class Paging
            {
                public string next;
            }
        }
    }

    void Awake()
    {
        // A duplicate removes only this component; the first instance survives scene loads.
        if(instance != null)
        {
            Destroy(this);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    void Start()
    {
        InitFacebook();
        InitCheckWindow();
    }

    void Update()
    {
    }

    void InitFacebook()
    {
        FacebookAndroid.init();

        // A session that already exists skips the permission steps and goes straight to fetching
        // the app token.
        if(FacebookAndroid.isSessionValid())
        {
            Login_PublishPermissionsSuccess();
        }
    }

    public void Login()
    {
        Debug.Log("AAAAAAAA0_");
        // These handlers are removed again in Login_LoginSuccess or in Login_Failure.
        FacebookManager.preLoginSucceededEvent += Login_LoginSuccess;
        FacebookManager.loginFailedEvent += Login_Failure;

        // Without a session a fresh login asks for game activity read permissions; with one, the
        // same permissions are requested again.
        if(!FacebookAndroid.isSessionValid())
        {
            Debug.Log("AAAAAAAA1_");
            FacebookAndroid.loginWithReadPermissions(new string[]{"user_games_activity", "friends_games_activity"});
        }
        else
        {
            Debug.Log("AAAAAAAA2_");
            FacebookAndroid.reauthorizeWithReadPermissions(new string[]{"user_games_activity", "friends_games_activity"});
        }
    }

    void Login_LoginSuccess()
    {
        Debug.Log("AAAAAAAA3_");
        FacebookManager.preLoginSucceededEvent -= Login_LoginSuccess;
        FacebookManager.loginFailedEvent -= Login_Failure;
        // Switches to the reauthorization events before asking for publish permission, because
        // that result arrives through them.
        FacebookManager.reauthorizationSucceededEvent += Login_PublishPermissionsSuccess;
        FacebookManager.reauthorizationFailedEvent += Login_Failure;
        
        FacebookAndroid.reauthorizeWithPublishPermissions(new string[]{"publish_actions"}, FacebookSessionDefaultAudience.Friends);
    }

    void Login_PublishPermissionsSuccess()
    {
        Debug.Log("AAAAAAAA31_");
        FacebookManager.reauthorizationSucceededEvent -= Login_PublishPermissionsSuccess;
        FacebookManager.reauthorizationFailedEvent -= Login_Failure;
        // The token callback ignores its string argument and reads the token from
        // Facebook.instance.
        Facebook.instance.getAppAccessToken(appId, appSecret, Login_GetAppAccessTokenSuccess);
    }

    void Login_GetAppAccessTokenSuccess(string result)
    {
        Debug.Log("AAAAAAAA4_");
        Dictionary<string, object> parameters = new Dictionary<string, object>()
        {{"client_id", appId}, {"access_token", Facebook.instance.accessToken}};
        if (Global.country == "JP")
        {
            // Asks the graph API for ja_JP locale results when the country is JP.
            parameters.Add("locale", "ja_JP");
        }
        // Requests picture, name, score and friends of the signed-in user; the reply arrives in
        // Login_GraphRequestSuccess.
        Facebook.instance.get("me/?fields=picture,name,score,friends", parameters, Login_GraphRequestSuccess);
    }
    
    void Login_GraphRequestSuccess(string error, object result)
    {
        if(string.IsNullOrEmpty(error))
        {
            start = Time.realtimeSinceStartup;
            // The reply object is round-tripped through JSON text so that JsonFx can map it onto
            // Attribute.
            string json = JsonFx.Json.JsonWriter.Serialize(result);
            Debug.Log("AAAAAAAAa_" + json);
            userGraph = JsonFx.Json.JsonReader.Deserialize<Attribute>(json);
            // Materials from an earlier login are destroyed and the lists emptied so indexes
            // restart at 0 for the new friend chain.
            for(int i = 0; i < friendIconMaterialList.Count; i++)
            {
                Destroy(friendIconMaterialList[i]);
            }
            friendIconMaterialList.Clear();
            friendsGraph.Clear();
            count = 0;
            // A null result makes this first call only issue the request for friend 0.
            Login_FriendGraphRequest(string.Empty, null);
            // Queued actions run as soon as the friend chain starts, without waiting for the
            // friend replies.
            for(int i = 0; i < loginFinishMethod.Count; i++)
            {
                loginFinishMethod[i]();
            }
            loginFinishMethod.Clear();
        }
        else
        {
            Login_Failure(error);
        }
    }
    
    void Login_FriendGraphRequest(string error, object result)
    {
        // Each reply belongs to friend count - 1; its material and graph entry are appended
        // together, so both share index friendsGraph.Count - 1. A reply with an error is skipped,
        // but the chain continues.
        if(string.IsNullOrEmpty(error) && result != null)
        {
            string json = JsonFx.Json.JsonWriter.Serialize(result);
            Debug.Log("AAAAAAAAb_" + json);
            Attribute requestResult = JsonFx.Json.JsonReader.Deserialize<Attribute>(json);
            Material iconMaterial = new Material(friendIconMaterialOriginal);
            friendIconMaterialList.Add(iconMaterial);
            friendsGraph.Add(requestResult);
            CreateFriendIndex(friendsGraph.Count - 1);
            MainManager.instance.messageWindow.openFlag = false;
        }
        
        // Requests friend number count and advances it, so replies are handled one at a time in
        // order; e.g. with 3 friends the handler runs 4 times, and the last run ends the chain.
        if(userGraph.friends != null && count < userGraph.friends.data.Length)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>()
            {{"client_id", appId}, {"access_token", Facebook.instance.accessToken}};
            if (Global.country == "JP")
            {
                parameters.Add("locale", "ja_JP");
            }
            Facebook.instance.get(userGraph.friends.data[count].id + "/?fields=picture,name,scores", parameters, Login_FriendGraphRequest);
            count++;
        }
        else
        {
            // Once every friend has been requested, closes the loading message and starts the icon
            // downloads.
            MainManager.instance.messageWindow.openFlag = false;
            StartCoroutine(LoadFriendsIcon());
        }
    }
    
    void Login_Failure(string result)
    {
        Debug.Log("AAAAAAALoginFailure_" + result);
        // Detaches every handler of the login chain, whichever step failed; removing a handler
        // that is not attached has no effect.
        FacebookManager.preLoginSucceededEvent -= Login_LoginSuccess;
        FacebookManager.loginFailedEvent -= Login_Failure;
        FacebookManager.reauthorizationSucceededEvent -= Login_PublishPermissionsSuccess;
        FacebookManager.reauthorizationFailedEvent -= Login_Failure;
        // Dropping the queued actions means that a PostFacebook which started the login does not
        // run.
        loginFinishMethod.Clear();
        MainManager.instance.messageWindow.openFlag = false;
        friendWindow.openFlag = false;
    }

    /// <summary>
    /// Downloads icons one at a time; texture i goes to material i, and textures flagged by the
    /// isBogus check are left unset.
    /// </summary>
    IEnumerator LoadFriendsIcon()
    {
        for(int i = 0; i < friendsGraph.Count; i++)
        {
            WWW www = new WWW(friendsGraph[i].picture.data.url);
            yield return www;

            if(!www.texture.isBogus())
            {
                friendIconMaterialList[i].mainTexture = www.texture;
            }
        }
    }

    /// <summary>
    /// Signs out and destroys the friend rows; friend data and materials stay until the next login
    /// clears them.
    /// </summary>
    public void Logout()
    {
        FacebookAndroid.logout();
        for(int i = 0; i < friendIndexList.Count; i++)
        {
            Destroy(friendIndexList[i].gameObject);
        }
        friendIndexList.Clear();
    }
    
    /// <summary>
    /// Feed dialog callback: a non-empty url counts as a post, granting one diamond and setting the
    /// one-time flag, and the handler detaches itself either way.
    /// </summary>
    private void FacebookFinish(string url)
    {
        FacebookManager.dialogCompletedWithUrlEvent -= FacebookFinish;
        if(!string.IsNullOrEmpty(url))
        {
            SaveData.instance.data.diamondPoint++;
            SaveData.instance.Save();
            PlayerPrefs.SetInt(facebookOneTimeFlag_SaveKey, 1);
        }
    }

    void InitCheckWindow()
    {
        checkWindow.text = Global.country == "JP" ? "facebook投稿でジュエルをゲットしますか？" : "Do you want to get the Jewel in the facebook post?";
    }

    void FacebookWindowNoButton()
    {
        checkWindow.openFlag = false;
    }

    public void PostFacebook()
    {
        // With no session, queues itself to run after login; the Contains check keeps repeated
        // taps from queueing it twice.
        if(!FacebookAndroid.isSessionValid())
        {
            if(!loginFinishMethod.Contains(PostFacebook))
            {
                loginFinishMethod.Add(PostFacebook);
            }
            Login();
            return;
        }
        // The flag set by FacebookFinish blocks the post and shows a notice instead.
        if (PlayerPrefs.GetInt(facebookOneTimeFlag_SaveKey, 0) == 1)
        {
            MainManager.instance.messageWindow.text = Global.country == "JP" ? "投稿でのボーナスは１日１回までです" : "Bonus in the post is up to once a day";
            MainManager.instance.messageWindow.Open();
            return;
        }
        Dictionary<string, string> parameter = new Dictionary<string, string>()
        {
            {"link", appLink},
            {"name", Global.country == "JP" ? appNameJp : appNameEn},
            {"picture", appPictureUrl},
            {"caption", Global.country == "JP" ? descriptionJp : descriptionEn},
        };
        // Subscribed just before the dialog opens so that FacebookFinish handles this dialog's
        // result.
        FacebookManager.dialogCompletedWithUrlEvent += FacebookFinish;
        FacebookAndroid.showDialog("stream.publish", parameter);
    }

    /// <summary>
    /// Without a session the window opens behind a Loading message, which the friend chain closes
    /// after login.
    /// </summary>
    public void OpenFriendWindow()
    {
        if(!FacebookAndroid.isSessionValid())
        {
            friendWindow.openFlag = true;
            MainManager.instance.messageWindow.text = "Loading...";
            MainManager.instance.messageWindow.openFlag = true;
            Login();
            return;
        }

        MainManager.instance.messageWindow.openFlag = false;
        friendWindow.openFlag = true;
    }

    /// <summary>
    /// Builds or refreshes the row for friend i; a row with the same user id only gets the new
    /// material, so repeated logins do not duplicate rows.
    /// </summary>
    void CreateFriendIndex(int i)
    {
        bool friendIndexCheck = false;
        for(int j = 0; j < friendIndexList.Count; j++)
        {
            if(friendIndexList[j].userId == friendsGraph[i].id)
            {
                friendIndexList[j].icon.material = friendIconMaterialList[i];
                friendIndexCheck = true;
                break;
            }
        }

        if(friendIndexCheck)
        {
            return;
        }

        // The template is kept inactive; it is switched on only for cloning so that the copy
        // starts active, then switched off again.
        if(!friendIndexOriginal.gameObject.activeSelf)
        {
            friendIndexOriginal.gameObject.SetActive(true);
        }
        FriendIndex friendIndex = Instantiate(friendIndexOriginal) as FriendIndex;
        friendIndex.transform.parent = friendIndexOriginal.transform.parent;
        friendIndex.transform.localScale = friendIndexOriginal.transform.localScale;
        friendIndex.transform.localPosition = friendIndexOriginal.transform.localPosition;
        friendIndex.userName.text = friendsGraph[i].name;
        friendIndex.userId = friendsGraph[i].id;
        // The row's button sends AppRequest to this object with the friend's id.
        TouchMessage.SendObject appRequest = new TouchMessage.SendObject();
        appRequest.sendObject = gameObject;
        appRequest.methodName = "AppRequest";
        appRequest.stringParam = friendsGraph[i].id;
        friendIndex.button.sendObjects.Add(appRequest);
        if(friendIndexOriginal.gameObject.activeSelf)
        {
            friendIndexOriginal.gameObject.SetActive(false);
        }

        // A friend counts as done if their scores include this app's id or an earlier request was
        // stored in PlayerPrefs; done rows show a check mark and their button sends nothing.
        bool appCheck = false;
        if(friendsGraph[i].scores != null && friendsGraph[i].scores.data != null)
        {
            for(int j = 0; j < friendsGraph[i].scores.data.Length; j++)
            {
                if(friendsGraph[i].scores.data[j].application.id == appId)
                {
                    appCheck = true;
                    break;
                }
            }
        }

        appCheck |= PlayerPrefs.GetInt("AppRequestFriend_" + friendIndex.userId, 0) == 1;

        if(appCheck)
        {
            if(!friendIndex.checkMark.gameObject.activeSelf)
            {
                friendIndex.checkMark.gameObject.SetActive(true);
            }

            if(friendIndex.buttonText.gameObject.activeSelf)
            {
                friendIndex.buttonText.gameObject.SetActive(false);
            }

            friendIndex.button.sendObjects.Clear();
        }

        // Rows stack 120 units below the template per index; e.g. friend 2 sits 240 units down.
        friendIndex.transform.localPosition = friendIndexOriginal.transform.localPosition + Vector3.down * i * 120;
        friendIndex.icon.material = friendIconMaterialList[i];
        friendIndexList.Add(friendIndex);
    }

    /// <summary>
    /// Holds the target of the open request dialog, because its completion callback receives only a
    /// url.
    /// </summary>
    string appRequestUserId;
    
    void AppRequest(string userId)
    {
        appRequestUserId = userId;
        FacebookManager.dialogCompletedWithUrlEvent += AppRequestSuccess;
        var parameter = new Dictionary<string, string>()
        {
            {"client_id", appId}, {"access_token", Facebook.instance.accessToken},
            {"link", appLink},
            {"name", Global.country == "JP" ? appNameJp : appNameEn},
            {"picture", appPictureUrl},
            {"caption", Global.country == "JP" ? descriptionJp : descriptionEn},
            {"to", userId}
        };
        FacebookAndroid.showDialog("stream.publish", parameter);
    }
    
    /// <summary>
    /// A non-empty url marks the friend's row as done, stores the PlayerPrefs flag that
    /// CreateFriendIndex checks, posts an action record and grants one diamond.
    /// </summary>
    private void AppRequestSuccess(string url)
    {
        FacebookManager.dialogCompletedWithUrlEvent -= AppRequestSuccess;
        if(!string.IsNullOrEmpty(url))
        {
            for(int i = 0; i < friendIndexList.Count; i++)
            {
                if(friendIndexList[i].userId == appRequestUserId)
                {
                    if(!friendIndexList[i].checkMark.gameObject.activeSelf)
                    {
                        friendIndexList[i].checkMark.gameObject.SetActive(true);
                    }
                    
                    if(friendIndexList[i].buttonText.gameObject.activeSelf)
                    {
                        friendIndexList[i].buttonText.gameObject.SetActive(false);
                    }

                    friendIndexList[i].button.sendObjects.Clear();
                    break;
                }
            }

            PlayerPrefs.SetInt("AppRequestFriend_" + appRequestUserId, 1);
            
            var jsonOperation = ObveZa.MonoBehaviour.WWW.Json.JsonManager.Create("http://203.0.113.10:8080/jewels7web/rest/history/insertUserAction",
                                                                                    new string[]
                                                                                    {
                                                                                     	"device_id", Global.deviceId,
                                                                                        "action_category", "6",
                                                                                     	"app_ver", "6"
                                                                                    });
            jsonOperation.Start();
            
            SaveData.instance.data.diamondPoint++;
            SaveData.instance.Save();
        }
    }
}
