/*
 * Runs a settings menu whose buttons fly out from a shared zero anchored position and collapse
 * back into it. It also applies the saved music, sound and control-mode choices. Awake records
 * where each button was placed and collapses it. ShowSetting and HideSetting then tween between
 * those positions and zero, and btnSetting picks between them using the setting flag. The toggle
 * handlers flip PlayerPrefs integers and swap button sprites; the mode handler also pushes the
 * chosen mode into Game_PlayerControl when an instance exists. Start and Chonkieudichuyen share
 * one rule: mode 0 highlights ButtonMode1 and hides CanvasMode2.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using Facebook.Unity;


public class ButtonSetting : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so with several instances only the one that ran Awake last is reachable here.
    /// </summary>
    public static ButtonSetting Ins;
    public RectTransform ShareFace, MoreGame, Rect_Sound, Rect_Music,Rect_ModeTouch;
    bool setting = false;
    /// <summary>
    /// Open positions captured in SetAnchorPos. ShowSetting tweens back to these, so moving a
    /// button in the editor changes where it opens.
    /// </summary>
    Vector3 rect_shareface, rect_moregame, rect_soundgame, rect_musicgame;
    Vector3 rect_modetouch;
    /// <summary>
    /// listImage holds the music button's sprites and listImage2 the sound button's. Index 0 is
    /// shown when the saved flag is 1, index 1 when it is 0.
    /// </summary>
    public List<Sprite> listImage,listImage2;
    public RectTransform PanelTouch;
    public Image ButtonMode1, ButtonMode2;
    /// <summary>
    /// Awake runs before OnEnable, so the placed positions are stored before HideSetting starts any
    /// tween.
    /// </summary>
    void Awake()
    {
        Ins = this;
        SetAnchorPos();
       
    }
    
    void OnEnable()
    {
        // Each time the menu object is enabled it starts collapsing, so the buttons are never
        // shown spread out when the screen reopens.
        HideSetting();
    }

    void Start()
    {
        // A bgMusic value of 1 means stopped, here and in btnBgMusic. A missing key reads as 0, so
        // music plays on first launch.
        if (PlayerPrefs.GetInt("bgMusic", 0) == 1)
        {
            SoundManagerController.Instance.StopBackgroundSound();
            Rect_Music.GetComponent<Image>().sprite = listImage[0];
        }
        else
        {
            SoundManagerController.Instance.PlayBackgroundSound();
            Rect_Music.GetComponent<Image>().sprite = listImage[1];
        }
        // Only the sprite follows the Sound flag here; nothing in this class plays or mutes
        // anything by it.
        if (PlayerPrefs.GetInt("Sound", 0) == 1)
        {
            Rect_Sound.GetComponent<Image>().sprite = listImage2[0];
        }
        else
        {
            Rect_Sound.GetComponent<Image>().sprite = listImage2[1];
        }

        // Any nonzero saved mode takes the else branch, e.g. 1 or 2 both highlight ButtonMode2 and
        // show CanvasMode2.
        if (PlayerPrefs.GetInt("Chonkieuchoi", 0) == 0)
        {
            ButtonMode1.color = Color.white;
            ButtonMode2.color = Color.gray;
            if (Game_PlayerControl.Instance != null)
            {
                Game_PlayerControl.Instance.CanvasMode2.SetActive(false);
            }
        }
        else
        {
            ButtonMode2.color = Color.white;
            ButtonMode1.color = Color.gray;
            if (Game_PlayerControl.Instance != null)
            {
                Game_PlayerControl.Instance.CanvasMode2.SetActive(true);
            }
        }
    }
    
    void SetAnchorPos()
    {
        setting = false;
        rect_shareface =  ShareFace.anchoredPosition;
        rect_moregame =  MoreGame.anchoredPosition;
        rect_musicgame = Rect_Music.anchoredPosition;
        rect_soundgame = Rect_Sound.anchoredPosition;
        rect_modetouch = Rect_ModeTouch.anchoredPosition;
        // Zero position and zero scale leave the buttons invisible at the shared origin until
        // ShowSetting runs.
        ShareFace.anchoredPosition = Vector3.zero;
        ShareFace.localScale = Vector3.zero;
        MoreGame.anchoredPosition = Vector3.zero;
        MoreGame.localScale = Vector3.zero;
        Rect_Music.anchoredPosition = Vector3.zero ;
        Rect_Music.localScale = Vector3.zero;
        Rect_Sound.anchoredPosition = Vector3.zero;
        Rect_Sound.localScale = Vector3.zero;
        Rect_ModeTouch.anchoredPosition = Vector3.zero;
        Rect_ModeTouch.localScale = Vector3.zero;
    }

    public void btnSetting()
    {
        // While the touch panel is active the menu toggle is ignored, and no click sound plays.
        if (PanelTouch.gameObject.activeSelf)
        {
            return;
        }
        SoundManagerController.Instance.PlaySound(SoundTypes.TouchBtn);
        if (!setting)
            ShowSetting();
        else
           HideSetting();
     
    }

    void ShowSetting()
    {
        setting = true;
       
        // Snapping to zero first makes every opening start from the origin.
        ShareFace.anchoredPosition = Vector2.zero;
        MoreGame.anchoredPosition = Vector2.zero;
        Rect_Music.anchoredPosition = Vector2.zero;
        Rect_Sound.anchoredPosition = Vector2.zero;
        Rect_ModeTouch.anchoredPosition = Vector2.zero;
        // SetUpdate(true) makes these tweens use unscaled time, so the menu still animates when
        // Time.timeScale is 0.
        ShareFace.DOAnchorPos(rect_shareface, 0.3f, false).SetUpdate(true);
        ShareFace.DOScale(Vector3.one, 0.3f).SetUpdate(true);
        MoreGame.DOAnchorPos(rect_moregame, 0.3f, false).SetUpdate(true);
        MoreGame.DOScale(Vector3.one, 0.3f).SetUpdate(true);
        Rect_Music.DOAnchorPos(rect_musicgame, 0.3f, false).SetUpdate(true);
        Rect_Music.DOScale(Vector3.one, 0.3f).SetUpdate(true);
        Rect_Sound.DOAnchorPos(rect_soundgame, 0.3f, false).SetUpdate(true);
        Rect_Sound.DOScale(Vector3.one, 0.3f).SetUpdate(true);
        Rect_ModeTouch.DOAnchorPos(rect_modetouch, 0.3f, false).SetUpdate(true);
        Rect_ModeTouch.DOScale(Vector3.one, 0.3f).SetUpdate(true);
    }

    public void HideSetting()
    {
        setting = false;
        ShareFace.DOAnchorPos(Vector2.zero, 0.3f, false).SetUpdate(true);
        ShareFace.DOScale(Vector3.zero , 0.3f).SetUpdate(true);
        MoreGame.DOAnchorPos(Vector2.zero, 0.3f, false).SetUpdate(true);
        MoreGame.DOScale(Vector3.zero, 0.3f).SetUpdate(true);
        Rect_Music.DOAnchorPos(Vector2.zero, 0.3f, false).SetUpdate(true);
        Rect_Music.DOScale(Vector3.zero, 0.3f).SetUpdate(true);
        Rect_Sound.DOAnchorPos(Vector2.zero, 0.3f, false).SetUpdate(true);
        Rect_Sound.DOScale(Vector3.zero, 0.3f).SetUpdate(true);
        Rect_ModeTouch.DOAnchorPos(Vector2.zero, 0.3f, false).SetUpdate(true);
        Rect_ModeTouch.DOScale(Vector3.zero, 0.3f).SetUpdate(true);
    }

    public void btnRateGame()
    {
        SoundManagerController.Instance.PlaySound(SoundTypes.TouchBtn);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.priveren.fishingfrenzy.hd");

    }


    public void btnBgMusic()
    {
        SoundManagerController.Instance.PlaySound(SoundTypes.TouchBtn);
       
        // Flips the flag: 0 becomes 1 (music stopped, sprite 0) and 1 becomes 0 (music played,
        // sprite 1), and PlayerPrefs keeps it across launches.
        if (PlayerPrefs.GetInt("bgMusic", 0) == 0)
        {
            SoundManagerController.Instance.StopBackgroundSound();
            PlayerPrefs.SetInt("bgMusic", 1);
            Rect_Music.GetComponent<Image>().sprite = listImage[0];
        }
        else
        {
            SoundManagerController.Instance.PlayBackgroundSound();
            PlayerPrefs.SetInt("bgMusic", 0);
            Rect_Music.GetComponent<Image>().sprite = listImage[1];
        }
    }

    public void btnMusic()
    {
        SoundManagerController.Instance.PlaySound(SoundTypes.TouchBtn);
        // Same flip as btnBgMusic but for the Sound key; it only stores the value and changes the
        // sprite.
        if (PlayerPrefs.GetInt("Sound", 0) == 0)
        {
            
            PlayerPrefs.SetInt("Sound", 1);
            Rect_Sound.GetComponent<Image>().sprite = listImage2[0];
        }
        else
        {
           
            PlayerPrefs.SetInt("Sound", 0);
            Rect_Sound.GetComponent<Image>().sprite = listImage2[1];
        }
    }

    public void btnPanelTouch()
    {
       
        PanelTouch.gameObject.SetActive(true);  
        // Starting from a y scale of 0 makes the panel unfold vertically over 0.3 seconds.
        PanelTouch.localScale = new Vector3(1,0,1);
        PanelTouch.transform.DOScale(Vector3.one, 0.3f).SetUpdate(true);

    }


    public void btnHidePanelTouch()
    {
        // Hides at once with no tween; btnSetting responds again after this.
        PanelTouch.gameObject.SetActive(false);
    }

    public void btnShareFace()
    {
        SoundManagerController.Instance.PlaySound(SoundTypes.TouchBtn);
        FacebookController.ShareAppLink("https://play.google.com/store/apps/details?id=com.priveren.fishingfrenzy.hd", null);
    }

    /// <summary>
    /// The argument is saved and then read back from PlayerPrefs for every later check, so
    /// ChonKieuChoi and the button colors match the stored value.
    /// </summary>
    public void Chonkieudichuyen(int Chonkieuchoi)
    {
        PlayerPrefs.SetInt("Chonkieuchoi", Chonkieuchoi);
        if (Game_PlayerControl.Instance != null)
        {
            Game_PlayerControl.Instance.ChonKieuChoi = PlayerPrefs.GetInt("Chonkieuchoi", 0);
        }
        if (PlayerPrefs.GetInt("Chonkieuchoi", 0) == 0)
        {
            ButtonMode1.color = Color.white;
            ButtonMode2.color = Color.gray;
            if (Game_PlayerControl.Instance != null)
            {
                Game_PlayerControl.Instance.CanvasMode2.SetActive(false);
            }
            
        }
        else
        {
            ButtonMode2.color = Color.white;
            ButtonMode1.color = Color.gray;
            if (Game_PlayerControl.Instance != null)
            {
                Game_PlayerControl.Instance.CanvasMode2.SetActive(true);
            }
        }
    }
}
