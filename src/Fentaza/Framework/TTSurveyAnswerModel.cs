/*
 * Collects a player's survey answers in order, storing each one as a list of strings so that
 * single and multiple answers share one shape.
 */
using System.Collections.Generic;
using LitJson;
using Core.Utilities;

namespace Fentaza.Framework
{
    public class Answer
    {
        public Answer()
        {
        }

		public List<string> answer { get; set; }
    }

    public class SurveyAnswers
    {
        private List<Answer> _surveyAnswers = new List<Answer>();

        public SurveyAnswers()
        {
        }

        public List<Answer> surveyAnswers
        {
            get { return _surveyAnswers; }
            set { _surveyAnswers = value; }
        }

        public void AddAnswer(string answer)
        {
            // A single answer is wrapped in a one-element list, so "Yes" becomes ["Yes"].
            _surveyAnswers.Add(new Answer { answer = new List<string>{ answer } });
        }

		public void AddAnswer(List<string> multipleAnswer)
		{
			_surveyAnswers.Add(new Answer { answer = multipleAnswer });
		}

    }
}
