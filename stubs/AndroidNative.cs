// Stand-in for the Android plug-in behind ads and billing (SA.Common's singleton, AndroidAdMobController,
// AndroidInAppPurchaseManager and their types). No ad network or Google Play is reached: an ad is only
// printed, and billing answers unpaid. The answers reach the game on a later frame, as the device's do.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SA.Common.Pattern
{
    // The plug-in's service lives on one object that outlives scene loads.
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    var go = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<T>();
                }
                return instance;
            }
        }

        // Runs the device's answer on a later frame, never inside the call.
        protected void Later(Action answer) => StartCoroutine(Answer(answer));

        static IEnumerator Answer(Action answer)
        {
            yield return null;
            answer();
        }
    }
}

public class AndroidAdMobController : SA.Common.Pattern.Singleton<AndroidAdMobController>
{
    public event Action OnRewardedVideoLoaded;
    public event Action OnRewardedVideoAdClosed;
    public string adUnitId, interstitialUnitId, rewardedVideoUnitId;
    bool interstitialLoaded, rewardedVideoLoaded;

    public void Init(string id) => adUnitId = id;
    public void SetInterstisialsUnitID(string id) => interstitialUnitId = id;
    public void SetRewardedVideoAdUnitID(string id) => rewardedVideoUnitId = id;
    public void LoadInterstitialAd() => interstitialLoaded = true;

    public void ShowInterstitialAd()
    {
        if (!interstitialLoaded) return;
        interstitialLoaded = false;
        Debug.Log("Ad: an interstitial is shown");
    }

    public void LoadRewardedVideo() => Later(() =>
    {
        rewardedVideoLoaded = true;
        OnRewardedVideoLoaded?.Invoke();
    });

    // The viewer watches the video to the end and closes it.
    public void ShowRewardedVideo()
    {
        if (!rewardedVideoLoaded) return;
        rewardedVideoLoaded = false;
        Debug.Log("Ad: a rewarded video is shown");
        Later(() => OnRewardedVideoAdClosed?.Invoke());
    }
}

public class AndroidInAppPurchaseManager : SA.Common.Pattern.Singleton<AndroidInAppPurchaseManager>
{
    public static event Action<BillingResult> ActionProductPurchased, ActionProductConsumed, ActionBillingSetupFinished, ActionRetrieveProducsFinished;
    public static AndroidInAppPurchaseManager Client => Instance;
    public readonly List<GoogleProductTemplate> Products = new List<GoogleProductTemplate>();
    // Nothing is bought: the stand-in never adds a purchase.
    public readonly AndroidInventory Inventory = new AndroidInventory();

    // A new plug-in, as on a fresh start of the app, has no listeners yet.
    void Awake() => ActionProductPurchased = ActionProductConsumed = ActionBillingSetupFinished = ActionRetrieveProducsFinished = null;

    public void AddProduct(string SKU) => AddProduct(new GoogleProductTemplate { SKU = SKU });
    public void AddProduct(GoogleProductTemplate template) => Products.Add(template);
    public void Connect() => Later(() => ActionBillingSetupFinished?.Invoke(new BillingResult(BillingResult.OK, "Billing connected")));
    public void RetrieveProducDetails() => Later(() => ActionRetrieveProducsFinished?.Invoke(new BillingResult(BillingResult.OK, Products.Count + " products")));
}

public class AndroidInventory
{
    public readonly List<GooglePurchaseTemplate> Purchases = new List<GooglePurchaseTemplate>();
    public bool IsProductPurchased(string SKU) => Purchases.Exists(p => p.SKU == SKU);
}

public class BillingResult
{
    public const int OK = 0;

    public BillingResult(int response, string message, GooglePurchaseTemplate purchase = null)
    {
        Response = response;
        Message = message;
        Purchase = purchase;
    }

    public int Response { get; }
    public string Message { get; }
    public GooglePurchaseTemplate Purchase { get; }
    public bool IsSuccess => Response == OK;
}

public class GooglePurchaseTemplate
{
    public string SKU, OriginalJson;
}

public class GoogleProductTemplate
{
    public string SKU, Title, Description;
}

// The device's dialog.
public static class AndroidMessage
{
    public static void Create(string title, string message) => Debug.Log(title + ": " + message);
}
