/*
 * Debug helper: clicking this object's collider runs the command chosen in eClickCommand on
 * AchievementManager.Instance.
 */
using UnityEngine;

public class AchievementTestObject : MonoBehaviour
{

    public enum EClickCommand
    {
        kResetAchievements,
        kGiveAchievement,
        kShowAchievements,
        kAuthUser,
        kBurstlyAd,
    }

    public EClickCommand eClickCommand = EClickCommand.kResetAchievements;

    public string sAchievement = "grp.PuzzlePro";

    void Start()
    {
    }

    void Update()
    {

        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hitInfo = new RaycastHit();
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            Transform objTransform = transform;
            bool bHit = Physics.Raycast(ray, out hitInfo, 100.0f);
            // A left click casts a ray of up to 100 units from the main camera. It acts only when
            // the closest hit is this object's own collider. kGiveAchievement uses sAchievement as
            // the identifier, and the last command does nothing.
            if (bHit == true && hitInfo.collider == collider)
            {
                Debug.Log("there you go.");
                switch (eClickCommand)
                {
                    case EClickCommand.kResetAchievements:
                        AchievementManager.Instance.ResetAchievements();
                        break;
                    case EClickCommand.kGiveAchievement:
                        AchievementManager.Instance.GiveAchievement(sAchievement);
                        break;
                    case EClickCommand.kShowAchievements:
                        AchievementManager.Instance.ShowAchievements();
                        break;
                    case EClickCommand.kAuthUser:
                        AchievementManager.Instance.AuthenticateUser();
                        break;
                    case EClickCommand.kBurstlyAd:
                        break;
                }

            }
        }
    }

    void Destroy()
    {
    }
}
