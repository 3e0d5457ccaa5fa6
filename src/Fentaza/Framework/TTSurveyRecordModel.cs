/*
 * Reads a survey record from JSON: its ID, a stated question count, the question texts and, when
 * present, the answers given. Each answers entry is an object whose answer array holds one or more
 * strings, the same shape that SurveyAnswers builds.
 */
using System;
using System.Collections.Generic;
using LitJson;
using Core.Utilities;

namespace Fentaza.Framework
{
    public class TTSurveyRecordModel
    {
        public TTSurveyRecordModel(JsonData responseData)
        {
            ObjectId = (string)responseData["_id"];
            QuestionsCount = (int)responseData["questionsCount"];

            Questions = new List<string>();

            JsonData questions = responseData["questions"];
            for (int i = 0; i < questions.Count; i++)
            {
                Questions.Add((string)questions[i]);
            }
            Answers = new List<List<string>>();
			if (responseData.Keys.Contains ("answers")) {
				JsonData answers = responseData ["answers"];
				for (int i = 0; i < answers.Count; i++) {
					List<string> answer = new List<string> ();
					JsonData answerSet = answers [i];
					// Each set is read through its answer key, so {"answer":["A","B"]} becomes the
					// list A, B; a set without that key throws KeyNotFoundException.
					for (int j = 0; j < answerSet ["answer"].Count; j++) {
						answer.Add ((string)answerSet ["answer"] [j]);
					}
					Answers.Add (answer);
				}
			}
        }

        public string ObjectId { get; private set; }

        public int QuestionsCount { get; private set; }

        public List<string> Questions { get; private set; }

        public List<List<string>> Answers { get; private set; }
    }
}
