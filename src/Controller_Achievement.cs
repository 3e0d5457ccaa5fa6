/*
 * Reads every achievement rule once in Awake, then unlocks rules whose ID matches and whose
 * threshold is met. Start checks the player's evolve level against the "evolve" rules, but only if
 * FentazaSDK has already finished initializing. Each unlock maps the rule's key to an SDK
 * achievement ID and triggers it, showing a toast on success and appending the key to
 * TempAchieveList on failure.
 */
using UnityEngine;
using System.Collections;
using Fentaza.Framework;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Loads achievement rules from a Resources JSON file and unlocks them through FentazaSDK once it
/// is initialized.
/// </summary>
public class Controller_Achievement : MonoBehaviour
{
    List<AchieveClass> AchievementList;
    public List<string> TempAchieveList;

    /// <summary>
    /// Set by the first instance to wake; later instances leave it unchanged but still load their
    /// own rule list.
    /// </summary>
    public static Controller_Achievement instance = null;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        InitAchievementData("Database/Achievement/Achievement");
    }

    void Start()
    {
        if (FentazaSDK.isInitComplete)
        {
            InitAchievementUser();
        }
    }

    IEnumerator waitFentazaSDKComplete()
    {
        if (!FentazaSDK.isInitComplete)
        {
            StartCoroutine(waitFentazaSDKComplete());
        }
        else
        {
            InitAchievementUser();
            yield return null;
        }
    }

    void InitAchievementData(string locationAsset)
    {
        AchievementList = new List<AchieveClass>();
        TextAsset file = Resources.Load<TextAsset>(locationAsset);
        // Replaces the empty list created above; Resources.Load returns null for a missing asset,
        // so reading file.text then throws.
        AchievementList = LoadFromJSON(file.text);
    }

    List<AchieveClass> LoadFromJSON(string json)
    {
        JsonData itemData = JsonMapper.ToObject(json);
        List<AchieveClass> tempAch = new List<AchieveClass>();
        for (int i = 0; i < itemData.Count; i++)
        {
            // Each array element is cast to string ID, int condition and string achivementKey, so
            // the JSON fields must have exactly these types.
            tempAch.Add(new AchieveClass((string)itemData[i]["ID"])
            {
                condition = (int)itemData[i]["condition"],
                achivementKey = (string)itemData[i]["achivementKey"]
            });
        }
        return tempAch;
    }

    private string achievementId(string achievementKey)
    {
        string achievementId;
        // Maps the configured key to the achievement ID that the SDK expects.
        FentazaAchievementSettings.TryGetAchievementId(achievementKey, out achievementId);
        return achievementId;
    }

    void GetAchieve(string achievementKey)
    {
        FentazaSDK.Achievement.TriggerAchievement(achievementId(achievementKey), isSuccess => {
            if (isSuccess)
            {
                FentazaSDK.Achievement.ShowToast(null);
            }
            else
            {
                Debug.LogError("Error TriggerAchivement.");
                // Failed keys are only collected here; nothing in this class retries them.
                TempAchieveList.Add(achievementKey);
            }
        });
    }

    public void GetAchievement(int condition, string ID)
    {
        for (int i = 0; i < AchievementList.Count; i++)
        {
            // Threshold rule: a rule with condition 3 fires for a value of 3 or more but not for
            // 2, and every matching rule fires, not just the first.
            if ((AchievementList[i].ID == ID) && (AchievementList[i].condition <= condition))
            {
                GetAchieve(AchievementList[i].achivementKey);
            }
        }
    }

    void InitAchievementUser()
    {
        // Character.instance must already exist when this runs.
        int conditionEvolve = Character.instance.levelEvolve;
        GetAchievement(conditionEvolve, "evolve");
    }
}
