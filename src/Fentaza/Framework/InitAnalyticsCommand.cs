/*
 * A StrangeIoC command that initialises both injected analytics services, Amazon first and then
 * Unity, each bound by its AnalyticsProvider key. Retain and Release bracket the synchronous Init
 * calls.
 */
using UnityEngine;
using strange.extensions.command.impl;

namespace Fentaza.Framework
{
    public class InitAnalyticsCommand : Command
    {
        public InitAnalyticsCommand()
        {
        }

        [Inject(AnalyticsProvider.Amazon)]
        public IAnalyticsService amazonAnalyticsService { get; set; }

        [Inject(AnalyticsProvider.Unity)]
        public IAnalyticsService unityAnalyticsService { get; set; }

        public override void Execute()
        {
            Debug.Log("Initiating Analytics System");
            Retain();
            amazonAnalyticsService.Init();
            unityAnalyticsService.Init();
            Release();
        }
    }
}
