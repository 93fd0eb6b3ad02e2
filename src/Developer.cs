using UnityEngine;

public class Developer : MonoBehaviour
{
    /// <summary>
    /// Deletes all the prefs.
    /// </summary>
    [ContextMenu("Clear Cache")]
    public void ClearCache()
    {
        // This also removes the "Contest" pref, so the contest form opens again.
        PlayerPrefs.DeleteAll();
        Debug.Log("Memory Cleared!");
    }
}
