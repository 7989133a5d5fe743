/*
 * Keeps one static leaderboard list shared by every instance, merged from Facebook and
 * non-Facebook sources, and picks a target player for the current profile to overtake.
 * setLeaderboardData swaps in one source's rows, sorts them by rank, requests user names through
 * Social.LoadUsers and raises a change event. The callback fills in nicknames and raises a
 * stop-load event. On the test path, setTestRankboardData builds leaderboard and target lists from
 * JSON, and afterLoadingLeaderboadsData ranks the targets and writes the chosen target's name and
 * place to the profile.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook.MiniJSON;
using UnityEngine.Events;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using Profile;

public class TargetRevengeManager
{
    bool uploadingScores;
    int playerRank;
    List<RankInt> cashedTargetsList; //загруженный список от сервера
    List<RankInt> casheList;//загруженный список из кэша
    /// <summary>
    /// Because the list is static, data loaded through one instance is seen by all of them.
    /// </summary>
    static List<LeaderboardElement> list;

    // - Получение мишени игрока при запуске игры:
    // 1. загружаю текущий лидерборд и список мишеней на этом лидерборде одновременно
    // 2. заполняю список мишеней(cashedTargetsList) рангами из списка лидерборда
    // 3. сравнивая счёт игрока и отсортированный список cashedTargetsList нахожу мишень = cashedTargetsList[i].rank < playerRank
    // 4. загружаю данные по мишени (имя и счёт), если имя мишени есть в списке мишеней на текущем лидерборде

    void Start()
    {
        uploadingScores = false;
    }

    public void UpdateUsers()
    {
        if (list != null)
        {
            // try load users

            List<string> usersIds = new List<string>();

            foreach (LeaderboardElement score in list)
            {
                usersIds.Add(score.UserID);
            }

            // Names arrive later through UpdateUsersCallback, which receives the profiles Social
            // could find.
            Social.LoadUsers(usersIds.ToArray(), UpdateUsersCallback);
        }
        else
        {
            Debug.Log("Leaderboard is null");
        }
    }
    public void UpdateUsersCallback(IUserProfile[] users)
    {
        for (int i = 0; i < list.Count; i++)
        {
            // Rows whose id has no returned profile keep their old nickname.
            IUserProfile user = FindUser(users, list[i].UserID);

            if (user != null)
            {
                LeaderboardElement element = list[i];
                element.UserNick = user.userName;
                // Writing the row back into its slot keeps the new nickname even if
                // LeaderboardElement is copied on read.
                list[i] = element;
            }
            else
            {
                Debug.Log("UserName not found");
            }
        }
        GameManager.Instance.EventManager.CallOnLeaderboardStopLoadEvent(new EventData("OnLeaderboardStopLoadEvent"));
    }

    IUserProfile FindUser(IUserProfile[] users, string userid)
    {
        foreach (IUserProfile user in users)
        {
            if (user.id == userid)
            {
                return user;
            }
        }
        return null;
    }

    public void setLeaderboardData(List<LeaderboardElement> arr, bool isFB)
    {
        if (list == null)
        {
            list = new List<LeaderboardElement>();
        }
        // Rows are removed back to front so RemoveAt does not shift unvisited rows past the index.
        // Only rows of the incoming source are dropped, so loading Facebook data keeps the
        // non-Facebook rows and the reverse.
        for (int i = list.Count - 1; i >= 0; i--)
        {
            if (list[i].isFB == isFB)
            {
                list.RemoveAt(i);
            }
        }
        for (int i = 0; i < arr.Count; i++)
        {
            list.Add(arr[i]);
        }

        if (list != null)
        {
            // The sort is ascending by scoreRank, so rank 1 ends up at index 0.
            list.Sort(delegate(LeaderboardElement a, LeaderboardElement b) { return a.scoreRank.CompareTo(b.scoreRank); });
        }

        UpdateUsers();


        // This event fires right after the names are requested, so listeners may see rows whose
        // nicknames are not filled yet. The stop-load event comes from the callback.
        GameManager.Instance.EventManager.CallOnLeaderboardChangeEvent(new EventData("OnLeaderboardChangeEvent"));//вызвать popup окно
        
    }

    public bool isPlayerFirstIleaderboard()
    {
        // Needs a non-empty list: a null list or zero rows throws here. The check compares the top
        // row's nickname with the profile name.
        if (list[0].UserNick == ProfileManager.Instance.currentProfile().name)
        {
            return true;
        }
        return false;
    }
    //стягиваем актуальные данные для лидерборда из профиля
    public void UpdatePlayerScoreLocal()  //отображать на месте местоположения игрока
    {
        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                // Facebook rows are matched by fbID and given FBScore, while non-Facebook rows are
                // matched by nickname and given Score.
                if ((list[i].UserID == ProfileManager.Instance.currentProfile().fbID )&& (list[i].isFB)) //если является facebook'ом и это id игрока
                {
                    LeaderboardElement element = list[i];
                    element.scoreValue = ProfileManager.Instance.currentProfile().FBScore;
                    list[i] = element;
                }
                if ((list[i].UserNick == ProfileManager.Instance.currentProfile().name) && (!list[i].isFB))
                {
                    LeaderboardElement element = list[i];
                    element.scoreValue = ProfileManager.Instance.currentProfile().Score;
                    list[i] = element;
                }
            }
        }
        
        if (list != null)
        {
            // Negating CompareTo sorts by descending scoreValue, so 300 comes before 120.
            // scoreRank is not updated, so ranks can disagree with the new order.
            list.Sort(delegate(LeaderboardElement firstObj, LeaderboardElement secondObj) { return -firstObj.scoreValue.CompareTo(secondObj.scoreValue); });
        }
        GameManager.Instance.EventManager.CallOnLeaderboardChangeEvent(new EventData("OnLeaderboardChangeEvent"));//вызвать popup окно
    }


	public List<LeaderboardElement> getLeaderboardDataLocal()
    {
        // The live static list itself is returned, so callers' changes affect it. It is null until
        // setLeaderboardData has run.
        return list;
    }

    public void clearLeaderboardData()
    {
        // Throws if no leaderboard data has been set yet.
        list.Clear();
    }

     
    void getTargetsListFromCashe()
    {
        string casheListStr = PlayerPrefs.GetString("targetsList");
        //здесь отфильтровываем данные из кэширования, сравнивая с текущими данными с сервера

        if (cashedTargetsList == null)
        {
            cashedTargetsList = new List<RankInt>();
        }
        if (casheList == null)
        {
            casheList = new List<RankInt>();
        }


        // On first run the key is missing and reads as an empty string, so nothing is filtered.
        if (casheListStr != string.Empty)
        {
            Dictionary<string, object> dictFromCashe = Json.Deserialize(casheListStr) as Dictionary<string, object>;

            IList listFromCashe=null;
            foreach (KeyValuePair<string, object> pair in dictFromCashe)
            {
                // Only the value under the last key survives the loop, and it must be an array of
                // ids.
                listFromCashe = pair.Value as IList;
            }

            // Each cached id adds at most the first matching loaded target. An item named like the
            // current player matches any id, so it can be added once per id. casheList is never
            // cleared, so repeated calls accumulate.
            foreach (object o in listFromCashe)  //перебираем кэшированный список
            {
                foreach (RankInt item in cashedTargetsList) //перебираем загруженный список
                {
                    // Ids are unboxed with (long)o, so the cached array must hold whole numbers.
                    if ((item.getTargetID() == (long)o)||(item.getTargetName()== ProfileManager.Instance.currentProfile().name))
                    {
                        Debug.Log("TR casheList.Add = " + item.getTargetID());
                        casheList.Add(item);
                        break;
                    }
                }
            }
        }
        else
        {
            Debug.Log("TR casheListStr is empty");
        }
    }
    
    void afterLoadingLeaderboadsData(List<LeaderboardElement> arrInt, int playerRankInt)
    {
        Debug.Log("TR afterLoadingLeaderboadsData");
        
        // Test data enters as non-Facebook rows, so Facebook rows already in the list are kept.
        setLeaderboardData(arrInt, false);

        getTargetsListFromCashe(); //заполняем casheList

        // - Получение мишени игрока при запуске игры:
        // 2. заполняю cashedTargetsList рангами из списка лидерборда
        for (int j = 0; j < cashedTargetsList.Count; j++)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].UserNick == cashedTargetsList[j].getOwner())
                {
                    Debug.Log("TR cashedTargetsList set rank " + list[i].UserNick + " rank= " + list[i].scoreRank);
                    // A target's rank is taken from the leaderboard row whose nickname equals its
                    // owner. Targets with no such row keep the rank they already had.
                    cashedTargetsList[j].setRank(list[i].scoreRank);
                }
            }
        }

        // Sorting by descending rank means the first rank below the player's is the nearest one
        // above them. With target ranks 7, 5, 2 and a player at rank 6, rank 5 is chosen.
        cashedTargetsList.Sort(delegate(RankInt firstObj, RankInt secondObj) { return -firstObj.getRank().CompareTo(secondObj.getRank()); });
        // 3. Сравниваю score текущего игрока со списком мишеней, и находим первую мишень, 
        // обыгрываем ее (score мишени < score игрока) 
        bool isTargetFound = false;
        for (int i = 0; i < cashedTargetsList.Count; i++)
        {
            Debug.Log("TR rank "+cashedTargetsList[i].getRank());
            // If the player was not found, playerRankInt is 0 and no positive rank passes, so the
            // fallback runs.
            if (cashedTargetsList[i].getRank() < playerRankInt)
            {
                ProfileManager.Instance.currentProfile().targetName = cashedTargetsList[i].getOwner();
                ProfileManager.Instance.currentProfile().setTargetPlace(cashedTargetsList[i].getRank());
                Debug.Log("TR targetName " + ProfileManager.Instance.currentProfile().targetName);
                isTargetFound = true;
                break;
            }
        }
        if (isTargetFound == false)//если не нашли мишень, назначаем мишенью игрока из лидерборда по рангу игрока (или пусто)
        {
            // The player above takes index playerRankInt - 2, so with rank 4 this reads list[2]. The
            // list must hold at least playerRankInt - 1 entries.
            if (playerRankInt > 1)
            {
                // Indexing by rank assumes the rank-sorted list has ranks 1..n with no gaps, which
                // the test path produces.
                ProfileManager.Instance.currentProfile().targetName = list[playerRankInt - 2].UserNick;
                ProfileManager.Instance.currentProfile().setTargetPlace(list[playerRankInt - 2].scoreRank);
                Debug.Log("TR targetName (1)" + ProfileManager.Instance.currentProfile().targetName);
            }
            else
            {
                // Only the name is cleared here; the target place keeps its previous value.
                ProfileManager.Instance.currentProfile().targetName = string.Empty;
                Debug.Log("TR targetName (2) =null");
            }
        }
    }

    public void initLeaderboardData(string jsonLeaderBoardTarget, string jsonTestTarget, string playerNameInt)
    {
        Debug.Log("TR initLeaderboardData");
        List<LeaderboardElement> arrInt = new List<LeaderboardElement>();

        // Resets the rank and upload flag before any new data arrives.
        playerRank = 0;
        uploadingScores = false;


        string leaderboardId = string.Empty;

        leaderboardId = Consts.ANDROID_LEADERBOARD;
    }

    void setTestRankboardData(string jsonTestLeaderBoard, string jsonTestTarget, string playerNameInt)
    {
        Debug.Log("TR setTestRankboardData");
        if (cashedTargetsList == null)
        {
            cashedTargetsList = new List<RankInt>();
        }

        // The leaderboard JSON is an object whose last key holds the ordered nickname array.
        Dictionary<string, object> leaderboardDict = Json.Deserialize(jsonTestLeaderBoard) as Dictionary<string, object>;

        IList leaderboardNames = null;

        foreach (KeyValuePair<string, object> pair in leaderboardDict)
        {
            leaderboardNames = pair.Value as IList;
        }
        //тестирование - вывод на лидерборд общего списка мишеней с планшета напрямую исключая текущего playerа
        List<LeaderboardElement> arrInt = new List<LeaderboardElement>();
        int rankCounter = 0;
        foreach (object nick in leaderboardNames) //getting leaderboard (with testing targets)
        {
            rankCounter++;
           
            LeaderboardElement element = new LeaderboardElement();
            element.UserNick = nick as string;
            element.scoreRank = rankCounter;
            // Scores fall by 50 per place down to 0. With 4 names, ranks 1 to 4 get 150, 100, 50
            // and 0.
            element.scoreValue = (leaderboardNames.Count - rankCounter) * 50;
            element.isFB = false;
            arrInt.Add(element);

            if (playerNameInt == nick as string)
            {
                // playerRank stays 0 if playerNameInt is not in the array.
                playerRank = rankCounter;
            }
        }

        Dictionary<string, object> targetsDict = Json.Deserialize(jsonTestTarget) as Dictionary<string, object>;

        IList targetNames = null;

        foreach (KeyValuePair<string, object> pair in targetsDict)
        {
            targetNames = pair.Value as IList;
        }

        // Every nickname except the player's becomes a target. cashedTargetsList is not cleared
        // first, so repeated calls append duplicates.
        foreach (object nick in targetNames)  //from current player in test target database
        {
            if (nick as string != playerNameInt)
            {
                RankInt target = new RankInt(nick as string);
                target.setNewTargetID(1, playerNameInt);
                cashedTargetsList.Add(target);
            }
        }

        // The rank found above is what picks the target in afterLoadingLeaderboadsData.
        afterLoadingLeaderboadsData(arrInt, playerRank);
    }
}
