/*
 * Manages the task labels of the task bar. init builds a pool of ten task prefabs once, and
 * setTasksList lays nine of them out in a 3 by 3 grid with localized titles and green ticks.
 * setTasksNumbersList then updates the tick or count of tasks whose title matches a key. init must
 * run first, and it needs a BoxCollider2D on the same object, whose width sets the layout.
 */
using UnityEngine;
using System.Collections.Generic;


public class TaskContainerManager : MonoBehaviour {

    public float width;
    GameObject[] taskArr;
    public void init()
    {
        width = GetComponent<BoxCollider2D>().size.x;
        // The pool is built only once; later calls only refresh width.
        if (taskArr == null)
        {
            taskArr = new GameObject[10];
            for (int i = 0; i < taskArr.Length; i++)
            {
                taskArr[i] = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/task"));
                taskArr[i].transform.parent = gameObject.transform;
                taskArr[i].SetActive(false);
                taskArr[i].layer = 8;
                taskArr[i].transform.FindChild("title_txt").GetComponent<UIWidget>().depth = 1;
            }
        }
    }

    public void setTasksNumbersList(Dictionary<string, int> dict) {
        foreach (KeyValuePair<string, int> item in dict)
            for (int i = 0; i < taskArr.Length; i++) {
                // Keys are matched against the displayed title text, so they must equal the
                // localized titles.
                if (taskArr[i].transform.FindChild("title_txt").GetComponent<UILabel>().text == item.Key) {
                    // A count of 0 shows the green tick and hides the number. A count of 1 shows
                    // an empty number label, and larger counts show the number itself.
                    if (item.Value == 0)
                    {
                        taskArr[i].transform.FindChild("tickgreen").transform.gameObject.SetActive(true);
                        taskArr[i].transform.FindChild("number_txt").transform.gameObject.SetActive(false);
                    }
                    else
                    {
                        taskArr[i].transform.FindChild("number_txt").transform.gameObject.SetActive(true);
                        if (item.Value == 1)
                        {
                            taskArr[i].transform.FindChild("number_txt").GetComponent<UILabel>().text = string.Empty;
                        }
                        else
                        {
                            taskArr[i].transform.FindChild("number_txt").GetComponent<UILabel>().text = item.Value.ToString();
                        }

                    }
                }
            }
    }

    public void setTasksList(bool[] diff_hands_in_one_game)
    {
        for (int i = 0; i < taskArr.Length; i++)
        {
            // All ten are hidden first; only nine are shown again below, so the tenth stays
            // hidden.
            taskArr[i].SetActive(false);
        }
        // Example: width 1200 and a 10-entry array give a scale of 146.4. Columns then sit at x =
        // -600, -160.8 and 278.4, and rows at y = 0, -47 and -94.
        float scale = 1.22f * width / diff_hands_in_one_game.Length;
        int taskNumber = 1;
        for (int h = 0; h < 3; h++)
        {
            for (int k = 0; k < 3; k++)
            {
                taskArr[taskNumber - 1].transform.localPosition = new Vector3(-width / 2 + 3 * scale * h, -47 * k);
                taskArr[taskNumber - 1].SetActive(true);
                taskArr[taskNumber - 1].transform.FindChild("number_txt").gameObject.SetActive(false);
                taskArr[taskNumber - 1].transform.FindChild("title_txt").GetComponent<UILabel>().text = TextManager.GetText("task_" + (taskNumber - 1));
                // The tick index runs from 1 to 9 while the titles use task_0 to task_8, so the
                // array needs at least 10 entries.
                taskArr[taskNumber - 1].transform.FindChild("tickgreen").gameObject.SetActive(diff_hands_in_one_game[taskNumber]);
                
                taskNumber++;
            }
        }
    }

}
