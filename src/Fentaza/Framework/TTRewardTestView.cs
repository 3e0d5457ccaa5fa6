/*
 * Immediate-mode GUI test panel for the reward backend. On every OnGUI pass it draws a title and
 * five buttons, then dispatches the signal of whichever button was clicked for the test mediator
 * to act on. The button booleans are overwritten on each pass, so they hold only that pass's click
 * results.
 */
using UnityEngine;
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
    public class TTRewardTestView : TTView
    {
        #region Signal
        public Signal onCloseSignal = new Signal();
        public Signal onGetRewardListSignal = new Signal();
        public Signal onGetRewardTransactionListSignal = new Signal();
        public Signal onRedeemRewardSignal = new Signal();
        public Signal onClaimRewardSignal = new Signal();
        #endregion

        private const string closeText = "Close";
        private const string getRewardListText = "Get Reward List";
        private const string redeemRewardText = "Redeem Reward";
        private const string getRewardTransactionListText = "Get Reward Transaction List";
        private const string claimRewardText = "Claim Reward";

        /// <summary>
        /// GUILayout.Button returns true only in the GUI event where the click lands, so each flag
        /// is true for at most one pass.
        /// </summary>
        private bool buttonClose = false;
        private bool buttonGetRewardList = false;
        private bool buttonRedeemReward = false;
        private bool buttonGetRewardTransactionList = false;
        private bool buttonClaimReward = false;

        void OnGUI()
        {
            Title ();
            Buttons();
        }

        private void Title()
        {
            GUILayout.Label("FENTAZA REWARD");
        }

        private void Buttons()
        {
            buttonGetRewardList = GUILayout.Button(getRewardListText, TTUIUtility.buttonLayoutOption);
            buttonGetRewardTransactionList = GUILayout.Button(getRewardTransactionListText, TTUIUtility.buttonLayoutOption);
            buttonRedeemReward = GUILayout.Button (redeemRewardText, TTUIUtility.buttonLayoutOption);
            buttonClaimReward = GUILayout.Button (claimRewardText, TTUIUtility.buttonLayoutOption);
            // Puts 20 pixels between the action buttons and Close.
            GUILayout.Space(20);
            buttonClose = GUILayout.Button(closeText, TTUIUtility.buttonLayoutOption);

            // Each true flag dispatches its signal once. The checks run after all buttons are
            // drawn, in drawing order, with Close last.
            if (buttonGetRewardList)
            {
                OnRewardListClicked();
            }

            if (buttonGetRewardTransactionList)
            {
                OnRewardTransactionListClicked();
            }

            if (buttonRedeemReward)
            {
                OnRedeemRewardClicked();
            }

            if (buttonClaimReward)
            {
                OnClaimRewardClicked();
            }

            if (buttonClose)
            {
                OnCloseClicked(); 
            }
        }

        private void OnRewardListClicked()
        {
            onGetRewardListSignal.Dispatch();
        }

        private void OnRewardTransactionListClicked()
        {
            onGetRewardTransactionListSignal.Dispatch();
        }

        private void OnRedeemRewardClicked()
        {
            onRedeemRewardSignal.Dispatch();
        }

        private void OnClaimRewardClicked()
        {
            onClaimRewardSignal.Dispatch();
        }

        private void OnCloseClicked()
        {
            onCloseSignal.Dispatch();
        }
    }
}
