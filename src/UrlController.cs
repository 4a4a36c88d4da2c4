/*
 * Sends gameplay tracking events to an HTTP stats server as form posts. A static Instance is set
 * in Awake, after SetGameUser fills _postData with the fields shared by every event. Each public
 * event method builds its own dictionary, using the six level fields from commonParam where
 * needed. It copies the shared fields in with SetUseData, adds its own fields and starts the
 * PostUrl coroutine on this MonoBehaviour against "{_url}/{eventName}". The optional callback gets
 * the response text only when the request ends without error.
 */
using System;
using System.Net;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using jalvoLia;

public class UrlController : MonoBehaviour
{
    public static UrlController Instance;

    private const string URLTEST = "http://192.168.2.180:8102";
    private const string URLRELEASE = "http://game-stats.example:8202";
    /// <summary>
    /// Besides choosing the URL in SetDebug, this also gates the URL log in GetUrl.
    /// </summary>
    private bool _isDebug;

    private string _url = URLRELEASE;

    /// <summary>
    /// Holds the shared fields that SetUseData copies into every event's dictionary.
    /// </summary>
    private Dictionary<string, string> _postData = new Dictionary<string, string>();

    private void Awake()
    {
        SetGameUser();
        Instance = this;
        // Resets to the release URL on every Awake, so a SetDebug call only holds if it comes
        // after Awake.
        _url = URLRELEASE;
    }

    public void SetDebug(bool isDebug)
    {
        _isDebug = isDebug;
        if(isDebug)
        {
            _url = URLTEST;
        }
        else
        {
            _url = URLRELEASE;
        }
    }

    /// <summary>
    /// 游戏流程或打点
    /// </summary>
    public void SetGameUser()
    {
        // Clearing first drops any extra keys, leaving exactly these four shared fields.
        _postData.Clear();
        _postData["gameName"] = Application.productName;
        _postData["mac"] = SystemInfo.deviceUniqueIdentifier;
        _postData["version"] = Application.version;
        _postData["platform"] = "releaseForXiaoMi";
    }

    public string GetIP()
    {
        string hostName = Dns.GetHostName();
        IPHostEntry ipEntry = Dns.GetHostEntry(hostName);
        IPAddress[] addresses = ipEntry.AddressList;

        // Takes the second resolved address of the local host, or the only one where it resolves
        // to a single address. The order of the list depends on the system.
        return addresses[Math.Min(1, addresses.Length - 1)].ToString();
    }
    #region Game

    /// <summary>
    /// 通用
    /// </summary>
    /// <param name="curGold"></param>
    /// <param name="failedTimes"></param>
    /// <param name="speedLv"></param>
    /// <param name="fireLv"></param>
    /// <param name="lvId"></param>
    /// <returns></returns>
    private Dictionary<string, string> commonParam(string lvId, string failedTimes,
        string curGold, string speedLv, string fireLv, string totalFireValue)
    {
        return new Dictionary<string, string>
        {
            { "lvId", lvId },
            { "failedTimes", failedTimes },
            { "curGold", curGold },
            { "speedLv", speedLv },
            { "fireLv", fireLv },
            { "totalFireValue", totalFireValue}
        };
    }

    /// <summary>
    /// 用户登录
    /// </summary>
    public void LoginStart(string isFirstPlay, Action<string> action = null)
    {
        Dictionary<string, string> param = new Dictionary<string, string>();
        SetUseData(param);
        // GetIP does a DNS lookup here, synchronously and before the coroutine starts. An
        // exception from it stops the event from being sent.
        param.Add("ip", GetIP());
        param.Add("newGuide", isFirstPlay);
        param.Add("deviceName", SystemInfo.deviceModel);
        param.Add("deviceType", SystemInfo.deviceType.ToString());
        param.Add("system", SystemInfo.operatingSystem);

        string eventName = "loginStart";
        StartCoroutine(PostUrl(GetUrl(eventName), param, action));
    }

