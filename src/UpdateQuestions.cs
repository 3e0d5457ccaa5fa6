/*
 * Connects to PlayerIO and writes question data into its BigDB. Awake initializes the PlayerIO
 * client and Start connects. The success callback keeps the Client, logs the GameFS URL of
 * Questions.txt and passes the bundled text asset at "Update Questions/Questions" to
 * CreateDBFromJson. client is only set inside that callback, so the BigDB calls here work only
 * after the connection succeeds. DownloadEntireFile saves a downloaded file through ES2Web and
 * then has SourceQuestions reload its lists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;



using PlayerIOClient;

public class UpdateQuestions : MonoBehaviour {

    private Client client;
	// Use this for initialization
	void Awake()
    {
        PlayerIO.UnityInit(this);
    }
    void Start () {

        PlayerIO.Connect(
 "YOUR_PLAYERIO_GAME_ID", //Game id
 "public",               //The connection id, use default for local and public for online PlayerIO
 "userID", //Simple username
 null,                 //No custom userid
 null,                 //No authentication arguments
 delegate (Client client)
 {
     this.client = client;
     //Read From Website
     string URL = client.GameFS.GetUrl("/Questions.txt");
     
     MonoBehaviour.print("============== :\n" + URL);
     CreateDBFromJson("Questions", Resources.Load<TextAsset>("Update Questions/Questions").text);

 },
 delegate (PlayerIOError error)
 {
     Debug.LogError("Error connecting: " + error.ToString());
 });

    }

    /// <summary>
    /// Builds one BigDB object from the JSON. The three top-level counts become ints. Each entry of
    /// the "word" array is read by position (0 index, 1 and 2 origin, 3 isAcross, 4 answer, 5 to 8
    /// clues) and becomes a nested object stored as "word0", "word1" and so on. Every numeric value
    /// must be a JSON string, since it is cast to string before int.Parse.
    /// </summary>
    public bool CreateDBFromJson(string dbName, string jsonText)
    {
        bool success = false;

        JsonData data = JsonMapper.ToObject(jsonText);

        DatabaseObject chapter = new DatabaseObject();
        
        chapter.Set("questions",int.Parse((string)data["questions"])); //For Size
        chapter.Set("tag", int.Parse((string)data["tag"]));
        chapter.Set("additionalText", int.Parse((string)data["additionalText"]));

        for (int i = 0, count = data["word"].Count; i < count; ++i)
        {
            
            DatabaseObject word = new DatabaseObject();

            word.Set("index", int.Parse((string)data["word"][i][0]));
            word.Set("originX", int.Parse((string)data["word"][i][1]));
            word.Set("originY", int.Parse((string)data["word"][i][2]));
            word.Set("isAcross", bool.Parse((string)data["word"][i][3]));
            word.Set("answer", (string)data["word"][i][4]);
            word.Set("clue0", (string)data["word"][i][5]);
            word.Set("clue1", (string)data["word"][i][6]);
            word.Set("clue2", (string)data["word"][i][7]);
            word.Set("clue3", (string)data["word"][i][8]);

            

            chapter.Set("word" + i, word);
        }


        // The object key is "Online" plus chapter, a dash and stage; for chapter "2" and stage "5"
        // it is "Online2-5".
        Debug.Log("Creating table...");

        // Create DB Object
        client.BigDB.CreateObject(dbName, "Online" + (string)data["chapter"] + "-" + (string)data["stage"], chapter,
            delegate (DatabaseObject result)
            {
                Debug.Log("Database Object creation complete : " + "Online" + (string)data["chapter"] + "-" + (string)data["stage"]);
                success = true;
            },
            delegate (PlayerIOError value)
            {
                Debug.Log(value.Message);
                success = false;
            });

        return success;
    }

    void DownloadData()
    {

        // Loads the object keyed "Q_0" from the Questions table and only reports whether it
        // exists.
        client.BigDB.Load("Questions", "Q_0",
            delegate (DatabaseObject result)
            {
                print("sth");
                if (result != null)
                {
                    print("yes");
                }
                if (result == null)
                {
                    print("no");
                }
            },
            delegate (PlayerIOError error)
            {
                print(error.ToString());
            }
            );
    }

    IEnumerator DownloadEntireFile(string url)
    {
        ES2Web web = new ES2Web(url);
        // After an error nothing is saved or reloaded.
        yield return StartCoroutine(web.Download());
        if (web.isError)
        {
            Debug.LogError(web.errorCode + ":" + web.error);
            yield break;
        }
            web.SaveToFile("Questions.txt?tag=questions"); //harus pake Footer karena kalo gak forbidden;;
        print("berhasil");
        // The reload runs only after the file is saved, and it clears both question lists before
        // parsing again.
        SourceQuestions.instance.RefreshPlayQuestions();
    }
}
