using UnityEngine;

/// <summary>
/// Debug scene root: creates the card manager at start and draws a restart button.
/// </summary>
public class rootScript : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Touching Instance creates the singleton at scene start; ToString is only there to force
        // the access.
        CardManager.Instance.ToString();
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(10, 30, 100, 20), "restart"))
        {
            // Drawn and checked on every OnGUI call, in the top-left corner. restart deals by name
            // into what it hid last time, so both are shown first, as ResetMinigame does.
            GameObject.Find("GamePrefab").transform.FindChild("cards_cont").gameObject.SetActive(true);
            GameObject.Find("UI Root").transform.FindChild("tasks_cont").gameObject.SetActive(true);
            CardManager.Instance.restart(true);
        }
    }
}
