/*
 * Reads a survey header from JSON: its ID, a questionsCount integer and the nested surveyDetail,
 * all required. QuestionCount is taken as given and is not counted from the detail's questions.
 */
using LitJson;
using Core.Utilities;

namespace Fentaza.Framework
{
    public class TTSurveyModel
    {
        public TTSurveyModel(JsonData responseData)
        {
            ObjectId = (string)responseData["_id"];
            QuestionCount = (int)responseData["questionsCount"];
            SurveyDetail = new TTSurveyDetailModel(responseData["surveyDetail"]);
        }

        public string ObjectId { get; private set; }

        public int QuestionCount { get; private set; }

        public TTSurveyDetailModel SurveyDetail { get; private set; }
    }
}
