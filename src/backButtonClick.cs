/*
 * Forwards a click to hide the in-game options on m_btnOption.
 */
using UnityEngine;

public class backButtonClick: MonoBehaviour{

    public GameObject m_btnOption;

    public void click(){
        m_btnOption.transform.GetComponent<ingameOption>().hideIngameOption();
    }
}
