/*
 * UDID API that does no lookup: both getters return the same fixed notice string, and setOptOut
 * only logs a warning.
 */
using UnityEngine;

namespace Fentaza.Framework
{
  public class FentazaOpenUDID
  {
    public FentazaOpenUDID () { }

    public static string GetUDID ()
    {
      return "Open UDID not supported";
    }

    public static string value ()
    {
      return GetUDID ();
    }

    public static void setOptOut(bool _opt_out){
      Debug.LogWarning ("Open UDID not supported");
    }
  }
}
