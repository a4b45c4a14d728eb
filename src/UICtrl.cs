/*
 * Runs the game's screen flow. It shows and hides the lobby, play, tutorial, pause, revive, popup
 * and result windows, starts and ends runs, and shows ads at death and retry. Start caches the
 * sound and character references, opens the lobby through StartSet, and preloads banner,
 * interstitial and rewarded ads. A run goes from GameStartReady to GameStart. On death ReviveCheck
 * opens a timed revive offer that Update counts down. Revive, ReviveSkip or the timer's expiry
 * then lead either to a rewarded-video revive with a 3-2-1 countdown or to GameOverWinGo. Flags in
 * GlobalData tie these steps together, and several methods read and reset them in a fixed order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Pritavel.ADxEvent;

public class UICtrl : Singleton<UICtrl>
{
    public GameObject ADx;

    /// <summary>
    /// True only while the post-revive 3-2-1 countdown runs in Update. OnFinishedRewardedVideo sets
    /// it, and the countdown's end or ResetWin clears it.
    /// </summary>
    bool GameContinueBool = false;
    bool GamePauseBool=false;
    
    bool IsContinueAdsView = false;

    public GameObject StartWin, PlayWin, SettingWinA, TutorialWin, CharSelectWin, ResultWin, ResultWinB, PauseWin, QuitWin, PopUpWin;
    public Text popUpTxt;
    public GameObject CamCtrl;

    public GameObject ReviveWin, ReviveReadyWin;
    public Image ReviveFill;
    public float ReviveCheckTime;
    /// <summary>
    /// Grows at three times unscaled time while a revive offer is open. ReviveCheck resets it to 0.
    /// </summary>
    float ReviveCount;

    public GameObject GimmickCtrl;
    public GameObject BestScoreObje;

    public float ContinueCheckTime;
    /// <summary>
    /// Grows at twice game time. So "3" shows after 0.05 s, "2" after 0.6 s, "1" after 1.2 s and
    /// play resumes after 1.8 s.
    /// </summary>
    float ContinueCount;
    public GameObject PauseBtn, ContinueBtn;
    public Text ReadyCounter;
    public Text ReviveReadyCounter;

    public GameObject mainCam, CharCtrl;
    CharCtrl _CharCtrl;

    SoundMgr soundMgr;

    public GameObject TestOpenBtn, TestCloseBtn, TestAnim;

    void Start()
    {
        // soundMgr must be set before StartSet, because ResetWin plays a sound through it.
        soundMgr = SoundMgr.instance;

        _CharCtrl = CharCtrl.GetComponent<CharCtrl>();

        CamCtrl.SetActive(true);
        PlayWin.SetActive(true);

        GlobalData.IsLobby = true;

        TestWinClose();
        StartSet();
        TapjoyEvent.Init();
        // Ads are loaded here so that later Show calls have content ready.
        ADxEvent.Instance.LoadBanner();
        ADxEvent.Instance.ShowBanner(true);
        ADxEvent.Instance.LoadInterstitial();
        ADxEvent.Instance.LoadRewarededVideo();
    }

    /// <summary>
    /// Puts every window back to a baseline: PlayWin, BestScoreObje and GimmickCtrl are shown,
    /// everything else is hidden, and the continue flags are cleared. Callers then switch on only
    /// what they need. Each caller also gets the button click sound.
    /// </summary>
    public void ResetWin()
    {
        
        GameContinueBool = false;
        GamePauseBool = false;

        BestScoreObje.SetActive(true);

        PlayWin.SetActive(true);

        StartWin.SetActive(false);
        TutorialWin.SetActive(false);
        CharSelectWin.SetActive(false);
        SettingWinA.SetActive(false);

        PauseWin.SetActive(false);
        PauseBtn.SetActive(false);

        ResultWin.SetActive(false);
        ResultWinB.SetActive(false);

        QuitWin.SetActive(false);
        PopUpWin.SetActive(false);

        GlobalData.IsContinueAdsView = false;

        ReviveWin.SetActive(false);
        ReviveReadyWin.SetActive(false);
        ReadyCounter.text = string.Empty;

        GimmickCtrl.SetActive(true);

        soundMgr.PlaySound("BtnB");
    }

    /// <summary>
    /// PlayGameBool is cleared first so gameplay stops at once. ResetWin then runs, and only the
    /// start and settings windows are reopened.
    /// </summary>
    void StartSet() //메인 셋팅 ㅅ작할때만 
    {
        GlobalData.PlayGameBool = false;
        MoveCamera.Instance.ZoomAnim("In");
        ResetWin();
        BestScoreObje.SetActive(true);

        StartWin.SetActive(true);

        SettingWinA.SetActive(true);
    }

    public void GameStartReady()
    {
        // Restores normal speed before the run begins, and the progress bar is reset to 0.
        Time.timeScale = 1;
        TapjoyEvent.TapToStart();
        SettingWinA.SetActive(false);
        GimmickCtrl.SetActive(true);
        ScoreCtrl.Instance.StageProgressBarAnimSet(0);
        GameStart();
    }

    public void GameStart()
    {
        ResetWin();

        MoveCamera.Instance.ZoomAnim("Out");

        GlobalData.IsLobby = false;

        BestScoreObje.SetActive(false);

        PauseBtn.SetActive(true);

        // Shows the tutorial window. Passing false later hides it and resumes the stopwatch.
        GameStartTouchOff(true);

        // Gameplay is enabled one second later. WaitForSeconds uses scaled time, so the delay only
        // elapses while timeScale is above 0.
        StartCoroutine(PlayGameBoolSet(1, true));

        TapjoyEvent.StageStart(PlayerPrefs.GetInt("StageLv"));

        StopWatch.Instance.GoTime();
    }

    public void GameStartTouchOff(bool OnOff)
    {
        TutorialWin.SetActive(OnOff);
        if (!OnOff)
            StopWatch.Instance.GoTime();
    }

    IEnumerator PlayGameBoolSet(float _Time, bool IsPlayGameBool)
    {
        yield return new WaitForSeconds(_Time);
        GlobalData.PlayGameBool = IsPlayGameBool;
    }

    void Update()
    {
        // The countdown is skipped once the goal has been reached.
        if (GlobalData.IsGoalIn == false && GameContinueBool)
        {
            ContinueCount += Time.deltaTime * 2;
            if (ContinueCount >= 0.1f)
            {
                ReadyCounter.text = "3";
                ReviveReadyCounter.text = "3";
            }
            if (ContinueCount >= 1.2f)
            {
                ReadyCounter.text = "2";
                ReviveReadyCounter.text = "2";
            }
            if (ContinueCount >= 2.4f)
            {
                ReadyCounter.text = "1";
                ReviveReadyCounter.text = "1";
            }
            // At the last threshold, normal speed, the pause button and the camera zoom-out come
            // back, and gameplay is re-enabled after 0.5 s.
            if (ContinueCount >= 3.6f)
            {
                ReadyCounter.text = string.Empty;
                ReviveReadyCounter.text = string.Empty;
                soundMgr.PlaySound("TimeGo");
                Time.timeScale = 1;
                ReviveReadyWin.SetActive(false);
                PauseWin.SetActive(false);
                PauseBtn.SetActive(true);
                MoveCamera.Instance.ZoomAnim("Out");
                StartCoroutine(PlayGameBoolSet(.5f, true));

                StopWatch.Instance.GoTime();

                ContinueCount = 0;
                GamePauseBool = false;
                GameContinueBool = false;
            }
        }

        if (!GameContinueBool)
        {
            // Holding the counter at 0 makes the next countdown start from zero.
            ContinueCount = 0;
        }

        //부활 체크
        if (GlobalData.FirstGameOverBool && !GlobalData.FinalGameOverBool)
        {
            // Unscaled time lets the offer expire even when timeScale is 0. For example, with
            // ReviveCheckTime 6 the fill reaches 1 after 2 real seconds.
            ReviveCount += Time.unscaledDeltaTime * 3f;

            float FillNum = ReviveCount / ReviveCheckTime;
            ReviveFill.fillAmount = FillNum;

            // Once the fill is full the revive offer expires: FinalGameOverBool is set before
            // GameOverWinGo clears both flags for the next run, and the result screen is shown.
            if (FillNum >= 1)
            {
                FillNum = 1;
                ReviveWin.SetActive(false);
                ResultWinB.SetActive(true);
                GlobalData.FinalGameOverBool = true;

                GameOverWinGo();
            }
        }
    }

    /// <summary>
    /// Called on death. If FirstGameOverBool is set and FinalGameOverBool is not, the timed revive
    /// offer opens. If both are set, it goes straight to the game-over screen. If FirstGameOverBool
    /// is false, only the result window and score are shown.
    /// </summary>
    public void ReviveCheck()
    {
        int stageLv = PlayerPrefs.GetInt("StageLv");
        TapjoyEvent.Die(stageLv);
        
        PauseBtn.SetActive(false);
        ResultWin.SetActive(true);
        BestScoreObje.SetActive(true);
        StopWatch.Instance.PauseTime();
        MoveCamera.Instance.ZoomAnim("Idle");
        _CharCtrl.FxStartReset();

        if (GlobalData.FirstGameOverBool  && !GlobalData.FinalGameOverBool)
        {
            ReviveCount = 0;
            ReviveWin.SetActive(true);
        }

        if (GlobalData.FirstGameOverBool &&GlobalData.FinalGameOverBool)
        {
            GameOverWinGo();
        }
    }

    public void ReviveSkip()
    {
        // Setting both flags stops the revive timer in Update. GameOverWinGo then clears both
        // flags for the next run.
        GlobalData.FirstGameOverBool = true;
        GlobalData.FinalGameOverBool = true;
        ReviveWin.SetActive(false);
        GameOverWinGo();
    }

    public void Revive()
    {
        // Setting FinalGameOverBool stops the revive timer before the ad plays.
        GlobalData.FinalGameOverBool = true;
                
        ReviveWin.SetActive(false);

        if (!PlayRewardedVideo(OnFinishedRewardedVideo))
        {
            // This flag makes PopUpWinClose treat the popup's OK as a skip of the revive.
            GlobalData.IsContinueAdsView = true;
            PopUpWinOpen("NO AVAILABLE ADS TO SHOW AT THE MOMENT.\nPLEASE TRY AGAIN LATER");
            Debug.Log("팝업 나오고 OK 누르면 ReviveSkip() 호출");
        }
    }

    public void ReviveClose()
    {
        ReviveReadyWin.SetActive(false);
    }

    /// <summary>
    /// Ends the run: it shows the result screen, finalizes the score and clears both game-over
    /// flags. dieCount is increased, and PlayInterstitial uses it to decide when to show an ad.
    /// </summary>
    public void GameOverWinGo()
    {
        ResultWinB.SetActive(true);

        MoveCamera.Instance.ZoomAnim("Idle");

        GlobalData.IsGoalIn = false;

        ScoreCtrl.Instance.StageProgressBarAnimSet(1);
        ScoreCtrl.Instance.TotalScoreCheck();

        GlobalData.FirstGameOverBool = false;
        GlobalData.FinalGameOverBool = false;

        GlobalData.dieCount++;
    }

    public void CharSelectGo()
    {
        ResetWin();
        GimmickCtrl.SetActive(false);
        PlayWin.SetActive(false);
        CharSelectWin.SetActive(true);
    }

    public void CharSelectClose()
    {
        StartSet();
    }

    public void RetryGo()
    {
        // Whether the interstitial showed is ignored, and the scene reload follows right away.
        PlayInterstitial(null);

        LoadMainScene();
    }
    
    public void LobbyGoByDie()
    {
        PlayInterstitial(null);

        LobbyGo();
    }
    
    public void LobbyGoByLevelup()
    {
        // Unlike LobbyGoByDie, no interstitial is offered after a level-up.
        LobbyGo();
    }
    
    public void LobbyGo()
    {
        GlobalData.IsGoalIn = false;
        GlobalData.FirstGameOverBool = false;
        GlobalData.FinalGameOverBool = false;

        LoadMainScene();
    }

    public void LoadMainScene()
    {
        GlobalData.IsLobby = true;
        SceneManager.LoadScene("Main");
        // Time.timeScale is global and carries across scene loads, so it is reset here.
        Time.timeScale = 1;
    }

    public void OnCheatFinishedInterstitial(string error)
    {
        Debug.LogFormat("UICtrl::OnFinishedInterstitial() - {0}", error);
    }

    public void OnCheatFinishedRewardedVideo(string error)
    {
        Debug.LogFormat("UICtrl::OnFinishedRewardedVideo() - {0}", error);
    }

    public void QuitGameGo()
    {
        Application.Quit();
    }

    public void PopUpWinOpen(string _Message)
    {
        PopUpWin.SetActive(true);
        popUpTxt.text = _Message;
    }

    public void PopUpWinClose()
    {
        // When the popup came from a failed revive ad, closing it also skips the revive.
        // ReviveSkip does not clear IsContinueAdsView, so the second check stays false.
        if (GlobalData.IsContinueAdsView)
        {
            PopUpWin.SetActive(false);
            ReviveSkip();
        }
        if (!GlobalData.IsContinueAdsView)
        {
            PopUpWin.SetActive(false);
        }
    }

    bool PlayInterstitial(Action<string> callback)
    {
        Debug.LogFormat("UICtrl.IsPlayInterstitial() - dieCount: {0}", GlobalData.dieCount);
        
        // Shows an ad only on every third count. dieCount 3 or 6 shows one, while 4 or 5 does not.
        // Otherwise it returns false without contacting the ad SDK.
        if (GlobalData.dieCount % 3 == 0)
        {
            Debug.LogFormat("UICtrl.IsPlayInterstitial() - ShowInterstitial");
            return ADxEvent.Instance.ShowInterstitial(callback);
        }

        return false;
    }

    bool PlayRewardedVideo(Action<string> callback)
    {
        Debug.LogFormat("UICtrl.IsPlayRewardedVideo()");
        return ADxEvent.Instance.ShowRewaredVideo(callback);
    }

    public void OnFinishedRewardedVideo(string err)
    {
        Debug.LogFormat("UICtrl::OnFinishedRewardedVideo() - err: {0}", err);
        // Any non-empty error, null included, counts as a failed view and skips the revive.
        if (err != string.Empty)
        {
            ReviveSkip();
        }
        else
        {
            Debug.Log("UICtrl::OnFinishedRewardedVideo() - Success");
            //플레이어 부활
            MoveCamera.Instance.CamReviveSet();

            _CharCtrl.ReviveCharSetting();

            // Starts the Update countdown. That countdown, not this method, restores play and the
            // pause button.
            GameContinueBool = true;
            ReviveReadyWin.SetActive(true);
            ReviveWin.SetActive(false);
            ResultWin.SetActive(false);
            ResultWinB.SetActive(false);
            BestScoreObje.SetActive(false);
            
            StopWatch.Instance.GoTime();
        }  
    }

    public void TestWinOpen()
    {        
        // The open and close buttons are always toggled opposite to each other. Start calls
        // TestWinClose.
        TestOpenBtn.SetActive(true);
        TestCloseBtn.SetActive(false);
        TestAnim.SetActive(true);
    }

    public void TestWinClose()
    {
        TestOpenBtn.SetActive(false);
        TestCloseBtn.SetActive(true);
        TestAnim.SetActive(false);
    }

    public void Banner_Load()
    {
        Debug.Log("UICtrl::LoadBanner()");
        // The manual ad controls below use the same ADxEvent calls as Start. Their Show callbacks
        // only log.
        ADxEvent.Instance.LoadBanner();
    }

    public void Banner_Show()
    {
        Debug.Log("UICtrl::Banner_Show()");
        ADxEvent.Instance.ShowBanner(true);
    }

    public void Interstitial_Load()
    {
        Debug.Log("UICtrl::Interstitial_Load()");
        ADxEvent.Instance.LoadInterstitial();
    }

    public void Interstitial_Show()
    {
        Debug.Log("UICtrl::Interstitial_Show()");
        ADxEvent.Instance.ShowInterstitial(OnCheatFinishedInterstitial);
    }

    public void Video_Load()
    {
        Debug.Log("UICtrl::Video_Load()");
        ADxEvent.Instance.LoadRewarededVideo();
    }

    public void Video_Show()
    {
        Debug.Log("UICtrl::Video_Show()");
        ADxEvent.Instance.ShowRewaredVideo(OnCheatFinishedRewardedVideo);
    }

    //Temp 초기화
    public void ResetAll()
    {
        // Wipes all saved PlayerPrefs, then writes VersionNum back as 2 and saves at once so the
        // value persists.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("VersionNum", 2);
        PlayerPrefs.Save();
        soundMgr.PlaySound("BtnB");
    }

    //Temp 초기화
    public void ResetAll_AddVer()
    {
        // Does the same wipe as ResetAll: clears every PlayerPrefs key, then saves VersionNum 2
        // and plays the click sound.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("VersionNum", 2);
        PlayerPrefs.Save();
        soundMgr.PlaySound("BtnB");
    }
}
