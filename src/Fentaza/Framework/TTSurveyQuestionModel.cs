/*
 * Reads one survey question from JSON. type and question are required; options, when present, are
 * copied in order into Options, which is otherwise an empty list.
 */
using System;
using System.Collections.Generic;
using LitJson;
using Core.Utilities;

namespace Fentaza.Framework
{
    public class TTSurveyQuestionModel
    {
        public TTSurveyQuestionModel(JsonData responseData)
        {
            QuestionType = (string)responseData["type"];
            Question = (string)responseData["question"];
			Options = new List<string> ();
			if (responseData.Keys.Contains ("options")) {
				JsonData tempOptionData = responseData ["options"];
				for (int i = 0; i < tempOptionData.Count; i++) {
					Options.Add ((string)tempOptionData [i]);
				}
			}
        }

        public List<string> Options { get; private set; }

        public string Question { get; private set; }

        public string QuestionType { get; private set; }
    }
}
