/*
 * Drives the SDK's Canvas UI by loading prefabs from Resources on first use, parenting them under
 * this object, and re-enabling the cached instance on later requests. Screens form three layers:
 * views, of which SetView keeps one active; modals, of which SetModal keeps one active above the
 * views; and alert and loading pop-ups drawn above both. The two current CanvasGroup fields are
 * shared state: modals and pop-ups switch them off to block input underneath, and hiding a pop-up
 * switches them back on. DestroyViewsAndModals destroys every instance, so the next request
 * rebuilds it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Fentaza.Framework
{
  public partial class TTNavigationController : MonoBehaviour, ITTNavigationController
  {
    /// <summary>
    /// Holds the login modal that was active before the latest ShowLoginModal call, e.g. social
    /// login followed by check user leaves it at SOCIAL_LOGIN.
    /// </summary>
    public TTLoginModal LastLoginModal{ get; private set; }

    /// <summary>
    /// Every instantiated view and modal is recorded here so the disable and destroy loops can
    /// reach it; pop-ups and the toast are kept out of these lists.
    /// </summary>
    private List<GameObject> goViews = new List<GameObject>();
    private List<GameObject> goModals = new List<GameObject>();

    /// <summary>
    /// Each field caches one screen's instance; it stays null until the screen is first shown and
    /// is passed by ref so the Set methods can store a new instance.
    /// </summary>
    private GameObject goSocialLoginModal, goLoginFentazaModal, goSignUpFentazaModal, goForgotPasswordModal, goResetPasswordModal, goLoginSuccessModal, goCheckUserEmailModal;
    private GameObject goStartMatchModal, goMatchSentModal, goAcceptMatchModal, goArchiveMatchModal, goEndMatchModal;
    private GameObject goRewardView, goNotificationView, goLeaderboardView;
    private GameObject goAlertView, goLoadingView, goToastView;
    /// <summary>
    /// CanvasGroups of the most recently shown view and modal; DisableAllViews resets the view
    /// group to null, and both may be null before anything has been shown.
    /// </summary>
    private CanvasGroup currentViewCanvasGroup, currentModalCanvasGroup;

    private TTLoginModal activeLoginModal;
    private TTViewType _activeView;

    #region ITTNAvigationController implementation
    public void ShowView (TTViewType view)
    {
      switch (view) 
      {
        case TTViewType.REWARD:
          SetView(ref goRewardView, "Views/TT Reward");
          break;
        case TTViewType.NOTIFICATION:
          SetView(ref goNotificationView, "Views/TT Notification");
          break;
        case TTViewType.LEADERBOARD:
          SetView(ref goLeaderboardView, "Views/TT Leaderboard");
          break;
      }

      // This is set after SetView, whose DisableAllViews resets it to IDLE; a value with no case
      // leaves the screens as they were but is still recorded.
      ActiveView = view;
    }

    public void ShowMatchModal (TTMatchModal modal, TTMatchModel matchModel)
    {
      switch (modal)
      {
        case TTMatchModal.START_MATCH:
          SetMatchModal (ref goStartMatchModal, "Modals/Match/TT Start Match", matchModel);
          break;
        case TTMatchModal.MATCH_SENT:
          SetMatchModal (ref goMatchSentModal, "Modals/Match/TT Match Sent", matchModel);
          break;
        case TTMatchModal.PLAY_MATCH:
          SetMatchModal (ref goAcceptMatchModal, "Modals/Match/TT Play Match", matchModel);
          break;
        case TTMatchModal.ARCHIVE_MATCH:
          SetMatchModal (ref goArchiveMatchModal, "Modals/Match/TT Archive Match", matchModel);
          break;
        case TTMatchModal.END_MATCH:
          SetMatchModal (ref goEndMatchModal, "Modals/Match/TT End Match", matchModel);
          break;
      }
    }

    public void ShowLoginModal (TTLoginModal modal)
    {
      // This must come before the assignment below so the previous modal is kept; on the first
      // call it takes the enum's default value.
      LastLoginModal = activeLoginModal;
      activeLoginModal = modal;
      
      switch (modal) {
        case TTLoginModal.SOCIAL_LOGIN:
          SetModal (ref goSocialLoginModal, "Modals/Authentication/TT Social Login");
          break;
        case TTLoginModal.CHECK_USER:
          SetModal (ref goCheckUserEmailModal, "Modals/Authentication/TT Insert Email");
          break;
        case TTLoginModal.LOGIN_FENTAZA:
          SetModal (ref goLoginFentazaModal, "Modals/Authentication/TT Login Fentaza");
          break;
        case TTLoginModal.SIGNUP_FENTAZA:
          SetModal (ref goSignUpFentazaModal, "Modals/Authentication/TT SignUp Fentaza");
          break;
        case TTLoginModal.FORGOT_PASSWORD:
          SetModal (ref goForgotPasswordModal, "Modals/Authentication/TT Request Code");
          break;
        case TTLoginModal.RESET_PASSWORD:
          SetModal (ref goResetPasswordModal, "Modals/Authentication/TT Reset Password");
          break;
        case TTLoginModal.LOGIN_SUCCESS:
          SetModal (ref goLoginSuccessModal, "Modals/Authentication/TT Login Success");
          break;
      }
    }

    public void HideView ()
    {
      // Hiding a view closes any modal first, then deactivates every view and resets ActiveView to
      // IDLE.
      HideModal ();
      DisableAllViews ();
    }

    public void ShowAlert(string message, System.Action OnOK)
    {
      SetPopUp(ref goAlertView, "Modals/Notification/TT Alert");

      var alertView = goAlertView.GetComponent<TTAlertView> ();
      alertView.SetMessage (message);
      // This replaces any earlier handler, so only the latest caller's callback runs; the pop-up
      // is hidden, and input restored, before the callback fires.
      alertView.onOK = () => {
        HidePopUp (ref goAlertView);
        if (OnOK != null)
          OnOK();
      };
    }

    public void ShowLoading(string message)
    {
      SetPopUp(ref goLoadingView, "Modals/Notification/TT Loading");

      var loadingView = goLoadingView.GetComponent<TTLoadingView> ();
      loadingView.SetMessage (message);
    }

    public void HideLoading()
    {
      HidePopUp (ref goLoadingView);
    }

    public bool EnableCurrentViewModal {

      set {

        if (currentViewCanvasGroup != null) {
          currentViewCanvasGroup.interactable = value;
        }

        if (currentModalCanvasGroup != null) {
          currentModalCanvasGroup.interactable = value;
        }
      }
    }

    public void ShowToast(List<string> messages, System.Action OnClick)
    {
      StartCoroutine (ShowToastMessage (messages, OnClick));
    }

    #endregion

    public TTViewType ActiveView {
      get {
        return _activeView;
      }

      private set {
        _activeView = value;
      }
    }

    #region View Methods
    void SetView(ref GameObject go, string resourcesPathName)
    {
      // Views are exclusive: all views are hidden, and ActiveView is reset, before the requested
      // one is activated or created.
      DisableAllViews ();

      // Set view
      if (go == null) {

        go = Instantiate (Resources.Load (resourcesPathName, typeof(GameObject))) as GameObject;
        go.transform.SetParent (this.transform);

        goViews.Add (go);

      } else {

        go.SetActive (true);

      }

      // Zero offsets and unit scale make the screen fill its anchored area at normal size, undoing
      // any scale change from reparenting while the world position is kept.
      RectTransform rt = go.GetComponent<RectTransform> ();
      rt.offsetMax = Vector2.zero;
      rt.offsetMin = Vector2.zero;
      rt.localScale = Vector3.one;

      currentViewCanvasGroup = go.GetComponent<CanvasGroup> ();
    }

    void DisableAllViews ()
    {
      for (int i = 0; i < goViews.Count; i++) {

        goViews [i].SetActive (false);

      }

      if (currentViewCanvasGroup != null) {
        currentViewCanvasGroup = null;
      }

      ActiveView = TTViewType.IDLE;
    }

    #endregion

    #region Modal Methods
    void SetMatchModal (ref GameObject go, string resourcesPathName, TTMatchModel matchModel)
    {
      // SetModal runs first so go holds a live instance; the prefab must carry a TTMatchModalView
      // to receive the model.
      SetModal (ref go, resourcesPathName);

      TTMatchModalView matchModalView = go.GetComponent<TTMatchModalView> ();
      matchModalView.SetData (matchModel);
    }

    void SetModal (ref GameObject go, string resourcesPathName)
    {
      // Blocks input on the view behind the modal; only the EnableCurrentViewModal setter, used by
      // HidePopUp, and HideCanvasGroup turn it back on.
      if (currentViewCanvasGroup != null) {
        currentViewCanvasGroup.interactable = false;
      }

      DisableAllModals ();

      // Set modal
      if (go == null) {

        go = Instantiate (Resources.Load (resourcesPathName, typeof(GameObject))) as GameObject;
        go.transform.SetParent (this.transform);

        goModals.Add (go);

      } else {

        go.SetActive (true);

      }

      RectTransform rt = go.GetComponent<RectTransform> ();
      rt.offsetMax = Vector2.zero;
      rt.offsetMin = Vector2.zero;
      rt.localScale = Vector3.one;

      go.transform.SetAsLastSibling ();

      currentModalCanvasGroup = go.GetComponent<CanvasGroup> ();
    }

    void DisableAllModals ()
    {
      for (int i = 0; i < goModals.Count; i++) {

        goModals [i].SetActive (false);

      }
    }
    #endregion

    #region PopUp Methods
    void SetPopUp(ref GameObject go, string resourcesPathName)
    {
      // Blocks input on both the current view and the current modal until HidePopUp re-enables
      // them.
      EnableCurrentViewModal = false;

      // Set modal
      if (go == null) {

        // Pop-ups are not added to goModals, so DisableAllModals leaves them visible;
        // DestroyViewsAndModals destroys them separately.
        go = Instantiate (Resources.Load (resourcesPathName, typeof(GameObject))) as GameObject;
        go.transform.SetParent (this.transform);

      } else {

        go.SetActive (true);

      }

      RectTransform rt = go.GetComponent<RectTransform> ();
      rt.offsetMax = Vector2.zero;
      rt.offsetMin = Vector2.zero;
      rt.localScale = Vector3.one;

      go.transform.SetAsLastSibling ();
    }

    void HidePopUp(ref GameObject go)
    {
      // The pop-up must have been shown at least once; the instance is only deactivated and kept
      // for reuse.
      go.SetActive (false);
      EnableCurrentViewModal = true;
    }
    #endregion

    #region Toast Methods
    private IEnumerator ShowToastMessage(List<string> messages, System.Action OnClick)
    {
      SetToastObject ();

      var toastView = goToastView.GetComponent<TTToastView> ();
      // A click handler is attached only when one is given and the platform setting allows it;
      // otherwise any earlier handler is cleared.
      if (OnClick != null && FentazaPlatformSettings.ENABLE_TOAST_CLICK) {
        toastView.onClicked = OnClick;
      } else {
        toastView.onClicked = null;
      }

      var canvasGroup = goToastView.GetComponent<CanvasGroup> ();

      int i = 0;
      // Each message is faded in, held for TOAST_TIMEOUT_SECOND seconds and faded out before the
      // next one; an empty list only activates and then hides the object.
      while (i < messages.Count) {
        
        toastView.SetMessage (messages[i]);

        yield return StartCoroutine (UIAnimation.FadeIn (canvasGroup, 0.3f));
        yield return new WaitForSeconds (FentazaPlatformSettings.TOAST_TIMEOUT_SECOND);
        yield return StartCoroutine (UIAnimation.FadeOut (canvasGroup, 0.3f));

        i++;
      }
        
      HideToastObject ();
    }

    private void SetToastObject()
    {
      // Unity's bool conversion treats a destroyed object as missing, so a toast destroyed by
      // DestroyViewsAndModals is rebuilt here.
      if (!goToastView) {
        goToastView = Instantiate(Resources.Load("Modals/Notification/TT Toast", typeof(GameObject))) as GameObject;
        goToastView.transform.SetParent (this.transform);
      } else {
        goToastView.SetActive (true);
      }

      RectTransform rt = goToastView.GetComponent<RectTransform>();
      rt.offsetMax = Vector2.zero;
      rt.offsetMin = Vector2.zero;
      rt.localScale = Vector3.one;

      goToastView.transform.SetAsLastSibling ();
    }

    private void HideToastObject()
    {
      goToastView.SetActive (false);
    }
    #endregion

    #region Destroy methods
    /// <summary>
    /// The go fields keep references to destroyed objects, but once destruction completes at the
    /// end of the frame, Unity's == null reports them as null, so the next Show call instantiates a
    /// new one.
    /// </summary>
    public void DestroyViewsAndModals()
    {
      for (int i = 0; i < goViews.Count; i++) {
        Destroy (goViews [i]);
      }

      goViews.Clear ();

      for (int i = 0; i < goModals.Count; i++) {
        Destroy (goModals [i]);
      }

      goModals.Clear ();

      if (goAlertView != null) {
        Destroy (goAlertView);
      }

      if (goToastView != null) {
        Destroy (goToastView);
      }

      if (goLoadingView != null) {
        Destroy (goLoadingView);
      }
    }
    #endregion

    /// <summary>
    /// Hides all modals and restores view input, then resets the current modal's alpha and scale;
    /// currentModalCanvasGroup is dereferenced without a check, so a modal must have been shown
    /// first.
    /// </summary>
    private void HideCanvasGroup () {
      DisableAllModals ();

      if (currentViewCanvasGroup != null) {
        currentViewCanvasGroup.interactable = true;
      }

      currentModalCanvasGroup.alpha = 1.0F;
      currentModalCanvasGroup.transform.localScale = Vector3.one;
    }
  }
}
