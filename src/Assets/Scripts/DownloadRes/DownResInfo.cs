/*
 * Runs one row of the resource download list. On start it reads a local list file: the first line
 * is a size text and each later line is a file name. It shows the row's name, size and count, and
 * restores progress from an index saved in PlayerPrefs. The button moves the row through download,
 * pause, prize-claim and completed states. Downloading runs the IE_Down coroutine, which fetches
 * one file per run, writes it to local storage, saves the index and starts itself again for the
 * next file. The int overload of UpdateState uses the saved index and a per-row prize flag to pick
 * the state, and can ask the window to drop the row.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class DownResInfo : MonoBehaviour
{
    /// <summary>
    /// Row states; UpdateState(E_State) maps each one to the button label and to whether the button
    /// or the progress bar is shown.
    /// </summary>
    public enum E_State
    {
        Down,
        Downing,
        Pauseing,
        GetPrize,
        Complete
    }

    /// <summary>
    /// Sent to the server when the prize is claimed, and checked against the player's list of
    /// claimed prizes.
    /// </summary>
    public int resID;

    /// <summary>
    /// Used for both the list file name and every PlayerPrefs key of this row; an empty value makes
    /// Start do nothing.
    /// </summary>
    public string StrName = string.Empty;

    /// <summary>
    /// Filled from the first line of the list file and shown unchanged.
    /// </summary>
    public string StrSize = string.Empty;

    public string StrCount = string.Empty;

    /// <summary>
    /// When true, a row that reaches Complete destroys itself and is removed from the window's
    /// dictionary.
    /// </summary>
    public bool isAutoDelete;

    public UILabel LabName;

    public UILabel LabSize;

    public UILabel LabCount;

    public UILabel LabBtnName;

    public UIButton BtnDown;

    public GameObject ProgressObj;

    public UISprite ProgressSpr;

    public UILabel ProgressName;

    /// <summary>
    /// File names from the list file after its first line, downloaded in order by index.
    /// </summary>
    private List<string> clothList = new List<string>();

    private int maxCount;

    /// <summary>
    /// Base address; each file name is appended to it to form the download URL.
    /// </summary>
    private string downUrl = "http://downloads.example/mm_loyal_ext/Res/";

    private E_State curState;

    /// <summary>
    /// Index of the next file to fetch, passed to IE_Down; it starts from the saved value.
    /// </summary>
    private int curIndex;

    /// <summary>
    /// Marks that the first line has been taken as the size text, so every later line goes into
    /// clothList.
    /// </summary>
    private bool isGetSize;

    private void Start()
    {
        // Without a name there is no list file to read and no key to use, so the row stays blank.
        if (StrName == string.Empty)
        {
            return;
        }
        if (Application.isEditor)
        {
            downUrl = "http://192.168.10.34/mm_loyal_ext/Res/";
        }
        // The two special names resolve to the same path as this general rule; only their
        // displayed titles differ.
        string path = Application.persistentDataPath + "/" + StrName + ".txt";
        if (StrName == "choujiang")
        {
            path = Application.persistentDataPath + "/choujiang.txt";
            LabName.text = "抽奖资源";
        }
        else if (StrName == "huodong")
        {
            path = Application.persistentDataPath + "/huodong.txt";
            LabName.text = "活动资源";
        }
        else
        {
            LabName.text = StrName + "关服装";
        }
        StreamReader streamReader = File.OpenText(path);
        if (streamReader != null)
        {
            while (true)
            {
                string text = streamReader.ReadLine();
                if (text == null)
                {
                    break;
                }
                // For example, the lines "12MB", "a", "b" give StrSize "12MB" and two entries in
                // clothList.
                if (!isGetSize)
                {
                    isGetSize = true;
                    StrSize = text;
                }
                else
                {
                    clothList.Add(text);
                }
            }
            streamReader.Close();
        }
        maxCount = clothList.Count;
        StrCount = maxCount.ToString();
        LabSize.text = StrSize;
        LabCount.text = StrCount + "件新服装";
        // The saved progress value; a missing key reads as 0, so a new row starts at the first
        // file.
        int downState = PlayerPrefs.GetInt(StrName + CommonData.dwonResKey);
        curIndex = downState;
        // The int overload turns the index into a state; for example, 5 of 5 files with the prize
        // flag at 0 gives GetPrize.
        UpdateState(curIndex);
        BtnDown.SetClickEvent(DownEvent);
    }

    /// <summary>
    /// Button handler whose action depends on curState; Downing and Complete have no case, because
    /// the button is hidden or disabled in those states.
    /// </summary>
    private void DownEvent(object obj)
    {
        switch (curState)
        {
            case E_State.Down:
            case E_State.Pauseing:
                // On local-area reachability the download starts at once; otherwise a two-button
                // prompt appears, and its confirm calls the parameterless DownEvent.
                if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
                {
                    curState = E_State.Downing;
                    UpdateState(curState);
                    StartCoroutine("IE_Down", curIndex);
                }
                else
                {
                    CueWindow.GetInit().Open("下载此资源包需要消耗流量，建议在WIFI环境下下载，是否需要现在下载？", E_CueType.TwoButton, DownEvent);
                }
                break;
            case E_State.GetPrize:
                // The server has already recorded this claim, so the local prize flag is set and
                // the row can move to Complete.
                if (Singleton<PlayerHelper>.InStance().mResprizes.Contains(resID))
                {
                    CueWindow.GetInit().Open("你已经领取过奖励了，不要贪心哦~", E_CueType.OneButton, null);
                    PlayerPrefs.SetInt(StrName + "GetPrize" + CommonData.dwonResKey, 1);
                    PlayerPrefs.Save();
                    // Reading the index again lets UpdateState(int) choose Complete now that the
                    // flag is 1, which also removes rows with isAutoDelete.
                    int downState = PlayerPrefs.GetInt(StrName + CommonData.dwonResKey);
                    UpdateState(downState);
                }
                else
                {
                    CSAskUpdatePrize cSAskUpdatePrize = new CSAskUpdatePrize();
                    cSAskUpdatePrize.resid = resID;
                    // The callback runs when the response arrives; the row stays in GetPrize until
                    // then.
                    UnityHttpHelper.InStance().Post(cSAskUpdatePrize, 10000, delegate (JObject resp)
                    {
                        int num = (int)resp["result"];
                        // A result of 2 grants the prize: "prize" is a JSON array of {type, param}
                        // items, and each one is added to the player and shown.
                        if (num == 2)
                        {
                            JArray jArray = JArray.Parse(resp["prize"].ToString());
                            for (int i = 0; i < jArray.Count; i++)
                            {
                                ItemDesc itemDesc = new ItemDesc();
                                itemDesc.type = (int)jArray[i]["type"];
                                itemDesc.param = (int)jArray[i]["param"];
                                Singleton<PlayerHelper>.InStance().AddItem(itemDesc);
                                GameData.ShowItemGet(itemDesc);
                            }
                            PlayerPrefs.SetInt(StrName + "GetPrize" + CommonData.dwonResKey, 1);
                            PlayerPrefs.Save();
                            int downState2 = PlayerPrefs.GetInt(StrName + CommonData.dwonResKey);
                            UpdateState(downState2);
                        }
                        else
                        {
                            CueWindow.GetInit().Open("领取奖励失败~", E_CueType.OneButton, null);
                        }
                    });
                }
                break;
        }
    }

    /// <summary>
    /// Confirm action of the metered-data prompt; it sets the window's isForce so the periodic
    /// network check stops pausing rows.
    /// </summary>
    private void DownEvent()
    {
        DownResWindow.GetInit().isForce = true;
        StartDownload();
    }

    /// <summary>
    /// Starts only when the saved index is below maxCount, and resumes from curIndex. It is also
    /// the retry callback after a failed file.
    /// </summary>
    public void StartDownload()
    {
        int num = PlayerPrefs.GetInt(StrName + CommonData.dwonResKey);
        if (num < maxCount)
        {
            curState = E_State.Downing;
            UpdateState(curState);
            StartCoroutine("IE_Down", curIndex);
        }
    }

    /// <summary>
    /// StopCoroutine with a string stops only coroutines started by that string, which is why
    /// IE_Down is always started by name.
    /// </summary>
    public void PauseDownload()
    {
        if (curState == E_State.Downing)
        {
            curState = E_State.Pauseing;
            UpdateState(curState);
            StopCoroutine("IE_Down");
        }
    }

    /// <summary>
    /// Only paused rows resume, so the window's confirm does not start rows that were never
    /// started.
    /// </summary>
    public void ReStartDownload()
    {
        if (curState == E_State.Pauseing)
        {
            StartDownload();
        }
    }

    /// <summary>
    /// Stops the coroutine in any state, but only a Downing row is set back to Down; a paused row
    /// keeps its Pauseing state.
    /// </summary>
    public void StopDownload()
    {
        StopCoroutine("IE_Down");
        if (curState == E_State.Downing)
        {
            curState = E_State.Down;
            UpdateState(curState);
            StopCoroutine("IE_Down");
        }
    }

    /// <summary>
    /// The button is re-enabled on every call, so only Complete leaves it disabled.
    /// </summary>
    private void UpdateState(E_State state)
    {
        BtnDown.isEnabled = true;
        switch (state)
        {
            case E_State.Down:
                ProgressObj.SetActive(false);
                BtnDown.gameObject.SetActive(true);
                BtnDown.defaultColor = Color.white;
                LabBtnName.text = "下载";
                break;
            case E_State.Downing:
                ProgressObj.SetActive(true);
                BtnDown.gameObject.SetActive(false);
                LabBtnName.text = "下载中";
                break;
            case E_State.Pauseing:
                ProgressObj.SetActive(false);
                BtnDown.gameObject.SetActive(true);
                BtnDown.defaultColor = Color.white;
                LabBtnName.text = "已暂停";
                break;
            case E_State.GetPrize:
                ProgressObj.SetActive(false);
                BtnDown.gameObject.SetActive(true);
                BtnDown.defaultColor = Color.white;
                LabBtnName.text = "领取奖励";
                break;
            case E_State.Complete:
                BtnDown.isEnabled = false;
                ProgressObj.SetActive(false);
                BtnDown.gameObject.SetActive(true);
                LabBtnName.text = "已完成";
                break;
        }
    }

    /// <summary>
    /// Picks the state from a file index. Below maxCount the row is Down and its prize flag is
    /// reset; otherwise the prize flag chooses GetPrize or Complete.
    /// </summary>
    private void UpdateState(int downState)
    {
        if (downState < maxCount)
        {
            curState = E_State.Down;
            // Resetting the flag means that finishing the download later lands in GetPrize rather
            // than Complete.
            PlayerPrefs.SetInt(StrName + "GetPrize" + CommonData.dwonResKey, 0);
            PlayerPrefs.Save();
        }
        else
        {
            // Records that this row has reached the end of its list.
            PlayerPrefs.SetInt(StrName + "isEnter" + CommonData.dwonResKey, 1);
            int @int = PlayerPrefs.GetInt(StrName + "GetPrize" + CommonData.dwonResKey);
            if (@int == 0)
            {
                curState = E_State.GetPrize;
            }
            else
            {
                curState = E_State.Complete;
                if (isAutoDelete)
                {
                    // Unity defers Destroy to the end of the frame, so the window call below still
                    // runs on a live object.
                    UnityEngine.Object.Destroy(base.gameObject);
                    DownResWindow.GetInit().DeleteLevelInfo(StrName);
                }
            }
        }
        // Applies the label and visibility for the state chosen above.
        UpdateState(curState);
    }

    /// <summary>
    /// Downloads the file at index, then chains a new run for the next index, or finishes the row
    /// after the last file.
    /// </summary>
    private IEnumerator IE_Down(int index)
    {
        WWW www = null;
        string strPath = string.Empty;
        string name = clothList[index];
        string path = downUrl + name;
        // On iPhone files go to the temporary cache path; on other platforms they go to persistent
        // data.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            strPath = Application.temporaryCachePath + "/" + name;
        }
        else
        {
            strPath = Application.persistentDataPath + "/" + name;
        }
        ProgressName.text = "下载中：" + (index + 1) + "/" + maxCount;
        // The bar scales to 195 units by files begun; for example, index 2 of 8 gives 195 * 3 / 8
        // = 73.
        ProgressSpr.width = (int)(195f * ((float)(index + 1) / (float)maxCount));
        www = new WWW(path);
        yield return www;
        if (www.error != null)
        {
            // Sets the row back to Down and offers a retry; the retry calls StartDownload, which
            // resumes from curIndex.
            StopDownload();
            CueWindow.GetInit().Open("下载资源出现异常，是否重试!", E_CueType.TwoButton, StartDownload);
            yield break;
        }
        File.WriteAllBytes(strPath, www.bytes);
        // Only the bytes on disk are kept, so any bundle the response produced is unloaded, along
        // with its assets.
        if (www.assetBundle != null)
        {
            www.assetBundle.Unload(true);
        }
        else
        {
            try
            {
                www.Dispose();
            }
            catch (Exception ex)
            {
                Debug.Log(ex.ToString());
            }
        }
        StopCoroutine("IE_Down");
        // Saves the index just finished; after the last file, maxCount is written instead.
        PlayerPrefs.SetInt(StrName + CommonData.dwonResKey, index);
        PlayerPrefs.Save();
        index++;
        curIndex = index;
        // Each file runs in a fresh coroutine started under the same name, so PauseDownload and
        // StopDownload can still reach it.
        if (index < maxCount)
        {
            StartCoroutine("IE_Down", index);
            yield break;
        }
        ProgressObj.SetActive(false);
        BtnDown.gameObject.SetActive(true);
        // Saving maxCount makes UpdateState(int) choose GetPrize or Complete instead of Down.
        PlayerPrefs.SetInt(StrName + CommonData.dwonResKey, maxCount);
        PlayerPrefs.Save();
        int downState = PlayerPrefs.GetInt(StrName + CommonData.dwonResKey);
        UpdateState(downState);
    }
}
