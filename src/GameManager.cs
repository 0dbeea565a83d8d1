using UnityEngine;

/// <summary>
/// The state a round carries from scene to scene. Instance makes it on first use, on its own object
/// kept by DontDestroyOnLoad.
/// </summary>
public class GameManager : MonoBehaviour {

    private static GameManager instance;

    // The item the customer thinks of, and the customer; both are child indexes in the scenes.
    public int ThinkNmbr;
    public int ChrctrNmbr;
    public int currentaddnumber;
    public bool b_ExitDialogEnable;

    public static GameManager Instance {
        get {
            if (instance == null) {
                GameObject obj = new GameObject("GameManager");
                DontDestroyOnLoad(obj);
                instance = obj.AddComponent<GameManager>();
            }
            return instance;
        }
    }
}
