/*
 * Runs a true/false quiz round. Each question is drawn at random from the new and old lists in
 * SourceQuestions, and the tag of the pressed button is compared with the question's tag. The
 * result updates remaining chances, score, stats, sound, character state and the on-screen
 * buttons. Play cycles through NextQuestion, which draws a question and opens answering after a
 * short delay, then AnswerButton, which closes answering and grades through CorectAnswer or
 * WrongAnswer, then NextQuestion again. The gamePlay and CanAnswer flags gate each step, and
 * chance counts down to the end screen or a Vungle_GetChance offer. Answer totals and the IDs of
 * new questions already shown are saved with ES2 on pause and quit, and restored in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuestionsManager : MonoBehaviour
{
    public SourceQuestions allQuestion;

    public Text textLevel;

    /// <summary>
    /// True while a question is open for grading; AnswerButton clears it and NextQuestion sets it
    /// again after drawing the next question.
    /// </summary>
    public bool gamePlay = false;

    public Text TextQuestions;

    [SerializeField] List<GameObject> listQuestion;
    [SerializeField] List<GameObject> listRandomQuestion;
    /// <summary>
    /// Remaining chances for the current round; WrongAnswer takes one, ResetGame and BuyChance
    /// refill it to maxChance, and reaching 0 ends the round in NextQuestion.
    /// </summary>
    private int chance;
    public GameObject trueButton;
    public GameObject falseButton;
    public GameObject continueButton;
    public EndAnimationPlay EndAnimation;

    /// <summary>
    /// Set by the first instance to wake; later instances leave it pointing at the first.
    /// </summary>
    public static QuestionsManager instance = null;

    /// <summary>
    /// Chances per round: 2 unless a nonzero value is saved under "Chance", which BuyChance sets to
    /// 5.
    /// </summary>
    private int maxChance;

    public List<Questions> MyRandomQuestions;

    public Questions randomQ;

    /// <summary>
    /// Selects which source AnswerButton grades against: Pop_Questions when true, randomQ
    /// otherwise.
    /// </summary>
    public bool PopQuestionsFormula = false;

    int randNewOld;
    /// <summary>
    /// Correct answers in the current round, zeroed by Start and ResetGame and handed to
    /// shareReward when chances run out.
    /// </summary>
    public SecureInt trueAnswer = 0;
    public SecureInt AllCorrectAnswer = 0; //For Stats
    public SecureInt AllWrongAnswer = 0; //For Stats

    /// <summary>
    /// Indices already drawn from the new and old lists; each list is emptied once it holds as many
    /// entries as its source list, so draws repeat only after every index has had a turn.
    /// </summary>
    List<int> tempRandomNew = new List<int>(0);
    List<int> tempRandomOld = new List<int>(0);
    bool NewQuestions = false;
    /// <summary>
    /// Upper bound for an old-question draw: with randNewOld in 0..99, a value of 19 sends 20 of
    /// 100 draws to the old list, and 100 sends every draw there.
    /// </summary>
    int PointToOld = 19;
    /// <summary>
    /// IDs of new questions already shown; unlike the index lists it is saved and reloaded, so it
    /// keeps new questions from repeating across sessions.
    /// </summary>
    List<int> TempNewQuestionsID = new List<int>();

    /// <summary>
    /// Answers given this round, shown in textLevel; counted on each graded tap before the outcome
    /// is known.
    /// </summary>
    int howMuchAnswer;
    /// <summary>
    /// Opened by WaitQuestions half a second after a question appears, and closed on every answer
    /// and in NextQuestion.
    /// </summary>
    public bool CanAnswer = false;
    /// <summary>
    /// Replaces the question text when the answer timed out.
    /// </summary>
    string announcement = "Sayang sekali, lain kali jawab dengan cepat ya :)";

    /// <summary>
    /// Forces the next graded answer to count as correct; cleared in NextQuestion.
    /// </summary>
    bool CheatTrue;
    public ShareReward shareReward;

    /// <summary>
    /// True while a result is on screen, between grading and the next NextQuestion.
    /// </summary>
    public bool inPlay = false;

    public GameObject Background_White;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        LoadData();
    }

    /// <summary>
    /// Clones the question text under the object named "Canvas", resetting its scale and placing it
    /// 175 units above the parent's origin.
    /// </summary>
    private void SpawnQuestion()
    {
        GameObject InstantiatedQuestions = Instantiate(TextQuestions.gameObject) as GameObject;
        InstantiatedQuestions.transform.parent = GameObject.Find("Canvas").transform;
        InstantiatedQuestions.transform.localScale = new Vector3(1, 1, 1);
        InstantiatedQuestions.transform.localPosition = new Vector3(0, 175, 0);
    }

    /// <summary>
    /// Set by TimeOut so the grading path shows the timeout message and symbol; cleared in
    /// NextQuestion.
    /// </summary>
    bool TimeOutCondition;

    // Use this for initialization
    public void Start()
    {
        trueAnswer = 0;
    }

    /// <summary>
    /// Stores its answer in PopQuestionsFormula as well as returning it, since AnswerButton reads
    /// the field later to choose the grading path.
    /// </summary>
    bool FormulaQuestionsOrNot()
    {
        int temp = Random.Range(0, 10) + 1;
        temp = 99;
        if (temp <= 3)
        {
            PopQuestionsFormula = true;
            return PopQuestionsFormula;
        }
        else
        {
            PopQuestionsFormula = false;
            return PopQuestionsFormula;
        }
    }

    //True False Manager
    public void RandomQuestion()
    {
        Ads.Call_Banner();

        // Switches the background track to the question clip at normal pitch, undoing the 0.8
        // pitch a wrong answer sets; the clip plays only if the source is enabled.
        AudioManager.instance.MusicBackground.clip = AudioSourceScript.instance.AudioQuestion;
        AudioManager.instance.MusicBackground.pitch = 1;
        if (AudioManager.instance.MusicBackground.enabled)
        {
            AudioManager.instance.MusicBackground.Play();
        }
        if (FormulaQuestionsOrNot() == true) //PopQuestionsFormula
        {
            Pop_Questions.instance.DoRandomQuestions();
        }
        else
        {
            
            bool popDone = false;

            // Sets NewQuestions, and may first move all new questions into the old list.
            RandToGetNewOld();



            if (NewQuestions)
            {
               int index = Random.Range(0, SourceQuestions.instance.TheQuestionsNew.Count);
                // Redraws until the index is unused in this cycle and the question's id is not in
                // TempNewQuestionsID; RandToGetNewOld has already ensured fewer ids are recorded
                // than there are new questions.
                while (popDone == false)
                {
                    // Once every index has been drawn this cycle, the index list is emptied; the
                    // id list still blocks questions already shown.
                    if (tempRandomNew.Count >= SourceQuestions.instance.TheQuestionsNew.Count)
                    {
                        tempRandomNew.Clear();
                    }
                    index = Random.Range(0, SourceQuestions.instance.TheQuestionsNew.Count);

                    bool tempSameNumber = false;
                    for (int i = 0; i < tempRandomNew.Count; ++i)
                    {
                        if (index == tempRandomNew[i])
                        {
                            tempSameNumber = true;
                        }
                    }
                    // randomQ is assigned on every try, so after the loop it holds the accepted
                    // question.
                    randomQ = SourceQuestions.instance.TheQuestionsNew[index];
                    //Antisipasi ID
                    for (int i = 0; i < TempNewQuestionsID.Count; ++i)
                    {
                        if (TempNewQuestionsID[i] == randomQ.id)
                        {
                            tempSameNumber = true;
                        }
                    }
                    if (tempSameNumber == false)
                    {

                        popDone = true;
                    }

                }

                // Both the index and the id are recorded only for the accepted pick, outside the
                // loop.
                tempRandomNew.Add(index);
                TempNewQuestionsID.Add(randomQ.id);
            }
            else
            {
                int index = Random.Range(0, SourceQuestions.instance.TheQuestionsOld.Count);
                // The same draw without repetition for the old list, without an id check; it
                // requires TheQuestionsOld to be non-empty, since with zero entries index 0 is
                // accepted and the list access throws.
                while (popDone == false)
                {
                    if (tempRandomOld.Count >= SourceQuestions.instance.TheQuestionsOld.Count)
                    {
                        tempRandomOld.Clear();
                    }
                    index = Random.Range(0, SourceQuestions.instance.TheQuestionsOld.Count);

                    bool tempSameNumber = false;
                    for (int i = 0; i < tempRandomOld.Count; ++i)
                    {
                        if (index == tempRandomOld[i])
                        {
                            tempSameNumber = true;
                        }
                    }

                    if (tempSameNumber == false)
                    {
                        popDone = true;
                        randomQ = SourceQuestions.instance.TheQuestionsOld[index];
                        tempRandomOld.Add(index);
                    }

                }
            }

            // Only the non-formula path sets the question text here.
            TextQuestions.text = randomQ.questions;

        }
        
    }

    /// <summary>
    /// Starts a fresh no-repeat cycle for both lists and restores the 20% old-question rate.
    /// </summary>
    public void ResetTempAllQuestions()
    {
        tempRandomOld.Clear();
        tempRandomNew.Clear();
        TempNewQuestionsID.Clear();
        RateIncraeseForNewQuestions();
    }
    void RateIncraeseForNewQuestions()
    {
        PointToOld = 19;
    }

    /// <summary>
    /// Runs once every new question has been shown: the new list is merged into the old one and
    /// emptied, the draw history is cleared, and PointToOld is set to 100 after
    /// ResetTempAllQuestions, overriding that method's reset to 19.
    /// </summary>
    void RateDefault()
    {
        SourceQuestions.instance.TheQuestionsOld.AddRange(SourceQuestions.instance.TheQuestionsNew); //copy all new questions to old
        SourceQuestions.instance.TheQuestionsNew.Clear(); // clear all index in new questions
        Debug.LogError("=" + SourceQuestions.instance.TheQuestionsOld.Count);
        ResetTempAllQuestions();
        PointToOld = 100; // old question always called during all new questions has done.

    }
    void RandToGetNewOld()
    {
        //check if all new questions has reached
        if (TempNewQuestionsID.Count >= SourceQuestions.instance.TheQuestionsNew.Count && SourceQuestions.instance.TheQuestionsNew.Count > 0)
        {
            Debug.LogError("clear TempNewQuestionsID");
            RateDefault();
            UpdatePlayerIO.instance.Set_True_alreadyPopAllNewQuestions();
            TempNewQuestionsID.Clear(); // this temp id for anticipate same new questions
        }

        // Example: with PointToOld at 19, a roll of 19 picks old and a roll of 20 picks new; an
        // empty new list always falls to old.
        randNewOld = Random.Range(0, 100);


        if (randNewOld <= PointToOld || SourceQuestions.instance.TheQuestionsNew.Count == 0)
        {
            // if randNewOld <= PointToOld
            // to pop old questions

            // if New Question is Empty
            // Default "OLD Question";
            NewQuestions = false;
        }
        else
        {
            // to pop New Questions
            NewQuestions = true;

        }

    }


    /// <summary>
    /// Grades a tap only while chances remain, a question is open and answering is unlocked.
    /// gamePlay and CanAnswer are cleared first, so a second tap before NextQuestion is ignored.
    /// tag is the pressed button's transform, whose Unity tag is compared with the question's tag;
    /// TimeOut and Cheat_CorrectAnswer pass this component's own transform.
    /// </summary>
    public void AnswerButton(Transform tag)
    {


        if (chance > 0 && gamePlay && CanAnswer)
        {
            Ads.Destroy_Banner();

            howMuchAnswer++;

            CanAnswer = false;
            gamePlay = false;

            if (PopQuestionsFormula)
            {
                // The fact text is added before grading; on a timeout, WrongAnswer then replaces
                // it with announcement.
                SetAdditionalText_Formula();

                if (Pop_Questions.instance.GetTagQuestions().ToString() == tag.tag.ToString() || CheatTrue == true) //If True
                {
                    CorectAnswer();
                }
                else if (Pop_Questions.instance.GetTagQuestions().ToString() != tag.tag.ToString() || TimeOutCondition == true)
                {
                    //You Choose the wrong one
                    WrongAnswer(TimeOutCondition);
                }
            }
            else if (!PopQuestionsFormula)
            {
                // With no current question, the tap draws one instead of being graded;
                // howMuchAnswer has already been counted.
                if (randomQ == null)
                {
                    RandomQuestion();
                }
                else
                {
                    string questionTag = randomQ.tag;
                    // A question with a null tag leaves the tap ungraded, though gamePlay and
                    // CanAnswer are already cleared.
                    if (questionTag != null)
                    {
                        if (tag.tag == questionTag || CheatTrue == true) //If True
                        {
                            SetAdditionalText();
                            CorectAnswer();
                        }
                        else if (tag.tag != questionTag || TimeOutCondition == true)
                        {
                            //You Choose the wrong one
                            SetAdditionalText();
                            WrongAnswer(TimeOutCondition);
                        }
                    }
                }
            }



        }

    }

    /// <summary>
    /// Punches the text's scale, then appends the fact to the text already on screen rather than
    /// rebuilding it; with "timeout" the text becomes announcement instead.
    /// </summary>
    void SetAdditionalText_Formula(string timeout = null)
    {
        //Setting Text
        iTween.PunchScale(Pop_Questions.instance.TextQuestions.gameObject, new Vector3(0.25f, 0.25f, 0.25f), 3f);
        if (timeout == "timeout")
        {
            Pop_Questions.instance.TextQuestions.text = announcement;
        }
        else if (Pop_Questions.instance.GetCorrectStatement() != string.Empty)
        {
            Pop_Questions.instance.TextQuestions.text = Pop_Questions.instance.TextQuestions.text + "\n\nFaktanya\n" + Pop_Questions.instance.GetCorrectStatement();
        }
    }
    /// <summary>
    /// Rebuilds the text from the question and its fact, so repeated calls do not stack facts; with
    /// an empty additionalText the shown text is left as it is.
    /// </summary>
    void SetAdditionalText(string timeout = null)
    {
        if (timeout == "timeout")
        {
            TextQuestions.text = announcement;
        }
        else if (randomQ.additionalText != string.Empty)
        {
            TextQuestions.text = string.Empty + randomQ.questions + "\n\nFaktanya :\n" + randomQ.additionalText;
        }
        iTween.PunchScale(TextQuestions.gameObject, new Vector3(0.25f, 0.25f, 0.25f), 3f);

    }
    /// <summary>
    /// The guard needs either a drawn question or a formula question. Besides scoring, it swaps the
    /// answer buttons for the continue button, because ChangeButtonActive reads gamePlay, which
    /// AnswerButton has already set to false.
    /// </summary>
    void CorectAnswer()
    {

        if (randomQ != null || PopQuestionsFormula == true)
        {
            Ads.Destroy_Banner();
            CanAnswer = false;
            gamePlay = false;

            Manager_PowerUp.Add_PowerUp(); //Add Powerup if correct Answer

            AudioManager.instance.MusicBackground.clip = AudioSourceScript.instance.AudioAnswerCorrect;
            AudioManager.instance.MusicBackground.pitch = 1;
            if (AudioManager.instance.MusicBackground.enabled)
            {
                AudioManager.instance.MusicBackground.Play();
            }
            trueAnswer += 1;
            AllCorrectAnswer += 1; // For Stats
            Character.instance.IncreaseToEvolve(1);
            TextLevel("pop");
            TrueOrFalse("true");
            TimeLeft.instance.StopRunTime();
            ChangeButtonActive();
            inPlay = true;

            shareReward.PopTrue();
            Character.instance.SetDefaultPosAndScale();

        }
    }


    /// <summary>
    /// Goes through the normal AnswerButton guard, so it counts only while a question is open;
    /// CheatTrue stays set until NextQuestion.
    /// </summary>
    public void Cheat_CorrectAnswer()
    {
        CheatTrue = true;
        AnswerButton(gameObject.transform);
    }
    /// <summary>
    /// Costs one chance; chance cannot go below 0, since AnswerButton grades only while it is
    /// positive. A timeout shows the timeout text and symbol and skips the shareReward popup; a
    /// plain wrong answer shows the false symbol.
    /// </summary>
    void WrongAnswer(bool timeout = false)
    {
        
        if (randomQ != null || PopQuestionsFormula == true)
        {
            
            AudioManager.instance.MusicBackground.clip = AudioSourceScript.instance.AudioAnswerWrong;
            AudioManager.instance.MusicBackground.pitch = 0.8f;
            if (AudioManager.instance.MusicBackground.enabled)
            {
                AudioManager.instance.MusicBackground.Play();
            }
            chance--;
            AllWrongAnswer++; // For Stats
            TextLevel("pop");
            if (timeout)
            {
                if (PopQuestionsFormula)
                {
                    SetAdditionalText_Formula("timeout");
                }
                else
                {
                    SetAdditionalText("timeout");
                }
                Character.instance.SetTimeOut(true);
                TrueOrFalse("timeOut");
                
            }
            else
            {
                Character.instance.SetFalse(true);
                TrueOrFalse("false");
            }
            TimeLeft.instance.StopRunTime();
            ChangeButtonActive();
            inPlay = true;

            if (!timeout)
                shareReward.PopFalse();
            
            // Dims the background to 30% grey over half a second; NextQuestion fades it back to
            // white.
            iTween.ColorTo(Background_White, iTween.Hash("r", .3f, "g", .3f, "b", .3f, "time", .5f));
            Character.instance.SetDefaultPosAndScale();
        }



    }

    /// <summary>
    /// Waits sec seconds, plays the end transition and moves on to the next question.
    /// </summary>
    IEnumerator WaitAndNext(float sec)
    {
        yield return new WaitForSeconds(sec);
        EndAnimation.EndTransition();
        NextQuestion();
    }

    /// <summary>
    /// Does nothing while the character is evolving. With chances left and no open question, it
    /// resets the result display, draws a question and restarts the timer. With no chances left, it
    /// offers Vungle_GetChance when canVungle_GetChance allows; otherwise it saves, ends the round
    /// and shows the end screen.
    /// </summary>
    public void NextQuestion()
    {
        if (!Character.instance.evolve)
        {
            CheatTrue = false;
            TimeOutCondition = false;

            Manager_Evolve.Stop_SoundEvolve();
            RefreshChance();
            shareReward.HideAllShare();
            iTween.Stop(TextQuestions.gameObject);
            TextQuestions.transform.localScale = new Vector3(1, 1, 1);
            TextLevel("hide");
            if (chance > 0 && !gamePlay)
            {
                /*If chance masih ada dan gamePlay = false, akan play gameplay dan refresh chance*/
                iTween.ColorTo(Background_White, iTween.Hash("r", 1f, "g", 1f, "b", 1f, "time", .5f));
                Character.instance.SetTrue(false);
                Character.instance.SetFalse(false);
                Character.instance.SetTimeOut(false);
                // WaitQuestions reopens answering 0.5 s later, so the CanAnswer = false below only
                // holds until then.
                StartCoroutine(WaitQuestions());
                RandomQuestion();
                // gamePlay is set before ChangeButtonActive below, so the answer buttons are shown
                // rather than the continue button.
                gamePlay = true;
                TimeLeft.instance.ResetRunTime();
                TextLevel("pop");
                Character.instance.SetPlayPosAndScale();
                TrueOrFalse("hide");


            }
            else if (chance == 0)
            {
                shareReward.Set_correctAnswer(trueAnswer); // Send Correct answer to shareReward;
                if (Vungle_GetChance.instance.canVungle_GetChance)
                {
                    Vungle_GetChance.instance.PopVungle_GetChance();
                }
                else
                {
                    EndAnimation.EndTransition();
                    CanAnswer = false;
                    Character.instance.SaveData();
                    Score.instance.PopScore();
                    GameManager.instance.GoToEndScreen();
                    TextCharacterNotice.instance.ShowNotice();
                }
            }
            CanAnswer = false;
            ChangeButtonActive();
            inPlay = false;
        }
    }

    IEnumerator WaitQuestions()
    {
        /*Prevent user menjawab ketika masih Open Eye*/
        yield return new WaitForSeconds(.5f);
        CanAnswer = true;
    }
    /// <summary>
    /// Refills chances, clears the counters and the current question, and re-enables the
    /// Vungle_GetChance offer; the no-repeat draw history is kept.
    /// </summary>
    public void ResetGame()
    {

        Vungle_GetChance.instance.canVungle_GetChance = true;
        randomQ = null;
        chance = maxChance;
        howMuchAnswer = 0;
        trueAnswer = 0;

    }

    /// <summary>
    /// Grades as a timeout through AnswerButton, so it has an effect only while a question is open
    /// and CanAnswer is set.
    /// </summary>
    public void TimeOut()
    {
        TimeOutCondition = true;
        AnswerButton(gameObject.transform);
    }

    public List<GameObject> ChanceObj;
    public GameObject ParentChance;
    public GameObject ChildPrefab;
    public List<ChildChance> ChildList;

    /// <summary>
    /// Colors indicator i white while its ChildIndex is below chance and black otherwise; for
    /// example, maxChance 2 with chance 1 gives one white and one black. Only the first maxChance
    /// entries are updated, and ChildList must hold at least that many.
    /// </summary>
    void RefreshChance()
    {
        for (int i = 0; i < maxChance; i++)
        {
            if (ChildList[i].ChildIndex < chance)
            {
                ChildList[i].GetComponent<Image>().color = new Vector4(1, 1, 1, 1);
            }
            else
            {
                ChildList[i].GetComponent<Image>().color = new Vector4(0, 0, 0, 1);
            }

        }

    }

    public GameObject trueSymbol;
    public GameObject falseSymbol;
    public GameObject questionSymbol;
    public GameObject timeOutSymbol;

    /// <summary>
    /// Only "pop" has an effect: it shows the chance panel and the answer count and refreshes the
    /// indicators; "hide" changes nothing here.
    /// </summary>
    public void TextLevel(string method)
    {
        if (method == "pop")
        {
            ParentChance.SetActive(true);
            textLevel.gameObject.SetActive(true);
            textLevel.text = string.Empty + howMuchAnswer;
            RefreshChance();
        }


    }

    /// <summary>
    /// Each result value only turns its own symbol on; "hide", which NextQuestion calls before each
    /// question, turns the result symbols off and brings back the question symbol.
    /// </summary>
    void TrueOrFalse(string notif)
    {
        if (notif == "true")
        {
            questionSymbol.SetActive(false);
            trueSymbol.SetActive(true);
        }
        else if (notif == "false")
        {
            questionSymbol.SetActive(false);
            falseSymbol.SetActive(true);
        }
        else if (notif == "timeOut")
        {
            questionSymbol.SetActive(false);
            timeOutSymbol.SetActive(true);
        }
        else if (notif == "hide")
        {
            trueSymbol.SetActive(false);
            falseSymbol.SetActive(false);
            timeOutSymbol.SetActive(false);
            questionSymbol.SetActive(true);
        }

    }
    /// <summary>
    /// Reads gamePlay: an open question shows the true and false buttons and the power-ups;
    /// otherwise only the continue button is shown.
    /// </summary>
    void ChangeButtonActive()
    {
        if (gamePlay)
        {
            trueButton.SetActive(true);
            falseButton.SetActive(true);
            continueButton.SetActive(false);

            Manager_PowerUp.Show_PowerUp();


        }
        else
        {
            trueButton.SetActive(false);
            falseButton.SetActive(false);
            continueButton.SetActive(true);

            Manager_PowerUp.Hide_PowerUp();
        }
    }



    /// <summary>
    /// Reuses existing indicators by renumbering them and creates the rest; entries beyond
    /// maxChance are left as they are.
    /// </summary>
    public void InitListChance()
    {
        for (int i = 0; i < maxChance; i++)
        {
            if (i < ChildList.Count)
                ChildList[i].SetChild(i);
            else
                AddChild(i);
        }
    }


    /// <summary>
    /// SetParent keeps the world transform, so scale, position and rotation are reset afterwards
    /// relative to the panel.
    /// </summary>
    private void AddChild(int i)
    {
        GameObject Child = Instantiate(ChildPrefab) as GameObject;
        Child.transform.SetParent(ParentChance.transform);
        Child.GetComponent<RectTransform>().localScale = Vector3.one;
        Child.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        Child.GetComponent<RectTransform>().localRotation = Quaternion.Euler(Vector3.zero);

        ChildChance Cc = Child.GetComponent<ChildChance>();
        Cc.SetChild(i);
        ChildList.Add(Cc);
        Child.name = "Chance_" + i;
    }

    //SAVE DATA
    void SaveData()
    {
        // SecureInt values are cast to int for ES2; the shown-ID list is saved so new questions
        // are not repeated after a restart.
        ES2.Save((int)AllCorrectAnswer, "AllCorrectAnswer");
        ES2.Save((int)AllWrongAnswer, "AllWrongAnswer");
        ES2.Save(TempNewQuestionsID, "TempNewQuestionsID");
    }
    /// <summary>
    /// Zeroes the stats and the saved chance count; LoadData reads a chance count of 0 as the
    /// default of 2.
    /// </summary>
    void ResetData()
    {
        ES2.Save(0, "AllCorrectAnswer");
        ES2.Save(0, "AllWrongAnswer");
        ES2.Save(0, "Chance");

    }
    void LoadData()
    {
        // A missing or zero "Chance" key gives 2 chances; BuyChance stores 5.
        if (!ES2.Exists("Chance") || ES2.Load<int>("Chance") == 0)
        {
            maxChance = 2;
        }
        else
        {
            maxChance = ES2.Load<int>("Chance");
        }
        chance = maxChance;
        // Builds the indicators only after maxChance is known.
        InitListChance();

        if(ES2.Exists("TempNewQuestionsID"))
        {
            TempNewQuestionsID = ES2.LoadList<int>("TempNewQuestionsID");
        }

        // Missing stats keys are created as 0, so later loads find them.
        if (ES2.Exists("AllCorrectAnswer"))
        {
            AllCorrectAnswer = ES2.Load<int>("AllCorrectAnswer");
        }
        else
            ES2.Save(0, "AllCorrectAnswer");

        if (ES2.Exists("AllWrongAnswer"))
        {
            AllWrongAnswer = ES2.Load<int>("AllWrongAnswer");
        }
        else
            ES2.Save(0, "AllWrongAnswer");

    }
    /* ======================= ADV Support ========================*/

    //Chance Additional
    public void PlusOneChance()
    {
        // Adds a chance for this round only; maxChance and the saved count stay as they are.
        chance++;
        TextLevel("pop");
        InitListChance();
    }

    

    /// <summary>
    /// Raises the chance count to 5, refills the current chances and saves the value for LoadData.
    /// </summary>
    public void BuyChance()
    {
        
        maxChance = 5;
        chance = maxChance;
        ES2.Save(maxChance, "Chance");
        InitListChance();
    }

    void OnApplicationQuit()
    {
        SaveData();
    }
    /// <summary>
    /// Pausing saves just as quitting does; a paused mobile app can be closed without a quit
    /// callback.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus == true)
        {
            OnApplicationQuit();
        }
    }

    public int AmmountTrue()
    {
        return trueAnswer;
    }
}
