/*
 * Opens the achievements menu. After its checks and a tween lock, it slides the back button in and
 * builds the achievements list. Then, after a short delay, it slides cont_ThreeMenus right by one
 * scaled screen width. completeMenuTween releases the lock.
 */
using UnityEngine;
using GlobalGUI;

public class achievmentMenuClickGUI: MonoBehaviour{

    public GameObject AchievementsMenu,cont_ThreeMenus,btn_back,btn_Option;
    private bool isInited=false;

    public UICamera cameraInt;

    public void startClickFromInGameOption()
    {
        // Delayed by 0.2 seconds, and skips the option-button animation.
        Invoke("startClickFromInGameOptionInt",0.2f);
    }
    private void startClickFromInGameOptionInt()
    {
        startClickInt(false);
    }
    public void startClick()
    {
        startClickInt(true);
    }
    private void PlaySoundShowOptionInt()
    {
        GameObject.Find("Main Camera").GetComponent<MinigameScript>().PlaySoundShowOption();
    }
    public void startClickInt(bool tweenOptionBtn){ 
        // Ignored while options are disabled or another menu tween holds the lock.
        if(!option.isEnabledButton || StateGUI.Instance.getStateTween()) return;
        
        GameObject.Find("Main Camera").GetComponent<MinigameScript>().PlaySoundClick();
        Invoke("PlaySoundShowOptionInt",0.3f);

        StateGUI.Instance.lockTween("achievmentMenuClickGUI");
        TweenPosition tweenBackButPos=btn_back.GetComponent<TweenPosition>();
        BoxCollider coll=btn_back.GetComponent<BoxCollider>();
        // The back button goes to the top-left corner, inset by half its collider size; the tween
        // drops it from one collider height higher into that spot.
        btn_back.transform.localPosition=new Vector3(- Screen.width*0.5f * cameraInt.GetComponent<Camera>().orthographicSize+coll.size.x/2, Screen.height/2 * cameraInt.GetComponent<Camera>().orthographicSize-coll.size.y/2, 0.0f);
        tweenBackButPos.from.Set(btn_back.transform.localPosition.x,btn_back.transform.localPosition.y+coll.size.y,0);
        tweenBackButPos.to.Set(btn_back.transform.localPosition.x,btn_back.transform.localPosition.y,0);
        tweenBackButPos.ResetToBeginning();
        tweenBackButPos.PlayForward();
        btn_back.SetActive(true);


        AchievementsMenu.GetComponent<achievementsMenuGUI>().prepareMenu();
        showMenu(tweenOptionBtn);
        cont_ThreeMenus.transform.localPosition=new Vector3(0, 0 , 0.0f);    
        // Read before from and to are overwritten: equal x values mean the tween was never set up,
        // so it is reset to its start.
        isInited=!(cont_ThreeMenus.GetComponent<TweenPosition>().from.x == cont_ThreeMenus.GetComponent<TweenPosition>().to.x);
        cont_ThreeMenus.GetComponent<TweenPosition>().from=new Vector3(cont_ThreeMenus.transform.localPosition.x, cont_ThreeMenus.transform.localPosition.y , 0);  
        cont_ThreeMenus.GetComponent<TweenPosition>().to=new Vector3(cont_ThreeMenus.transform.localPosition.x+Screen.width * cameraInt.GetComponent<Camera>().orthographicSize , cont_ThreeMenus.transform.localPosition.y, 0);  
        if(!isInited){
            cont_ThreeMenus.GetComponent<TweenPosition>().ResetToBeginning();
            isInited=true;
        } 
        
        Invoke("playMenuAnimation",0.1f);
 
        // Clearing this flag makes btnQuitGUI ignore Escape while this menu is open.
        GameObject.Find("UI Root").GetComponent<mainMenuRoot>().isMainMenuActiveNow=false;

    }
    private void playMenuAnimation()
    {
        cont_ThreeMenus.GetComponent<TweenPosition>().PlayForward();
    }
    public void completeMenuTween(){
        StateGUI.Instance.completeTween();
    }
    private void showMenu(bool tweenOptionBtn){
        AchievementsMenu.GetComponent<achievementsMenuGUI>().showMenu(tweenOptionBtn);
    }
}
