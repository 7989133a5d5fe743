/*
 * Opens a fixed external web page when startClick is called.
 */
using UnityEngine;

public class moreGamesGUI : MonoBehaviour {

    public void startClick() {
        Application.OpenURL("http://www.moregames.example/");
    }
}
