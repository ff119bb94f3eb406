/*
 * Holds inspector settings and UnityEvent callbacks for rewarded ads, and passes a show request
 * into the game framework's event system. Awake caches the EventComponent from GameEntry, so it
 * must run before ShowAd is called. ShowAd stores the chosen 奖励名称 in a public field and at once
 * fires a 广告观看完毕事件参数 built from it, within the same call. IsReady reports false and LoadAd does
 * nothing.
 */
using UnityEngine.Events;
using UnityEngine;
using System;
using UnityGameFramework.Runtime;

public class AdManager : MonoBehaviour
{
    private bool _isAdAvailable;

    [Header("android 广告位ID,Android 平台必填")]
    public string androidAdId;
    [Header("iOS 广告位ID,iOS 平台必填")]
    public string iOSAdId;
    [Header("横屏/竖屏")]
    public ORIENTATION orientation = ORIENTATION.HORIZONTAL;
    [Header("用户ID 或者设备ID 唯一标识用户 * 必传参数")]
    public string userID;
    [Header("请求广告尺寸")]
    public Vector2Int expectedImageSize = new Vector2Int(1080, 1920);
    [Header("奖励名称")]
    public string rewardName;
    [Header("奖励数量")]
    public int rewardAmount;
    [Header("透传信息对应的Key")]
    public string mediaExtraKey;
    [Header("透传信息")]
    public string mediaExtra;
    [Header("自定义场景信息,ShowAdWithSenseInfo() 用到")]
    public string customRitScenes;
    [Header("是否弹出下载弹窗")]
    public bool isPopDownLoadWindow = false;

    //回调
    [Space]
    public UnityEvent onRewardAdLoaded = new UnityEvent();

    public UnityEvent onRewardAdCached = new UnityEvent();
    /// <summary>
    /// Unity serializes and shows only concrete, non-generic event types in the inspector, so this
    /// closed subclass carries the int and string arguments.
    /// </summary>
    [Serializable]
    public class IntStringUnityEvent : UnityEvent<int, string> { }
    public IntStringUnityEvent onLoadError = new IntStringUnityEvent();
    public UnityEvent onAdShow = new UnityEvent();
    public UnityEvent onAdClose = new UnityEvent();

    [Serializable]
    public class BoolFloatStringUnityEvent : UnityEvent<bool, float, string> { }
    public BoolFloatStringUnityEvent onRewardAdVerify = new BoolFloatStringUnityEvent();

    public UnityEvent onVideoComplete = new UnityEvent();

    public UnityEvent onVideoError = new UnityEvent();

    public UnityEvent onAdClick = new UnityEvent();
    public IntStringUnityEvent onShowFail = new IntStringUnityEvent();

    public UnityEvent onSkippedVideo = new UnityEvent();

    private EventComponent eventComponent;

    public 奖励名称 奖励名称;

    private void Awake()
    {
      // Cached once here and used by ShowAd, so calling ShowAd before Awake would throw a
      // NullReferenceException.
      eventComponent = GameEntry.GetComponent<EventComponent>();
    }

    public void LoadAd(string name = "默认") {
      
    }

    public void ShowAd(奖励名称 奖励名称 = global::奖励名称.默认奖励) {
      // Keeps only the last requested reward, replacing any earlier one, and the event below is
      // built from this stored value.
      this.奖励名称 = 奖励名称;
      eventComponent.Fire(this, 广告观看完毕事件参数.Create(this.奖励名称));
    }

    public bool IsReady()
    {
      return false;
    }

    void OnDestroy() {
    }
}
