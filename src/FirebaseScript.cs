using UnityEngine;

public class FirebaseScript : MonoBehaviour
{
    /// <summary>
    /// Pushes the entry under "contests" in the database root. Without a ready database nothing is
    /// written and the form shows an error.
    /// </summary>
    public static void WriteNewContest(Contest contest, EnterContest enterContest)
    {
        if (FirebaseManager.Instance && FirebaseManager.Instance.IsReady)
        {
            FirebaseManager.Instance.Root.Child("contests").Push().SetRawJsonValueAsync(JsonUtility.ToJson(contest));
            PlayerPrefs.SetInt("Contest", 1);
            enterContest.Clear();
            enterContest.PumpMessage("Thank you for entering the contest!", true);
        }
        else
        {
            enterContest.PumpMessage("The contest is not available now, please try again later.", false);
        }
    }
}
