/*
 * Builds and lays out the achievements list for the menu, shows it, and syncs achievement progress
 * from the active social platform. prepareMenu creates one row per entry of the current profile's
 * achievements dictionary on its first run and reuses those rows afterwards. It fills each row's
 * text, then calls isCompleted to set icons, ticks and the grey progress overlay. Rows go in one
 * column or a two-column grid depending on GlobalGUIData's verticalInterface flag, sized from
 * screen size times the camera's orthographic size. showMenu places the container and background,
 * while LoadAchievements requests platform achievements asynchronously and
 * ProcessLoadedAchievements writes them back into the profile.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GlobalGUI;
using System.Collections.Generic;

public class achievementsMenuGUI: MonoBehaviour{

    /// <summary>
    /// praf is the row prefab instantiated once per achievement; menu_Options holds the txt_test
    /// label written when platform achievements arrive.
    /// </summary>
    public GameObject praf,menu_Options;
    public GameObject topLine_go;
    public UICamera cameraInt;
    public GameObject cont_Achievements;
    public GameObject btn_Achievements;
    public GameObject spr_back;

    List<string> list;
    /// <summary>
    /// False until prepareMenu has run once; while true, rows are taken from cont_List by index
    /// instead of being instantiated, and the panel clip rect is left as it is. init clears it.
    /// </summary>
    private bool isPrefabsInited = false;

    public void prepareMenu()
    {
        GameObject contList=this.transform.FindChild("cont_List").gameObject;
        GameObject goPrefab=null;
        GameObject goLastChild=null;
        Dictionary<string,Profile.AchievementElement> achievementsList;
        achievementsList=Profile.ProfileManager.Instance.currentProfile().getAchievementsList();
        
        achievementsList=Profile.ProfileManager.Instance.currentProfile().getAchievementsList();

        // iCount is the row index over the dictionary; iRow starts at -1 so that the first even
        // index lifts it to row 0.
        int iCount=0,iRow=-1;
        bool isChildApeared=true;
        foreach(KeyValuePair<string,Profile.AchievementElement> elem in achievementsList)
        {
            if(isPrefabsInited)
            {
                // Reuses the child at the same index, so this relies on cont_List holding the rows
                // in the dictionary's enumeration order, with at least as many children as
                // entries.
                goPrefab=this.transform.FindChild("cont_List").GetChild(iCount).gameObject;

            }else{
                goPrefab=Instantiate(praf, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                goPrefab.name=elem.Value.name;
                goPrefab.transform.parent=contList.transform;
                goPrefab.transform.localScale=new Vector3(1f, 1f, 1f);
            }
            if (GlobalGUIData.Instance.verticalInterface)
            {

                // Single column: fixed x, each row 290 units below the previous one.
                goPrefab.transform.localPosition = new Vector3(158 , -iCount*290, 0.0f); 
                
            }else
            {
                float fCameraX= -this.transform.localPosition.x;//UI Root x position
                isChildApeared=true;
                // Two columns: even indices open a new row on the left and odd ones fill its right
                // side, e.g. iCount 0, 1, 2 give row 0 left, row 0 right, then row 1 left at y
                // -310.
                if((iCount % 2) == 0 ){
                    isChildApeared=false;
                    iRow++;
                }
                
                float scale=1f;
                // Rows shrink in proportion when the scaled screen width is 2456 or less, e.g.
                // width 1228 with orthographic size 1 gives scale 0.5; wider screens keep scale 1.
                if(2456f >= Screen.width * cameraInt.GetComponent<Camera>().orthographicSize)
                {
                    scale=(Screen.width * cameraInt.GetComponent<Camera>().orthographicSize)/2456f;
                }

                if(Application.isMobilePlatform){
                    goPrefab.transform.localScale = new Vector3(scale , scale, goPrefab.transform.localScale.z); 
                }else{
                    // Off mobile platforms the x scale is 0.02 narrower than the y scale.
                    goPrefab.transform.localScale = new Vector3((scale-0.02f) , scale, goPrefab.transform.localScale.z); 
                }


                // Midpoint between the two columns: a quarter of the scaled screen width left of
                // the UI root's negated x. Columns sit 614 scaled units on either side.
                float xOffset=fCameraX - (Screen.width * cameraInt.GetComponent<Camera>().orthographicSize)/4;
                

                if(isChildApeared){
                    goPrefab.transform.localPosition = new Vector3(xOffset + 614f * scale, -iRow*310, 0.0f); 
                }else{
                    goPrefab.transform.localPosition = new Vector3(xOffset - 614f * scale, -iRow*310, 0.0f); 
                }
            }


            

            // Title and description come from the TextManager keys name and name plus _descr. The
            // description must be set before isCompleted, which finds the achievement by comparing
            // this text.
            goPrefab.transform.FindChild("txt_title").gameObject.GetComponent<UILabel>().text= TextManager.GetText(elem.Value.name);
            goPrefab.transform.FindChild("txt_description").gameObject.GetComponent<UILabel>().text= TextManager.GetText(elem.Value.name+"_descr");
            isCompleted(goPrefab);
            
            goPrefab.SetActive(true);
            // goLastChild is the first row; its collider is later stretched to cover the whole
            // list.
            if(iCount==0)
            {
                goLastChild=goPrefab;
            }

            iCount++;
        }

        // Needs at least one achievement, since goLastChild is only set on the first row. The
        // collider spans twice the scaled screen width and 310 units per entry, centred so that
        // its left edge sits at cont_List's origin and it extends downward from the row.
        goLastChild.GetComponent<BoxCollider>().size=new Vector3(Screen.width * cameraInt.GetComponent<Camera>().orthographicSize*2 ,achievementsList.Count*310, 0);
        goLastChild.GetComponent<BoxCollider>().center=new Vector3(goLastChild.GetComponent<BoxCollider>().size.x/2-goLastChild.transform.localPosition.x, -goLastChild.GetComponent<BoxCollider>().size.y/2, 0);


        UIPanel panelAchivements=contList.transform.GetComponent<UIPanel>();

        // The list starts 198 units below the top line; bottomMarg adds that offset to the scaled
        // screen height and becomes the clip height.
        float offsetStart=topLine_go.transform.localPosition.y-198;
        float bottomMarg=Screen.height * cameraInt.GetComponent<Camera>().orthographicSize+offsetStart;

        // The clip rect is set only on the first build: 1300 wide for one column, 2600 for two,
        // centred half its height below the panel.
        if(!isPrefabsInited){
            if (GlobalGUIData.Instance.verticalInterface)
            {
                panelAchivements.SetRect(-this.transform.localPosition.x, -bottomMarg/2 ,1300, (bottomMarg));
            }else
            {
                panelAchivements.SetRect(-this.transform.localPosition.x, -bottomMarg/2 ,2600, (bottomMarg));
            }
        }
        
        panelAchivements.clipOffset=Vector2.one;
        

        contList.transform.localPosition=new Vector3(contList.transform.localPosition.x, offsetStart, contList.transform.localPosition.z);
        // Scrolling is turned off when the whole list is shorter than the visible height below the
        // panel.
        if(goLastChild.GetComponent<BoxCollider>().size.y<Screen.height * cameraInt.GetComponent<Camera>().orthographicSize- Mathf.Abs(panelAchivements.transform.localPosition.y) ){
            contList.transform.GetComponent<UIScrollView>().enabled=false;
        }
        isPrefabsInited=true;

        Profile.ProfileManager.Instance.currentProfile().checkForLastAchievements();
    }


    public void LoadAchievements()
    {
        startSocialAchievs();
    }
    
    public void showMenu(bool tweenOptionBtn=true)
    {
        if(tweenOptionBtn){
            btn_Achievements.GetComponent<mainmenuClick>().startOptionAnimation(true);
        }
        // Puts the achievements container one full scaled screen width to the left and half a
        // scaled screen height up.
        cont_Achievements.transform.localPosition=new Vector3(- Screen.width*1.0f * cameraInt.GetComponent<Camera>().orthographicSize, Screen.height * cameraInt.GetComponent<Camera>().orthographicSize/2 , 0.0f);  
        if (GlobalGUIData.Instance.verticalInterface)
        {
            spr_back.transform.localPosition =new Vector3( (Screen.width/2 ) * cameraInt.GetComponent<Camera>().orthographicSize, -cont_Achievements.transform.localPosition.y, 0.0f);
        }else{
            // The horizontal layout rotates the background 90 degrees, so its width is set from
            // the camera's pixel height and its height from the pixel width, each times the
            // orthographic size.
            spr_back.transform.localRotation=Quaternion.Euler(0, 0 ,90);
            spr_back.transform.localPosition =new Vector3(0, 0, 0.0f);
            spr_back.GetComponent<UISprite>().SetDimensions((int)(cameraInt.GetComponent<Camera>().pixelHeight * cameraInt.GetComponent<Camera>().orthographicSize) , (int)(cameraInt.GetComponent<Camera>().pixelWidth * cameraInt.GetComponent<Camera>().orthographicSize) );
        }
        
    }

    private void isCompleted(GameObject goPrefab){
        // Fallback used when no achievement matches the label: not done, progress 0 of 1, empty
        // image names.
        Profile.AchievementElement ach =new Profile.AchievementElement();
        ach.isAchDone=false;
        ach.valueCurrent=0;
        ach.valueMax=1;
        ach.name=string.Empty;
        ach.imageName=string.Empty;
        

        Dictionary<string,Profile.AchievementElement> achievementsList;
        achievementsList=Profile.ProfileManager.Instance.currentProfile().getAchievementsList();

        foreach( KeyValuePair<string,Profile.AchievementElement> elem in achievementsList)
        {
            // Matches by localized description text. The first achievement whose text equals the
            // label wins, so two achievements with the same description both resolve to the first.
            if(TextManager.GetText(elem.Value.name+"_descr") == goPrefab.transform.FindChild("txt_description").gameObject.GetComponent<UILabel>().text )
            {
                ach=elem.Value;
                break;
            }
        }
        
        goPrefab.transform.FindChild("cont_Icon").FindChild("spr_iconOn").GetComponent<UISprite>().spriteName=ach.imageName;
        // The greyed icon uses the same image name with _gs appended.
        goPrefab.transform.FindChild("cont_Icon").FindChild("spr_iconOff").GetComponent<UISprite>().spriteName=ach.imageName+"_gs";
        if (ach.isAchDone)
        {
            goPrefab.transform.FindChild("cont_Icon").FindChild("spr_iconOff").gameObject.SetActive(false);
            goPrefab.transform.FindChild("cont_Icon").FindChild("spr_iconOn").gameObject.SetActive(true);
            goPrefab.transform.FindChild("cont_tick").FindChild("spr_tickOff").gameObject.SetActive(false);
            goPrefab.transform.FindChild("cont_tick").FindChild("spr_tickOn").gameObject.SetActive(true);
            goPrefab.transform.FindChild("spr_grey").gameObject.SetActive(false);
        } else
        {
            goPrefab.transform.FindChild("cont_Icon").FindChild("spr_iconOff").gameObject.SetActive(true);
            goPrefab.transform.FindChild("cont_Icon").FindChild("spr_iconOn").gameObject.SetActive(false);
            goPrefab.transform.FindChild("cont_tick").FindChild("spr_tickOff").gameObject.SetActive(true);
            goPrefab.transform.FindChild("cont_tick").FindChild("spr_tickOn").gameObject.SetActive(false);
            goPrefab.transform.FindChild("spr_grey").gameObject.SetActive(true);
            // The grey overlay's x scale follows valueCurrent over valueMax times 0.985, and its y
            // scale is fixed at 0.925.
            goPrefab.transform.FindChild("spr_grey").localScale=new Vector3((ach.valueCurrent/ach.valueMax)*0.985f, 0.925f, 1.0f);
        }
        
    }

    private void startSocialAchievs(){

        Debug.Log("LoadAchievements");

        // Asynchronous: the platform calls ProcessLoadedAchievements when loading finishes.
        Social.Active.LoadAchievements (ProcessLoadedAchievements);
        
    }

    void ProcessLoadedAchievements (IAchievement[] achievements)
    {
        Debug.Log("ProcessLoadedAchievements");
        
        // An empty result only logs, and the profile is left unchanged.
        if(achievements.Length == 0) {
            Debug.Log("Error: no achievements found");
        } else {
            Debug.Log("Got " + achievements.Length + " achievements");
            
            // The first achievement's id is written to txt_test on the options menu.
            menu_Options.transform.FindChild("txt_test").gameObject.GetComponent<UILabel>().text=achievements[0].id;
            
            for(int i = 0; i<achievements.Length; i++){
                // Completed achievements are marked done in the profile by id, and the rest get
                // the platform's percentCompleted as their current value. The button is refreshed
                // once after the loop.
                if(achievements[i].completed){
                    
                    Profile.ProfileManager.Instance.currentProfile().initAchievementFromPlatformAndroid(achievements[i].id);
                }else{
                    Profile.ProfileManager.Instance.currentProfile().AchievementSetCurrentValue( achievements[i].id,achievements[i].percentCompleted);
                }
            }
            
            
            Profile.ProfileManager.Instance.currentProfile().UpdabeBtnAchievements(string.Empty);
        }  
    }

    public void init()
    {
        // Makes the next prepareMenu instantiate rows again and set the panel clip rect.
        isPrefabsInited=false;
    }
    // Use this for initialization
    void Start () {
        // Places the background the same way as the vertical branch of showMenu.
        spr_back.transform.localPosition =new Vector3( (Screen.width/2 ) * cameraInt.GetComponent<Camera>().orthographicSize, -cont_Achievements.transform.localPosition.y, 0.0f);
    }
}
