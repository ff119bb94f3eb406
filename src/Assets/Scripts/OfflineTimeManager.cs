/*
 * Keeps one persistent instance that saves the current local time through ES3 when the application
 * quits. On request it returns the whole minutes since that saved time. It returns 0 if no quit
 * time was saved yet, and also when the clock has gone backwards, in which case it first fires
 * 检测到时间作弊.
 */
using System;
using UnityEngine;
using UnityGameFramework.Runtime;

public class OfflineTimeManager : MonoBehaviour
{
    public static OfflineTimeManager Instance;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    public int GetOfflineTimeToInt(TimeType timeType)
    {
        if (!ES3.KeyExists("QuitTime"))
        {
            return 0;
        }

        TimeSpan offlineTime = DateTime.Now - ES3.Load<DateTime>("QuitTime");
        if (offlineTime.Ticks < 0)
        {
            GameEntry.GetComponent<EventComponent>().Fire(this, 检测到时间作弊.Create());
            return 0;
        }

        // TotalMinutes is truncated toward zero, so 90.9 minutes gives 90.
        return (int)offlineTime.TotalMinutes;
    }

    private void OnApplicationQuit()
    {
        ES3.Save("QuitTime", DateTime.Now);
    }
}