    public void LoginEnd(string isFirstPlay, Action<string> action = null)
    {
        Dictionary<string, string> param = new Dictionary<string, string>();
        SetUseData(param);
        param.Add("newGuide", isFirstPlay);
        string eventName = "loginEnd";
        StartCoroutine(PostUrl(GetUrl(eventName), param, action));
    }

    /// <summary>
    /// 游戏开始
    /// </summary>
    public void StageStart(string curGold, string failedTimes, string speedLv, string fireLv, string lvId, string totalFireValue, Action<string> action = null)
    {
        Dictionary<string, string> param = commonParam(lvId, failedTimes, curGold, speedLv, fireLv, totalFireValue);
        SetUseData(param);
        string eventName = "stageStart";
        StartCoroutine(PostUrl(GetUrl(eventName), param, action));
    }

    public void StageEnd(string curGold, string failedTimes, string speedLv, string fireLv, string lvId, string status, string path, string totalFireValue, Action<string> action = null)
    {
        Dictionary<string, string> param = commonParam(lvId, failedTimes, curGold, speedLv, fireLv, totalFireValue);
        SetUseData(param);
        param.Add("status", status);
        param.Add("path", path);
        string eventName = "stageEnd";
        StartCoroutine(PostUrl(GetUrl(eventName), param, action));
    }

    public void Upgrade(string failedTimes, string lvId, string curGold, string speedLv, string fireLv, string isVedio, string upgradeType, string totalFireValue, Action<string> action = null)
    {
        Dictionary<string, string> param = commonParam(lvId, failedTimes, curGold, speedLv, fireLv, totalFireValue);
        SetUseData(param);
        param.Add("isVedio", isVedio);
        param.Add("upgradeType", upgradeType);
        string eventName = "upgrade";
        StartCoroutine(PostUrl(GetUrl(eventName), param, action));
    }

    public void ShowVedio(string failedTimes, string lvId, string curGold, string speedLv, string fireLv, string vedioType, string path, string totalFireValue, Action<string> action = null)
    {
        Dictionary<string, string> param = commonParam(lvId, failedTimes, curGold, speedLv, fireLv, totalFireValue);
        SetUseData(param);
        param.Add("vedioType", vedioType);
        param.Add("path", path);
        string eventName = "showVedio";
        StartCoroutine(PostUrl(GetUrl(eventName), param, action));
    }

    #endregion

    #region PostData

    /// <summary>
    /// Copies with Add, so an event dictionary must not already contain gameName, mac, version or
    /// platform, or this throws on the duplicate key.
    /// </summary>
    private void SetUseData(Dictionary<string, string> data)
    {
        foreach (KeyValuePair<string, string> param in _postData)
        {
            data.Add(param.Key, param.Value);
        }
    }

    private string GetUrl(string eventName)
    {
        // For the event stageEnd the result is "{_url}/stageEnd". _url is therefore expected to
        // hold scheme, host and port with no trailing slash.
        string url = string.Format("{0}/{1}", _url, eventName);
        if (_isDebug)
        {
            Debug.Log("UrlController url : " + url);
        }
        return url;
    }

    #endregion

    #region HttpTool

    public static string GetHostIP(string domain)
    {
        domain = domain.Replace("http://", string.Empty).Replace("https://", string.Empty);
        Debug.Log(domain);
        //通过域名解析IP
        IPHostEntry hostEntry = Dns.GetHostEntry(domain);
        //创建IP节点
        IPEndPoint point = new IPEndPoint(hostEntry.AddressList[0], 0);
        return point.Address + "";
    }

    IEnumerator PostUrl(string url, Dictionary<string, string> postData, Action<string> action)
    {
        // Every dictionary entry becomes a form field; passing WWW a form makes it send a POST.
        WWWForm wwwForm = new WWWForm();
        foreach (KeyValuePair<string, string> param in postData)
        {
            wwwForm.AddField(param.Key, param.Value);
        }

        WWW www = new WWW(url, wwwForm);
        // Waits until the request finishes. A non-empty error ends the coroutine with nothing
        // logged and no callback, and a null action is skipped.
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
        }
        else
        {
            if (action != null)
            {
                action(www.text);
            }
        }
    }


    #endregion
}
