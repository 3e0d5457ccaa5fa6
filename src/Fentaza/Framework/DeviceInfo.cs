/*
 * Produces a device identifier by fetching a UUID from an Android Java helper and hashing it with
 * MD5 into lowercase hex; a separate helper gathers the physical addresses of network adapters.
 */
using System;
using System.Text;
using UnityEngine;
using System.Net.NetworkInformation;
using System.Security.Cryptography;

namespace Fentaza.Framework
{
  public class DeviceInfo : MonoBehaviour
  {
    public DeviceInfo () { }

    public static string GetUniqueID ()
    {
      using (AndroidJavaClass sd = new AndroidJavaClass ("com.fentaza.util.DeviceInfo")) {
        string id = sd.CallStatic<string> ("GetUUID");
        // A null or empty UUID makes MD5Hash return null, so callers can receive null instead of a
        // hash.
        return MD5Hash(id);
      }
    }

    private static string GetMacAddress ()
    {
      NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces ();
      string sMacAddress = string.Empty;
      for (int i = 0; i < nics.Length; i++) {
        NetworkInterface adapter = nics [i];
        // Only wired Ethernet variants and Wi-Fi adapters count; the addresses of every matching
        // adapter whose description lacks "virtual" are appended with no separator, and the result
        // is empty if none match.
        if (adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet || adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet3Megabit || adapter.NetworkInterfaceType == NetworkInterfaceType.FastEthernetFx || adapter.NetworkInterfaceType == NetworkInterfaceType.FastEthernetT || adapter.NetworkInterfaceType == NetworkInterfaceType.GigabitEthernet || adapter.NetworkInterfaceType == NetworkInterfaceType.Wireless80211) {
          if (!adapter.Description.ToLower ().Contains ("virtual")) {
            sMacAddress += adapter.GetPhysicalAddress ().ToString ();
          }
        }
      }
      return sMacAddress;
    }

    private static string MD5Hash (string input)
    {
      if (input == null || String.Equals(input, string.Empty) || input.Equals(string.Empty))
      {
        return null;
      }
      MD5 md5 = MD5.Create();
      Byte[] hashBytes = UTF8Encoding.ASCII.GetBytes(input);
      Byte[] bytes = md5.ComputeHash(hashBytes);
      StringBuilder hash = new StringBuilder();
      for (int i = 0; i < bytes.Length; i++)
      {
        // Each of the 16 digest bytes becomes two lowercase hex digits, e.g. 0x0A gives "0a", so
        // the hash is always 32 characters.
        hash.Append(bytes[i].ToString("x2"));
      }
      return hash.ToString();
    }
  }
}
