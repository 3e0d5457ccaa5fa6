/*
 * Downloads question packs from Player.IO BigDB and merges them into SourceQuestions. Start
 * connects, retrying after every error, and replays the packs already stored locally. Once
 * connected, it loads the Questions table, keeps records newer than the stored version, saves each
 * one as a JSON string under "update_v" plus its version, and shows the update button.
 * LetsDoUpdate then adopts the downloaded version and rebuilds the question lists, putting the
 * newest pack into TheQuestionsNew until alreadyPopAllNewQuestions is set. The version number and
 * that flag are persisted through ES2.
 */
using UnityEngine;
using System;
using System.Collections;
using PlayerIOClient;
using LitJson;
using System.Collections.Generic;
using UnityEngine.UI;

public class UpdatePlayerIO : MonoBehaviour
{
    private Client client;
    public bool isConnected;
    public bool isRoomJoined;
    public DateTime retrievedTime;
    public bool tmpTimeIsRetrieved;
    public bool isTmpRetrievalFinished;
    private Connection pioconnection;
    public GameObject ButtonUpdate;
    public Text InfoUpdate;
    public List<DatabaseObject> newUpdate = new List<DatabaseObject>();
    public List<Questions> questions = new List<Questions>();

    /// <summary>
    /// Version whose packs are replayed locally; the keys update_v1 through update_v{myVersion}
    /// must all be stored.
    /// </summary>
    int myVersion;
    /// <summary>
    /// Latest version seen by the last download; it becomes myVersion only in LetsDoUpdate.
    /// </summary>
    int tempVersion;
    /// <summary>
    /// While false, the newest pack's questions go to TheQuestionsNew instead of TheQuestionsOld.
    /// </summary>
    Boolean alreadyPopAllNewQuestions;
    /// <summary>
    /// Running total of downloaded questions; it is added to on every retrieval and never reset
    /// here.
    /// </summary>
    int maxDataDownloaded = 0;

    List<Questions> newQuestions;
    public GameObject prefabText;

    /// <summary>
    /// Once set by a manual load, further LoadUpdate calls do nothing until a new download clears
    /// it.
    /// </summary>
    Boolean ClickedLoadUpdate;

    public static UpdatePlayerIO instance = null;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        PlayerIO.UnityInit(this);
        //Check Version
        if (ES2.Exists("myVersion"))
        {
            myVersion = ES2.Load<int>("myVersion");
        }
        else
        {
            myVersion = 0;
            ES2.Save(myVersion, "myVersion");
        }

        //Check Already Pop from old Question
        if (ES2.Exists("alreadyPopAllNewQuestions"))
        {
            alreadyPopAllNewQuestions = ES2.Load<Boolean>("alreadyPopAllNewQuestions");
        }
        else
        {
            alreadyPopAllNewQuestions = false;
            ES2.Save(alreadyPopAllNewQuestions, "alreadyPopAllNewQuestions");
        }

