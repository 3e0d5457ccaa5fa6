using UnityEngine;

/// <summary>
/// Power-ups earned by correct answers: each one fills the next slot of Bar_PowerUp, and the
/// power-up button shows while the answer buttons are up (it pulses as it appears).
/// </summary>
public class Manager_PowerUp : MonoBehaviour
{
    static Manager_PowerUp instance = null;
    public GameObject buttonPowerUp;
    int powerUpCount;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {
        Bar_PowerUp._instance.Clear_PowerUp_Obj();
    }

    public static void Add_PowerUp()
    {
        Bar_PowerUp.Fill_PowerUp_Obj(instance.powerUpCount);
        instance.powerUpCount++;
    }

    public static void Show_PowerUp()
    {
        instance.buttonPowerUp.SetActive(instance.powerUpCount > 0);
    }

    public static void Hide_PowerUp()
    {
        instance.buttonPowerUp.SetActive(false);
    }
}
