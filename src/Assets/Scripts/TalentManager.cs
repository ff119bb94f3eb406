/*
 * A coroutine, run through StartCoroutine, that reads the talent list tianfu.json from
 * StreamingAssets with UnityWebRequest. It carries each talent's saved isUnlock and watchNum over
 * from the ES3 key Talents, matching on hero and num. It then saves the merged list back under
 * that key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;

public class TalentManager : MonoBehaviour
{
    public static TalentManager share { get; private set; }

    private void Awake()
    {
        if (share == null)
        {
            share = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    public IEnumerator loadTalent()
    {
        string filePath = Path.Combine(Application.streamingAssetsPath, "tianfu.json");
        // The path is wrapped in a Uri so UnityWebRequest gets a file URI instead of a bare path.
        UnityWebRequest www = UnityWebRequest.Get(new Uri(filePath));
        yield return www.SendWebRequest();
        if (www.isNetworkError || www.isHttpError)
        {
            // On failure the error is only logged and the saved talents stay as they were.
            Debug.Log(www.error);
        }
        else
        {
            List<Talent> talents = JsonConvert.DeserializeObject<List<Talent>>(www.downloadHandler.text);
            if (ES3.KeyExists("Talents"))
            {
                List<Talent> temps = ES3.Load<List<Talent>>("Talents");
                foreach (Talent talent in talents)
                {
                    // A talent that is new in the JSON keeps its JSON values. Saved entries that
                    // no longer appear in the JSON are dropped, because only the JSON list is
                    // saved.
                    Talent saved = temps.Find(x => x.hero == talent.hero && x.num == talent.num);
                    if (saved != null)
                    {
                        talent.isUnlock = saved.isUnlock;
                        talent.watchNum = saved.watchNum;
                    }
                }
            }
            ES3.Save("Talents", talents);
        }
        // Reached on both the error and the success path.
        www.Dispose();
    }
}
