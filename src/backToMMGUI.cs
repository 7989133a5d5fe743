/*
 * Closes the current menu. Under the shared tween lock, it slides the back button up out of place
 * and plays the cont_ThreeMenus tween in reverse. Outside a game it also reverses the main-menu
 * option animation and marks the main menu active again.
 */
using UnityEngine;
using GlobalGUI;

public class backToMMGUI: MonoBehaviour{

    public GameObject cont_ThreeMenus,btn_Leaderboard;

    public void startClick(){ 
        if(StateGUI.Instance.getStateTween()) return;
        GameObject.Find("Main Camera").GetComponent<MinigameScript>().PlaySoundShowOption();
        StateGUI.Instance.lockTween("backToMMGUI");

        if(!ingameOption.getIsIngame()){
            btn_Leaderboard.GetComponent<mainmenuClick>().startOptionAnimation(false);  
        }

        TweenPosition tweenBackButPos=this.GetComponent<TweenPosition>();
        BoxCollider coll=this.GetComponent<BoxCollider>();
        // Moves up by one collider height, undoing the drop from the opening click.
        tweenBackButPos.to.Set(this.transform.localPosition.x,this.transform.localPosition.y+coll.size.y,0);
        tweenBackButPos.from.Set(this.transform.localPosition.x,this.transform.localPosition.y,0);
        tweenBackButPos.ResetToBeginning();
        tweenBackButPos.PlayForward();
             

        cont_ThreeMenus.GetComponent<TweenPosition>().PlayReverse();

        if(!ingameOption.getIsIngame()){
            GameObject.Find("UI Root").GetComponent<mainMenuRoot>().isMainMenuActiveNow=true;
        }
    }
    private void hideMenu()
    {
        gameObject.transform.parent.gameObject.SetActive(false);
    }
}
