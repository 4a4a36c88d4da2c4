/*
 * Wraps the Umeng analytics calls used by the game: counted events, events with a label or with
 * key/value attributes, valued events, and level start, finish and fail. The constructor starts
 * the analytics session and then sets logging. Each method forwards to Umeng first and writes a
 * Unity console line afterwards only while IsDebug is true. Attribute events take strings such as
 * "key@value" together with the separator char, and turn them into a dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

public class UmSdk
{
    /// <summary>
    /// Set only by SetDebugLog; it gates the console line of every method and matches the Umeng log
    /// switch.
    /// </summary>
    public bool IsDebug;

    public UmSdk(bool isDebug)
    {
        if (isDebug)
        {
            Debug.Log("untiy um init :");
        }
        // Start runs before SetDebugLog, so the log switch is applied to a session that has
        // already started. The init line above depends on the constructor argument, because
        // IsDebug is not set yet.
        Umeng.Analytics.Start();
        SetDebugLog(isDebug);
    }

    public void SetDebugLog(bool islog)
    {
        IsDebug = islog;

        Umeng.Analytics.SetLogEnabled(islog);
    }

    /// <summary>
    /// 统计方法
    /// </summary>
    /// <param name="eventID"></param>
    public void OnEvent(string eventID)
    {
        Umeng.Analytics.Event(eventID);
        if(IsDebug)
        {
            Debug.Log("unity um OnEvent：" + eventID);
        }
    }

    public void OnEvent(string eventID, string label)
    {
        Umeng.Analytics.Event(eventID, label);
        if (IsDebug)
        {
            Debug.Log("unity um OnEvent：" + eventID + " label：" + label);
        }
    }

    /// <summary>
    /// 自定义事件,数量统计.
    /// </summary>
    /// <param name="eventID">Event ID.</param>
    /// <param name="args">Arguments.</param>
    /// <param name="splitChar">Split char.</param>
    public void OnEvent(string eventID, string[] args, char splitChar)
    {
        // Only entries that split into exactly two parts become attributes. With splitChar '@',
        // "level@3" adds level=3, while "noSep" (one part) and "a@b@c" (three parts) are skipped
        // silently. A repeated key makes Dictionary.Add throw, so the event is not sent, and a
        // null args throws at args.Length.
        Dictionary<string, string> dic = new Dictionary<string, string>();
        string[] msg;
        for (int i = 0; i < args.Length; i++)
        {
            msg = args[i].Split(splitChar);
            if (msg.Length == 2)
            {
                dic.Add(msg[0], msg[1]);
            }
        }
        Umeng.Analytics.Event(eventID, dic);

        if (IsDebug)
        {
            // The log lists every raw entry, skipped ones included, each followed by "##", for
            // example "level@3##bad##".
            string msgStr = string.Empty;
            for (int i = 0; i < args.Length; i++)
            {
                msgStr += args[i] + "##";
            }

            Debug.Log("unity um OnEvent：" + eventID + " args：" + msgStr);
        }
    }

    /// <summary>
    /// 自定义事件,数值统计.
    /// </summary>
    /// <param name="eventID">Event ID.</param>
    /// <param name="args">Arguments.</param>
    /// <param name="splitChar">Split char.</param>
    /// <param name="value">Value.</param>
    public void OnEventValue(string eventID, string[] args, char splitChar, int value)
    {
        // Builds the attributes the same way as the counted overload above; value goes to Umeng as
        // a separate number.
        Dictionary<string, string> dic = new Dictionary<string, string>();
        string[] msg;
        for (int i = 0; i < args.Length; i++)
        {
            msg = args[i].Split(splitChar);
            if (msg.Length == 2)
            {
                dic.Add(msg[0], msg[1]);
            }
        }
        Umeng.Analytics.Event(eventID, dic, value);

        if (IsDebug)
        {
            string msgStr = string.Empty;
            for (int i = 0; i < args.Length; i++)
            {
                msgStr += args[i] + "##";
            }

            Debug.Log("unity um OnEvent：" + eventID + " args：" + msgStr + " value：" + value);
        }
    }

    /// <summary>
    /// 进入关卡
    /// </summary>
    /// <param name="levelID"></param>
    public void StartLevel(string levelID)
    {
        Umeng.GA.StartLevel(levelID);
        if (IsDebug)
        {
            Debug.Log("unity um StartLevel：" + levelID);
        }
    }

    /// <summary>
    /// 完成关卡
    /// </summary>
    /// <param name="levelID"></param>
    public void FinishLevel(string levelID)
    {
        Umeng.GA.FinishLevel(levelID);
        if (IsDebug)
        {
            Debug.Log("unity um FinishLevel：" + levelID);
        }
    }

    /// <summary>
    /// 失败关卡
    /// </summary>
    /// <param name="levelID"></param>
    public void FailLevel(string levelID)
    {
        Umeng.GA.FailLevel(levelID);
        if (IsDebug)
        {
            Debug.Log("unity um FailLevel：" + levelID);
        }
    }
}
