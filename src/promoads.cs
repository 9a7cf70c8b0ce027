using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Interstitial ad holder. It is skipped once the no-ads key exists, and otherwise a single
/// instance survives scene loads.
/// </summary>
public class promoads : MonoBehaviour
{
    public static promoads ad;

    //ID quảng cáo intersitial
    public string AdmobInterstitialID;

    //khai báo biến cho gói quảng cáo Build
    private AdRequest request;
    //Khai báo biến để phát video quảng cáo
    private InterstitialAd interstitial;

    // Awake luôn thực thi đầu tiên
    private void Awake()
    {
        // đã mua gói bỏ quảng cáo thì ko hiện quảng cáo
        if (PlayerPrefs.HasKey("noads"))
        {
            // Destroy takes effect at the end of the frame, so the rest of Awake still runs on
            // this object.
            Destroy(gameObject);
        }

        if(ad == null)
        {
            //không phá hủy khi chuyển sang scene khác
            DontDestroyOnLoad(gameObject);
            ad = this;
        }
        else if(ad != this)
        {
            // Copies created when the scene reloads remove themselves.
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        //khởi tạo quảng cáo
        MobileAds.Initialize("YOUR_ADMOB_APP_ID");

        //load video quảng cáo dạng intersitial
        LoadIntersitalAd();
    }

    //Load video quảng cáo dạng intersitial
    private void LoadIntersitalAd()
    {
        // The ad this one replaces releases its native object first.
        if (interstitial != null)
        {
            interstitial.Destroy();
        }
        //ID quảng cáo
        interstitial = new InterstitialAd(AdmobInterstitialID);
        //gói quảng cáo
        request = new AdRequest.Builder().AddExtra("npa", "1").AddExtra("max_ad_content_rating", "G").Build();
        //Tải video quảng cáo
        interstitial.LoadAd(request);
    }

    public void ShowAds()
    {
        //Nếu video quảng cáo đã tải xong thì hiển thị
        if (interstitial.IsLoaded())
        {
            //hiển thị quảng cáo
            interstitial.Show();
        }
        else
        {
            // When nothing is ready, this call shows nothing and starts a fresh non-personalized,
            // G-rated request for a later call.
            LoadIntersitalAd();
        }
    }
}
