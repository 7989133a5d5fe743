/*
 * Shows a quit dialog on Escape while the main menu is active, or on a button click. dialogInited
 * blocks reopening until the dialog closes, and confirming quits the application.
 */
using UnityEngine;
using GlobalGUI;

public class btnQuitGUI : MonoBehaviour {

    private bool dialogInited;

    private void OnKey(KeyCode key)
    {
        
    }
    
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !dialogInited && GameObject.Find("UI Root").GetComponent<mainMenuRoot>().isMainMenuActiveNow)
            ShowDialog();
    }

    public void OnQuitButtonClick()
    {  
        ShowDialog();
    }
    
    private void ShowDialog()
    {
        dialogInited = true;
        CustomDialog.ShowDialogBox( OnDialogClose, Localization.Get("quitDlgTitle"), Localization.Get("quitDlgText") );
    }
	
	private void OnDialogClose(bool result)
	{
        dialogInited = false;

        if (result)
            Application.Quit();
        else
		{
		}
	}
}
