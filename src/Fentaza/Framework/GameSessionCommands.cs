using strange.extensions.command.impl;
using UnityEngine;

namespace Fentaza.Framework
{
    /// <summary>
    /// Resumes the analytics session of both providers when the game gains focus.
    /// </summary>
    public class StartGameSessionCommand : Command
    {
        [Inject(AnalyticsProvider.Amazon)]
        public IAnalyticsService amazonAnalytics { get; set; }

        [Inject(AnalyticsProvider.Unity)]
        public IAnalyticsService unityAnalytics { get; set; }

        public override void Execute()
        {
            if (Debug.isDebugBuild) Debug.Log("[Analytics] Resume Game Session");
            amazonAnalytics.ResumeGameSession();
            unityAnalytics.ResumeGameSession();
        }
    }

    /// <summary>
    /// Pauses the analytics session of both providers when the game loses focus (and once at
    /// start-up).
    /// </summary>
    public class EndGameSessionCommand : Command
    {
        [Inject(AnalyticsProvider.Amazon)]
        public IAnalyticsService amazonAnalytics { get; set; }

        [Inject(AnalyticsProvider.Unity)]
        public IAnalyticsService unityAnalytics { get; set; }

        public override void Execute()
        {
            if (Debug.isDebugBuild) Debug.Log("[Analytics] Pause Game Session");
            amazonAnalytics.PauseGameSession();
            unityAnalytics.PauseGameSession();
        }
    }
}
