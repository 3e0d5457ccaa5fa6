/*
 * Platform login screen showing the social profile's name and picture above a password field. Each
 * time it is enabled it clears the field, hooks the login, close and forgot-password buttons to
 * methods that dispatch signals for the mediator, and renders the profile. OnDisable removes the
 * same three listeners. The login signal carries the password text exactly as typed.
 */
using UnityEngine;
using UnityEngine.UI;

using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
	public class TTLoginPlatformView : View 
	{

		#region Main Thread

		public TTInputField passwordInputField;

		public Button loginButton;
		public Button closeButton;
		public Button forgotPasswordButton;

        public Text userName;
        public UIImageLoader userPicture;

        [Inject]    public TTSocialProfile      profile                          {get;set;}

		public Signal<string> buttonLoginClick = new Signal<string>();
		public Signal buttonCloseClick = new Signal();
        public Signal buttonSignUpClick = new Signal();
		public Signal buttonForgotPasswordClick = new Signal();

        public void LoginClicked(){
            buttonLoginClick.Dispatch(passwordInputField.text);
        }

        public void CloseClicked(){
            buttonCloseClick.Dispatch();
        }
        
        public void ForgotPasswordClicked(){
            buttonForgotPasswordClick.Dispatch();
        }

		public void ShowPasswordError(string error){
			passwordInputField.ShowError(error);
		}

        void OnEnable(){
            // base.Start is called from OnEnable, before the render calls below read the injected
            // profile.
            base.Start ();
            
            // Clear runs before the text is set to empty, so both the field's own reset and an
            // empty value apply each time the view opens.
            passwordInputField.Clear ();
			passwordInputField.text = string.Empty;
			loginButton.onClick.AddListener (LoginClicked);
			closeButton.onClick.AddListener (CloseClicked);
			forgotPasswordButton.onClick.AddListener (ForgotPasswordClicked);

            RenderUserame ();
            RenderUserPicture ();
        }

        void OnDisable(){
            loginButton.onClick.RemoveListener (LoginClicked);
            closeButton.onClick.RemoveListener (CloseClicked);
            forgotPasswordButton.onClick.RemoveListener (ForgotPasswordClicked);
        }

        void RenderUserame()
        {
            userName.text = profile.name;
        }

        void RenderUserPicture()
        {
            userPicture.Load(profile.photoURL); 
        }
		#endregion
	}
}
