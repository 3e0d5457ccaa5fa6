/*
 * Declares one analytics provider: Init, purchase events with optional receipt and signature,
 * custom events with a data dictionary, named session events (start, end, clear all), user gender
 * and birth year, and pausing or resuming the game session.
 */
using System.Collections.Generic;

namespace Fentaza.Framework
{
    public interface IAnalyticsService
    {
        void Init();
        void SendIAPTransactionEvent(string productId, decimal price, string currency, string receipt = null, string signature = null);
        void SendCustomEvent(string customEventName, Dictionary<string, object> eventData);
        void StartSessionEvent(string sessionEventName);
        void EndSessionEvent(string sessionEventName);
        void ClearAllSessionEvent();
        void SendUserGender(GenderEnum gender);
        void SendUserBirthYear(int birthYear);
        void ResumeGameSession();
        void PauseGameSession();
    }
}
