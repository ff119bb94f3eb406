/*
 * On Start, shows a random tip and additively loads build scene 1. Once that load finishes, it
 * makes UIScene the active scene and unloads LoadScene.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityGameFramework.Runtime;
using static DoSomeThRate;

public class LoadScene : MonoBehaviour
{
    private float scalex, scaley;
    private string[] tips = {"武力增加作战时的暴击率","智力增加作战时的闪避率","声望增加每年和每季的收入","声望增加副将自荐概率","统帅增加征兵数",
    "枪兵克制骑兵，骑兵克制戟兵，戟兵克制枪兵，弩兵自带闪避",
    "你每击败一名敌军都将获得一次战利品","击败敌军的战利品中大概率能找到丹药","收降了副将不仅能拥有副将的技能，还可以增加战力",
    };
    public Text tipsTextField;

    void Awake(){

    }

    void Start()
    {
        loadStartView();
        StartCoroutine(Load());
    }

    IEnumerator Load()
    {
        yield return SceneManager.LoadSceneAsync(1, LoadSceneMode.Additive);
        // This runs only after the yield, because a scene cannot be made active until it has
        // finished loading.
        SceneManager.SetActiveScene(SceneManager.GetSceneByName("UIScene"));
        SceneManager.UnloadSceneAsync("LoadScene");
    }

    private void loadStartView()
    {
        // The integer Range excludes its maximum, so every tip index from 0 to Length − 1 can be
        // picked.
        tipsTextField.text = tips[UnityEngine.Random.Range(0,tips.Length)];
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
