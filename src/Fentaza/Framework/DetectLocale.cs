/*
 * Reads the device language and locale by calling static methods of an Android Java class through
 * Unity's JNI bridge, disposing the class handle after each call.
 */
using UnityEngine;

namespace Fentaza.Framework
{
  public class DetectLocale : MonoBehaviour
  {
    public DetectLocale () { }

    public static string DetectLanguage ()
    {
      using (AndroidJavaClass sd = new AndroidJavaClass ("com.fentaza.util.LocaleDetector"))
        return sd.CallStatic<string> ("GetLanguage");
    }

    public static string DetectCountry ()
    {
      using (AndroidJavaClass sd = new AndroidJavaClass ("com.fentaza.util.LocaleDetector"))
        return sd.CallStatic<string> ("GetLocale");
    }
  }
}
