/*
 * Reads a survey's ID, language and question list from JSON and hands each question object to
 * TTSurveyQuestionModel. The keys _id, questions and language are all required.
 */
using System.Collections.Generic;
using LitJson;
using Core.Utilities;

namespace Fentaza.Framework
{
    public class TTSurveyDetailModel
    {
        public TTSurveyDetailModel(JsonData responseData)
        {
            ObjectId = (string)responseData["_id"];
            Questions = new List<TTSurveyQuestionModel>();

            JsonData questions = responseData["questions"];

            // Questions keep the array's order, and an empty array gives an empty list.
            for (int i = 0; i < questions.Count; i++)
            {
                TTSurveyQuestionModel question = new TTSurveyQuestionModel(questions[i]);
                Questions.Add(question);
            }

            Language = (string)responseData["language"];
        }

        public string ObjectId { get; private set; }

        public List<TTSurveyQuestionModel> Questions { get; private set; }

        public string Language { get; private set; }
    }
}
