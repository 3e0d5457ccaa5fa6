/*
 * Startup command that attaches SDK components to the context view GameObject: first a
 * TTNavigationController bound as the ITTNavigationController singleton, then a FentazaSDK
 * component.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.context.api;

namespace Fentaza.Framework
{
    public class StartCommand : Command
    {
        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject contextView { get; set; }

        public override void Execute()
        {
            TTDebug.Log("Start Up Fentaza SDK");
            // All steps are synchronous, so Retain and Release both run within Execute.
            Retain();
            // The navigation controller binding exists before FentazaSDK is injected.
            AddNavigationController();
            AddFentazaSDKExtension();
            Release();
        }

        private void AddFentazaSDKExtension()
        {
            FentazaSDK fentaza = contextView.AddComponent<FentazaSDK>();
            // The injector fills the new component's [Inject] members from the current bindings.
            injectionBinder.injector.Inject(fentaza);

            TTDebug.Log("Add Fentaza SDK Extension");
        }
        
        private void AddNavigationController()
        {
            TTNavigationController navController = contextView.AddComponent<TTNavigationController>();
            // ToValue binds this existing component, so every injection receives the same
            // instance.
            injectionBinder.Bind<ITTNavigationController>().ToValue(navController).ToSingleton();
            TTDebug.Log("Add Fentaza Navigation Controller");
        }
    }
}
