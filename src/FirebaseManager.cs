/*
 * Keeps one persistent Firebase access point: the first instance survives scene loads and any
 * later copy destroys its own GameObject. Start runs the Firebase dependency check asynchronously.
 * When the check reports Available, the default app and database root are stored and IsReady
 * becomes true; otherwise IsReady is false and the status is logged as an error.
 */
using System.Threading.Tasks;
using UnityEngine;
using Firebase;
using Firebase.Database;

public class FirebaseManager : MonoBehaviour
{
    public static FirebaseManager Instance = null;

    FirebaseApp app;
    DatabaseReference root;
    string databaseUrl = "https://sample-ar-dev.firebaseio.example/";

    public FirebaseApp App
    {
        get { return app; }
    }

    public DatabaseReference Root
    {
        get { return root; }
    }

    /// <summary>
    /// Check this before using Root or App; both stay null until the dependency check succeeds.
    /// </summary>
    public bool IsReady { get; set; }

    void Awake()
    {
        if (Instance)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    void Start()
    {
        Init();
    }

    /// <summary>
    /// Checks the firebase dependencies and prepares the database root.
    /// </summary>
    public void Init()
    {
        FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith((Task<DependencyStatus> task) =>
        {
            // The continuation runs only after the check finishes, so reading Result here does not
            // block waiting for it.
            DependencyStatus dependencyStatus = task.Result;
            if (dependencyStatus == DependencyStatus.Available)
            {
                app = FirebaseApp.DefaultInstance;
                root = FirebaseDatabase.DefaultInstance.RootReference;
                IsReady = true;
                Debug.Log("Firebase is ready to use here. | IsReady: " + IsReady);
            }
            else
            {
                IsReady = false;
                Debug.LogError(string.Format("Could not resolve all Firebase dependencies: {0}", dependencyStatus));
                Debug.Log("Firebase is not ready to use here. | IsReady: " + IsReady);
            }
        });
    }
}
