/*
 * Initializes the injected social service; Retain holds the command open until the service invokes
 * OnInitCompleted, whose Release lets it finish.
 */
using UnityEngine;
using strange.extensions.command.impl;

namespace Fentaza.Framework
{
    public class InitSocialCommand : Command
    {
        [Inject]
        public ISocialService socialService { get; set; }
        
        public override void Execute()
        {
            Debug.Log("Init Facebook");
            Retain ();
            socialService.Init (OnInitCompleted);
        }

        void OnInitCompleted(){
            Debug.Log("Init Facebook Completed");
            Release ();
        }
    }
}