        // Starting equal means LetsDoUpdate keeps the current version if nothing newer was
        // downloaded.
        tempVersion = myVersion;
    }

    // Use this for initialization
    void Start()
    {
        Connect();
        LoadUpdate(true);
    }

    public void Connect()
    {
        //Set Unity internal integration when settings are persisted to player io
        PlayerIO.UnityInit(this);

        //create a random id for the user. This would normally be a userid or something
        System.Random rnd = new System.Random();
        // A new random user ID is made on every call, for example Uploader4821.
        string tmpID = "Uploader" + rnd.Next(0, 10000);

        //connect to the Main PlayerIO game with no connectionID (public, waiting hall features)
        PlayerIO.Connect(
            "YOUR_PLAYERIO_GAME_ID",                      //Game id
			"public",                   //Connection type
			tmpID,                      //Connection User ID
			null,                       //Connection Auth  
            null,                       //PlayerInsight segments
            delegate (Client client)         //Success callback
            {

                //Set the connected client so we can do other things when we are connected
                this.client = client;
                //Set connected to true
                Debug.Log("Successfully connected to Player.IO.");
                isConnected = true;
                // Retrieval starts only after a successful connection because it needs client.
                StartCoroutine(RetrieveMultiDB());
            },
            delegate (PlayerIOError error)     //Error callback
            {
                //Set connected flag to false
                isConnected = false;
                isRoomJoined = false;
                // Reconnects immediately, with no delay and no retry limit.
                Connect();
            }
        );
    }

    /// <summary>
    /// Uploads a Resources JSON pack as one BigDB object keyed Online_Questions_ plus its version,
    /// storing entries as questions_0, questions_1 and so on, with a questionsCount field that
    /// DoAllUpdate reads back.
    /// </summary>
    public bool CreateDBFromJson(string dbName, string locationDB)
    {
        bool success = false;
        TextAsset file = Resources.Load<TextAsset>(locationDB);
        JsonData json = JsonMapper.ToObject(file.text);
        DatabaseObject dbObj = new DatabaseObject();

        //Save questions version
        dbObj.Set("version", int.Parse((string)json["version"]));
        dbObj.Set("date", DateTime.Parse((string)json["date"]));

        int JsonDataSize = json["data"].Count;
        dbObj.Set("questionsCount", JsonDataSize);
        for (int i = 0; i < JsonDataSize; i++)
        {
            DatabaseObject questionsObj = new DatabaseObject();
            questionsObj.Set("id", int.Parse((string)json["data"][i]["id"]));
            questionsObj.Set("questions", (string)json["data"][i]["questions"]);
            questionsObj.Set("tag", (string)json["data"][i]["tag"]);
            questionsObj.Set("additionalText", (string)json["data"][i]["additionalText"]);

            dbObj.Set("questions_" + i.ToString(), questionsObj);
        }

        Debug.Log("Creating table...");
        client.BigDB.CreateObject(dbName, "Online_Questions_" + (string)json["version"], dbObj, delegate (DatabaseObject result)
        {
            Debug.Log("SUCCESS UPLOAD");
            success = true;
        },

        delegate (PlayerIOError value)
        {
            Debug.Log(value.Message);
            success = false;
        });
        return success;
    }

    public IEnumerator RetrieveMultiDB()
	{
        isTmpRetrievalFinished = false;
        string databaseName = "Questions";

        // Loads up to 999 records through the byVersion index, with null range bounds.
        client.BigDB.LoadRange(databaseName, "byVersion", null, null, null, 999, delegate (DatabaseObject[] values)
        {
            Debug.Log("Retrieval success");
            for (int i = 0; i < values.Length; i++)
            {
                Debug.Log(String.Format("Current Version : {0} \nUpdate Version : {1}", myVersion, values[i].GetInt("version")));
                // Only versions above the adopted one are kept, and each kept record shows and
                // punches the update button again.
                if (values[i].GetInt("version") > myVersion)
                {
                    newUpdate.Add(values[i]);
                    // Clearing this lets the next LoadUpdate(false) rebuild the lists.
                    ClickedLoadUpdate = false;
                    ButtonUpdate.SetActive(true);
                    iTween.PunchScale(ButtonUpdate.gameObject, new Vector3(1.25f, 1.25f, 1), 1);
                }
            }
            DoAllUpdate(newUpdate);

            //if finished then true
            isTmpRetrievalFinished = true;
        },

            delegate (PlayerIOError error)
            {
                Debug.Log("Error retrieving questions + " + error.Message);
                isTmpRetrievalFinished = true;
            });

        //wait for the retrieval to be finished
        while (!isTmpRetrievalFinished)
        {
            yield return null;
        }
    }

    public void LetsDoUpdate()
    {
        Button_Back.CurrentState = Button_Back.STATE_BACK.AFTER_UPDATE;
        // LoadUpdate then needs every key from update_v1 up to this version to be stored.
        myVersion = tempVersion;
        ES2.Save(myVersion, "myVersion");
        LoadUpdate(false);
    }

    void DoAllUpdate(List<DatabaseObject> values)
    {
        for (int i = 0; i < values.Count; i++)  //this loop is for save every different version
        {
            List<Questions> TempData = new List<Questions>(0);

            int tempJsonDataSize = values[i].GetInt("questionsCount");

            // Accumulates across packs and across retrievals, and feeds both the progress bar and
            // the info text.
            maxDataDownloaded += tempJsonDataSize;

            for (int j = 0; j < tempJsonDataSize; j++)
            {
                //this loop is for save every new questions in one version
                Questions tempQuestions = new Questions()
                {
                    id = values[i].GetInt("questions_" + j.ToString() + ".id"),
                    questions = values[i].GetString("questions_" + j.ToString() + ".questions"),
                    tag = values[i].GetString("questions_" + j.ToString() + ".tag"),
                    additionalText = values[i].GetString("questions_" + j.ToString() + ".additionalText"),
                };
                TempData.Add(tempQuestions);
                Debug.Log("COUNT QUESTION : " + questions.Count);
            }
            // After the loop this holds the version of the last record in the list.
            tempVersion = values[i].GetInt("version");

            SaveUpdate(TempData, tempVersion);
            TempData.Clear();
        }

        // The progress bar maximum is set to the cumulative question count.
        Controller_DownloadData.instance.SettingMaxValue(maxDataDownloaded);
    }

    public void SaveUpdate(List<Questions> packQuestions, int version)
    {
        // The JSON holds the id, questions, tag and additionalText fields that LoadUpdate reads
        // back.
        string json = JsonMapper.ToJson(packQuestions);
        ES2.Save(json, "update_v" + version);
        print(json);
    }

    public void LoadUpdate(bool FirstTime)
    {
        if (!ClickedLoadUpdate)
        {
            newQuestions = new List<Questions>();
            questions.Clear();
            // A manual update treats the newest pack as new again.
            if (!FirstTime) alreadyPopAllNewQuestions = false;

            //Load each version update
            for (int i = 0; i < myVersion; i++)
            {
                string jsonString = ES2.Load<string>("update_v" + (i + 1));
                JsonData itemData = JsonMapper.ToObject(jsonString);

                newQuestions.Clear();
                newQuestions = new List<Questions>();

                // Both SourceQuestions lists are emptied on every pass and refilled at its end, so
                // only what the passes accumulate survives.
                SourceQuestions.instance.TheQuestionsNew.Clear();

                SourceQuestions.instance.TheQuestionsOld.Clear();
                SourceQuestions.instance.TheQuestionsOld = new List<Questions>();

                SourceQuestions.instance.PlayQuestion();

                //Get each data questions
                for (int j = 0; j < itemData.Count; j++)
                {
                    // Only the newest pack, and only while the flag is false, goes to
                    // newQuestions, keeping its stored id.
                    if (((i + 1) == myVersion) && !alreadyPopAllNewQuestions)
                    {
                        newQuestions.Add(new Questions()
                        {
                            id = (int)itemData[j]["id"],
                            questions = (string)itemData[j]["questions"],
                            tag = (string)itemData[j]["tag"],
                            additionalText = (string)itemData[j]["additionalText"]
                        });
                    }
                    else
                    {
                        questions.Add(new Questions()
                        {
                            id = SourceQuestions.instance.TheQuestionsOld.Count + questions.Count,
                            questions = (string)itemData[j]["questions"],
                            tag = (string)itemData[j]["tag"],
                            additionalText = (string)itemData[j]["additionalText"]
                        });
                    }
                }
                // questions is not cleared between passes, so after the last pass TheQuestionsOld
                // holds the old questions from every pack.
                SourceQuestions.instance.TheQuestionsOld.AddRange(questions);
                // Each pass overwrites this, so the last pass decides the final new list.
                SourceQuestions.instance.TheQuestionsNew = new List<Questions>(newQuestions);
            }

            if (!FirstTime)
            {
                Controller_DownloadData.instance.DoProgressBar();
                ClickedLoadUpdate = true;
                // Cleared only after AddRange has copied the entries into TheQuestionsOld.
                questions.Clear();
                UpdatedInfo(maxDataDownloaded);
                QuestionsManager.instance.ResetTempAllQuestions();
            }
        }
    }

    private void UpdatedInfo(int newCount)
    {
        // Shows maxDataDownloaded and the combined size of both question lists.
        InfoUpdate.text = "Mendapat : " + newCount + " soal baru" + "\nJumlah soal : "
            + (SourceQuestions.instance.TheQuestionsNew.Count + SourceQuestions.instance.TheQuestionsOld.Count) + " soal";
    }

    /// <summary>
    /// Once set, later loads put the newest pack with the old questions; the flag is persisted on
    /// pause or quit.
    /// </summary>
    public void Set_True_alreadyPopAllNewQuestions()
    {
        alreadyPopAllNewQuestions = true;
    }

    void OnApplicationQuit()
    {
        ES2.Save(alreadyPopAllNewQuestions, "alreadyPopAllNewQuestions");
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Only the pause side saves; resuming does nothing here.
        if (pauseStatus == true)
        {
            OnApplicationQuit();
        }
    }
}
