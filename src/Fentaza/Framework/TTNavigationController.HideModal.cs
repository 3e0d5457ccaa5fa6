namespace Fentaza.Framework
{
  public partial class TTNavigationController
  {
    /// <summary>
    /// Hides every modal and gives input back to the view. HideView calls this even when no modal
    /// was opened, so HideCanvasGroup (which needs a modal's CanvasGroup) runs only when there is one.
    /// </summary>
    public void HideModal ()
    {
      if (currentModalCanvasGroup != null) {
        HideCanvasGroup ();
        return;
      }

      DisableAllModals ();

      if (currentViewCanvasGroup != null) {
        currentViewCanvasGroup.interactable = true;
      }
    }
  }
}
