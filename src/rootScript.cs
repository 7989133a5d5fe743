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
            // Drawn and checked on every OnGUI call, in the top-left corner.
            // The board and the task list are shown before and after the restart, as ResetMinigame does:
            // the restart deals into them by name and hides them at its end.
            GameObject.Find("GamePrefab").transform.FindChild("cards_cont").gameObject.SetActive(true);
            GameObject.Find("UI Root").transform.FindChild("tasks_cont").gameObject.SetActive(true);
            CardManager.Instance.restart(true);
            GameObject.Find("GamePrefab").transform.FindChild("cards_cont").gameObject.SetActive(true);
            GameObject.Find("UI Root").transform.FindChild("tasks_cont").gameObject.SetActive(true);
        }
    }
}
