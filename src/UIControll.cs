/*
 * Drives the main menu and the level-map screen. Start restores the time scale, shows the saved
 * coin count, schedules DomoveVitri every five seconds and wires the remove-ads button to
 * UnityIap. The button handlers switch between PanelMain, Maplv and PanelShop. The map has three
 * pages, each shown as one Group, a set of hom objects and a background from listImgBg. btnPlay
 * picks the page from the saved Maxlv, the btnMap handlers step between neighbouring pages, and
 * Escape calls API.ShowFull before quitting.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class UIControll : MonoBehaviour
{
    /// <summary>
    /// Page 1 shows Group1 with hom1, page 2 shows Group2 with hom2 and hom3, and page 3 shows
    /// Group3 with hom4.
    /// </summary>
    public GameObject Maplv, PanelShop, Group1, Group2, Group3, hom1, hom2, hom3, hom4;
    /// <summary>
    /// Needs at least three sprites, since the pages use indexes 0, 1 and 2; a shorter list throws
    /// ArgumentOutOfRangeException when that page opens.
    /// </summary>
    public System.Collections.Generic.List<Sprite> listImgBg;
    /// <summary>
    /// Recomputed by DomoveVitri; nothing else in this file reads it.
    /// </summary>
    Vector3 vitri;
    public Text txtCoinMaplv;
    public GameObject PanelMain;
    public Button BtnRemoveAds;
    void Start()
    {
        // Puts the time scale back to 1 so the menu runs at normal speed, whatever value it had
        // before this scene started.
        Time.timeScale = 1;
        // The coin count comes from the "_coin" key, or 0 when nothing has been saved yet.
        txtCoinMaplv.text = PlayerPrefs.GetInt("_coin", 0) + "";
        // Runs once right away and then every 5 seconds; because the method is found by its name,
        // renaming DomoveVitri would silently stop these calls.
        InvokeRepeating("DomoveVitri", 0f, 5f);
        PanelMain.SetActive(true);

        #region Iap
        // With ads already removed, the button is only disabled; no purchase handlers or restore
        // are set up.
        if (API.IsRemoveAds)
        {
            BtnRemoveAds.interactable = false;
        }
        else
        {
            // The handlers are added with +=, so they stay on the UnityIap singleton and capture
            // this component.
            UnityIap.Instance.OnPurchasingComplete += (s) =>
            {
                if (s == UnityIap.RemoveAdsKey)
                {
                    BuyRemoveAdsComplete();
                }
            };


            // The list holds the IDs of products that have a receipt; a match with RemoveAdsKey
            // unlocks the feature.
            UnityIap.Instance.OnRestoreComplete += (list) =>
            {
                foreach (var item in list)
                {
                    if (item == UnityIap.RemoveAdsKey)
                    {
                        BuyRemoveAdsComplete();

                    }
                }
            };

            BtnRemoveAds.onClick.AddListener(delegate { UnityIap.Instance.BuyNonConsumable(UnityIap.RemoveAdsKey);});
            // If UnityIap has not finished initializing yet, this only logs a failure and restores
            // nothing.
            UnityIap.Instance.RestorePurchases();
        }
        #endregion
    }

    /// <summary>
    /// Can be reached by both a purchase and a restore; running it twice just sets the same values
    /// again.
    /// </summary>
    void BuyRemoveAdsComplete()
    {
        API.IsRemoveAds = true;

        BtnRemoveAds.interactable = false;

    }

    void DomoveVitri()
    {
        // The integer Random.Range excludes its maximum, so x moves by -50 to 49 and y by -4 to 3
        // from this object's position.
        vitri = new Vector3(transform.position.x + Random.Range(-50, 50), transform.position.y + Random.Range(-4, 4));
    }
    void Update()
    {
        // On Android the back button also arrives as Escape.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            API.ShowFull();

            Application.Quit();

        }
    }
    public void btnMoregame()
    {
        SoundManagerController.Instance.PlaySound(SoundTypes.TouchBtn);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.fishgame");
    }
    /// <summary>
    /// Page 1 to page 2, with the same layout as btnMap3_2.
    /// </summary>
    public void btnMap1_2()
    {
        SoundManagerController.Instance.PlaySound(SoundTypes.TouchBtn);
        Group2.SetActive(true);
        Group1.SetActive(false);
        Group3.SetActive(false);
        hom1.SetActive(false);
        hom2.SetActive(true);
        hom3.SetActive(true);
        hom4.SetActive(false);
        Maplv.GetComponent<Image>().sprite = listImgBg[1];
    }
    public void btnMap2_1()
    {
        SoundManagerController.Instance.PlaySound(SoundTypes.TouchBtn);
        Group2.SetActive(false);
        Group1.SetActive(true);
        Group3.SetActive(false);
        hom1.SetActive(true);
        hom2.SetActive(false);
        hom3.SetActive(false);
        hom4.SetActive(false);
        Maplv.GetComponent<Image>().sprite = listImgBg[0];
    }
    /// <summary>
    /// Page 2 to page 3.
    /// </summary>
    public void btnMap2_3()
    {
        SoundManagerController.Instance.PlaySound(SoundTypes.TouchBtn);
        Group2.SetActive(false);
        Group1.SetActive(false);
        Group3.SetActive(true);
        hom1.SetActive(false);
        hom2.SetActive(false);
        hom3.SetActive(false);
        hom4.SetActive(true);
        Maplv.GetComponent<Image>().sprite = listImgBg[2];
    }
    public void btnMap3_2()
    {
        SoundManagerController.Instance.PlaySound(SoundTypes.TouchBtn);
        Group2.SetActive(true);
        Group1.SetActive(false);
        Group3.SetActive(false);
        hom1.SetActive(false);
        hom2.SetActive(true);
        hom3.SetActive(true);
        hom4.SetActive(false);
        Maplv.GetComponent<Image>().sprite = listImgBg[1];
    }

    /// <summary>
    /// Only the map is hidden, so the page objects stay as they are until btnPlay sets them again.
    /// </summary>
    public void btnBack()
    {
        SoundManagerController.Instance.PlaySound(SoundTypes.TouchBtn);

        Maplv.SetActive(false);
        PanelMain.SetActive(true);

    }
    public void btnShop()
    {
        SoundManagerController.Instance.PlaySound(SoundTypes.TouchBtn);
        PanelShop.SetActive(true);

    }
    public void btnPlay()
    {
        SoundManagerController.Instance.PlaySound(SoundTypes.TouchBtn);
        ButtonSetting.Ins.HideSetting();
        PanelMain.SetActive(false);
        Maplv.SetActive(true);
        // Maxlv is read as a float with a default of 1. Up to 10 opens page 1, so a new player
        // starts there; 15 opens page 2 and 21 opens page 3. Each check reads the key again.
        if (PlayerPrefs.GetFloat("Maxlv", 1) <= 10)
        {
            Group1.SetActive(true);
            Group2.SetActive(false);
            Group3.SetActive(false);
            hom1.SetActive(true);
            hom2.SetActive(false);
            hom3.SetActive(false);
            hom4.SetActive(false);
            Maplv.GetComponent<Image>().sprite = listImgBg[0];
        }
        else
        {
            if (PlayerPrefs.GetFloat("Maxlv", 1) > 10 && PlayerPrefs.GetFloat("Maxlv", 1) <= 20)
            {
                Group1.SetActive(false);
                Group2.SetActive(true);
                Group3.SetActive(false);
                hom1.SetActive(false);
                hom2.SetActive(true);
                hom3.SetActive(true);
                hom4.SetActive(false);
                Maplv.GetComponent<Image>().sprite = listImgBg[1];
            }
            else
            {
                if (PlayerPrefs.GetFloat("Maxlv", 1) > 20)
                {
                    Group1.SetActive(false);
                    Group2.SetActive(false);
                    Group3.SetActive(true);
                    hom1.SetActive(false);
                    hom2.SetActive(false);
                    hom3.SetActive(false);
                    hom4.SetActive(true);
                    Maplv.GetComponent<Image>().sprite = listImgBg[2];
                }
            }
        }
    }

    public void btnLeaderBoard()
    {
        SoundManagerController.Instance.PlaySound(SoundTypes.TouchBtn);
        // Same pattern as btnAtrischment: a click sound, then a call on GPS.Ins.
        GPS.Ins.ShowLeaderboardUI();
    }
    public void btnAtrischment()
    {
        SoundManagerController.Instance.PlaySound(SoundTypes.TouchBtn);
        GPS.Ins.ShowAchievementsUI();
    }
}
