using UnityEngine;
using Fentaza.Framework;

/// <summary>
/// Tells the player, through a native notification, when the hearts are full again while the app
/// is away; TimeManager schedules it on pause or quit and cancels it on resume.
/// </summary>
public class LocalNotifications : MonoBehaviour
{
    public static LocalNotifications instance = null;

    const int heartNotificationId = 1;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void CallLocalNotifications(float secondsFromNow)
    {
        FentazaSDK.Notification.CreateNativeNotification(heartNotificationId, "Nyawa sudah penuh!",
            "Ayo main lagi dan jawab soal-soal baru.", null, true, true, true, secondsFromNow);
    }

    public void CancelNotif()
    {
        FentazaSDK.Notification.CancelScheduledNativeNotification(heartNotificationId);
    }
}
