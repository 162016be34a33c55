/*
 * Drives a menu scene in which the player picks a bike, then a game mode and road direction, then
 * a career level or a track, and finally loads the race scene. Progress through these steps is
 * held in the carSelected and modeSelected flags: playBtnFtn moves forward one step per press and
 * backBtnFtn goes back one, each swapping panels through animations whose clip lengths time Invoke
 * calls such as hideCarShop, showCarShop, turnOffAfterAnim and hideEnvPanel. Choices and ownership
 * are stored in PlayerPrefs under keys such as "Mode", "Way", "levels", "tracks", "cash" and a
 * name followed by "Purchased", and Awake rebuilds the UI from them through setTextures. Buying
 * compares the parsed price label with saved cash, marks the item owned at once, and lets
 * FixedUpdate count the cash down afterwards.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.Advertisements;


/// <summary>
/// The public button handlers read the pressed button through
/// EventSystem.currentSelectedGameObject, so they depend on the scene's GameObject names ("career",
/// "level3", "desert" and so on) matching the strings tested here exactly.
/// </summary>
public class carSelectionScript : MonoBehaviour
{
    #region Variable declaration


    /// <summary>
    /// Local music toggle state; it starts on, which matches the volume of 1 that Awake sets.
    /// </summary>
    bool ismusic = true;
    public GameObject insufficientCashPanel;
    /// <summary>
    /// Set together with the insufficient-cash panel so that backBtnFtn closes that panel before
    /// anything else.
    /// </summary>
    private bool insufficientCashActive;
    public AnimationClip changeCarSpecs;
    public AnimationClip changeCarImages;
    public AnimationClip startCarSpecs;
    public AnimationClip startCarImages;
    public Image carImage;
    public Image specs;
    public AnimationClip levelNamesAnim;
    public AnimationClip envEnd;
    public Transform bgCareer;
    public Transform envTracks;
    /// <summary>
    /// carImages, carSpecs and cars are all indexed by the same counter, so their orders must
    /// match: index 2 picks the third bike's model, picture and spec sheet.
    /// </summary>
    public Sprite[] carImages;
    public Sprite[] carSpecs;
    /// <summary>
    /// levelNames and levelDescription hold one sprite per career level, indexed by level minus
    /// one, so levels 1 to 8 need 8 entries each.
    /// </summary>
    public Sprite[] levelNames;
    /// <summary>
    /// Two-sprite arrays: index 0 is the "on" look and index 1 the "off" look, as music() uses
    /// them.
    /// </summary>
    public Sprite[] musicprite;
    public Sprite[] soundsprite;
    public Image musicbtn;
    public Image soundbtn;
    public Sprite[] levelDescription;
    public Image levelName;
    public Image levelDescrip;
    public AnimationClip wayEndAnimation;
    public AnimationClip wayAnimationStart;
    public AnimationClip modeStartAnim;
    public AnimationClip modeEndAnim;
    public Text cashText;
    public Text priceText;
    /// <summary>
    /// LoadingBar and percentBG belong to the endless/time trial loading panel, while
    /// loadingBarCareer and careerpercentBG belong to the career one. Update drives both whenever a
    /// load is running.
    /// </summary>
    public Image LoadingBar;
    public Image loadingBarCareer;
    public GameObject percentBG;
    public GameObject careerpercentBG;
    public GameObject carShopPanel;
    /// <summary>
    /// Set by LoadScene. A non-null value means a scene load is in progress, and Update mirrors its
    /// progress.
    /// </summary>
    AsyncOperation async;
    /// <summary>
    /// Starting local x of each percent badge, captured in Awake so Update can place the badge
    /// relative to it as progress grows.
    /// </summary>
    float xPosition;
    float xPositionCareer;
    /// <summary>
    /// Lets playWayAnimation play the way panel's entry animation only once, until career mode is
    /// picked again and resets it.
    /// </summary>
    bool playAnimBool;
    /// <summary>
    /// Whether the current track is owned. playBtnFtn loads a non-career race only when this is
    /// true.
    /// </summary>
    bool envPurchased;

    #endregion

    /// <summary>
    /// Restores defaults and runtime state each time the menu scene starts.
    /// </summary>
    private void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Time.timeScale carries over between scenes, and the quit dialog sets it to 0. The
        // Invoke-timed panel changes here need it back at 1.
        Time.timeScale = 1;
        AudioListener.volume = 1;
        playWayStart = false;
        playAnimBool = true;
        // Defaults are written only for missing keys, so a returning player keeps the last mode,
        // direction, level and track.
        if (!PlayerPrefs.HasKey("Mode"))
            PlayerPrefs.SetString("Mode", "Levels");
        if (!PlayerPrefs.HasKey("Way"))
            PlayerPrefs.SetString("Way", "oneWay");

        if (!PlayerPrefs.HasKey("levels"))
            PlayerPrefs.SetInt("levels", 1);

        if (!PlayerPrefs.HasKey("tracks"))
            PlayerPrefs.SetInt("tracks", 0);

        // The first bike, career level 1 and the free track are always marked owned, so checkCarPrice
        // shows play for the bike, playBtnFtn starts level 1 and the free track can become current.
        PlayerPrefs.SetString("orangeCarPurchased", "true");
        PlayerPrefs.SetString("level1Unlocked", "true");
        PlayerPrefs.SetString("chowkPurchased", "true");
        priceText.text = "Free";
        // playClicked and loadingbar start false so that a fresh menu accepts play and back again.
        playClicked = false;
        currentBtn = EventSystem.current;
        loadingbar = false;
        // Read before any load begins, while the badges still sit at their start positions.
        xPosition = percentBG.transform.localPosition.x;
        xPositionCareer = careerpercentBG.transform.localPosition.x;
        // Must run after the defaults above, because it reads each of those keys.
        setTextures();

        AdsManager.Instance.ShowInterstitial();
    }

    #region setTexturesOnAwake
    /// <summary>
    /// Rebuilds the visible state from PlayerPrefs. It shows the bike at counter, lights the glow
    /// child of the saved way and mode buttons, shows the saved level's sprites and glow bar, and
    /// selects the saved track along with its ownership.
    /// </summary>
    void setTextures()
    {
        selectedCarFtn();
        //Ways
        if (PlayerPrefs.GetString("Way").Equals("oneWay"))
        {
            // Child 0 of oneWayPanel is the one-way button and child 1 the two-way button. The
            // first child of each button is its glow.
            oneWayPanel.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
            oneWayPanel.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            oneWayPanel.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
            oneWayPanel.transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
        }

        //Modes
        if (PlayerPrefs.GetString("Mode").Equals("Levels"))
        {
            // Only endless and time trial use a road direction, so playWayStart is true just for
            // them. hideCarShop then animates the way panel in.
            playWayStart = false;
            modeAnimPanel.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
            modeAnimPanel.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
            modeAnimPanel.transform.GetChild(2).GetChild(0).gameObject.SetActive(false);
        }
        else if (PlayerPrefs.GetString("Mode").Equals("endless"))
        {
            playWayStart = true;
            modeAnimPanel.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
            modeAnimPanel.transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
            modeAnimPanel.transform.GetChild(2).GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            // Any saved mode other than "Levels" or "endless" is shown as time trial.
            playWayStart = true;
            modeAnimPanel.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
            modeAnimPanel.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
            modeAnimPanel.transform.GetChild(2).GetChild(0).gameObject.SetActive(true);
        }
        //level selection
        if (PlayerPrefs.GetInt("levels") == 1)
        {
            // Level N shows sprite N-1 and glow bar N-1. A saved value outside 1 to 8 leaves the
            // level images as the scene set them.
            levelName.sprite = levelNames[0];
            levelDescrip.sprite = levelDescription[0];
            glowBarCareer[0].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("levels") == 2)
        {
            levelName.sprite = levelNames[1];
            levelDescrip.sprite = levelDescription[1];
            glowBarCareer[1].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("levels") == 3)
        {
            levelName.sprite = levelNames[2];
            levelDescrip.sprite = levelDescription[2];
            glowBarCareer[2].SetActive(true);

        }
        else if (PlayerPrefs.GetInt("levels") == 4)
        {
            levelName.sprite = levelNames[3];
            levelDescrip.sprite = levelDescription[3];
            glowBarCareer[3].SetActive(true);

        }
        else if (PlayerPrefs.GetInt("levels") == 5)
        {
            levelName.sprite = levelNames[4];
            levelDescrip.sprite = levelDescription[4];
            glowBarCareer[4].SetActive(true);

        }
        else if (PlayerPrefs.GetInt("levels") == 6)
        {
            levelName.sprite = levelNames[5];
            levelDescrip.sprite = levelDescription[5];
            glowBarCareer[5].SetActive(true);

        }
        else if (PlayerPrefs.GetInt("levels") == 7)
        {
            levelName.sprite = levelNames[6];
            levelDescrip.sprite = levelDescription[6];
            glowBarCareer[6].SetActive(true);

        }
        else if (PlayerPrefs.GetInt("levels") == 8)
        {
            levelName.sprite = levelNames[7];
            levelDescrip.sprite = levelDescription[7];
            glowBarCareer[7].SetActive(true);

        }

        //Track Selection
        if (PlayerPrefs.GetInt("tracks") == 0)
        {
            if (PlayerPrefs.GetString("chowkPurchased").Equals("true"))
                envPurchased = true;
            manageGlowBarEnv(0);
        }
        else if (PlayerPrefs.GetInt("tracks") == 1)
        {
            // Tracks 1 and 2 count as owned only if their purchase key reads "true". A saved but
            // unbought track still shows as selected, with play blocked through envPurchased.
            if (PlayerPrefs.GetString("desertPurchased").Equals("true"))
                envPurchased = true;
            else
                envPurchased = false;
            manageGlowBarEnv(1);
        }
        else if (PlayerPrefs.GetInt("tracks") == 2)
        {
            if (PlayerPrefs.GetString("hillPurchased").Equals("true"))
                envPurchased = true;
            else
                envPurchased = false;
            manageGlowBarEnv(2);
        }
    }

    #endregion

    /// <summary>
    /// Static, so it is shared by every instance and survives scene loads; Awake resets it.
    /// </summary>
    public static bool loadingbar=false;
    /// <summary>
    /// Shows the loading panel for the current mode and starts an asynchronous load of the race
    /// scene. Update then follows async.progress.
    /// </summary>
    void LoadScene()
    {
        if (PlayerPrefs.GetString("Mode").Equals("Levels"))
            loadingBarCareerPanel.SetActive(true);
        else
            loadingBarPanel.SetActive(true);

        if (PlayerPrefs.GetString("Mode").Equals("Levels"))
        {
            // Career levels 7 and 8 use the scene named "scene 1". Levels 1 to 6 and all endless
            // or time trial races use "scene".
            if (PlayerPrefs.GetInt("levels") == 7 || PlayerPrefs.GetInt("levels") == 8)
            {
                async = Application.LoadLevelAsync("scene 1");
                // levelname records which scene was requested, and Update passes it to LoadALevel.
                levelname = "scene 1";
                loadingbar = true;
            }
            else
            {
                levelname = "scene";
                async = Application.LoadLevelAsync("scene");
                loadingbar = true;
            }
        }
        else
        {
            async = Application.LoadLevelAsync("scene");
            loadingbar = true;
            levelname="scene";
        }

    }

    /// <summary>
    /// Coroutine body that starts an asynchronous load of the named scene, replaces async with that
    /// operation, and waits for it.
    /// </summary>
    IEnumerator LoadALevel(string levelName)
    {
        async = Application.LoadLevelAsync(levelName);
        yield return async;

    }

    /// <summary>
    /// Loads the main menu scene synchronously.
    /// </summary>
    public void homeFtn()
    {
        Application.LoadLevel("MainMenu 4");
    }

    //========================================BundlePanel ON/OFF=====================================
    bool isBundleActive;
    /// <summary>
    /// Opening the bundle panel also hides the insufficient-cash panel and clears its flag, so the
    /// back key then closes the bundle.
    /// </summary>
    public void bundleOpenFtn()
    {
        isBundleActive = true;
        bundlePanel.SetActive(true);
        insufficientCashActive = false;
        insufficientCashPanel.SetActive(false);
    }
    public void bundleCloseFtn() {
        isBundleActive = false;
        bundlePanel.SetActive(false);
    }
    //=======================================================================

    #region carOpenClose

    void showCarShop()
    {
        // Invoked after the mode panel's exit animation when going back. It hides the mode panel,
        // refreshes the buy/play state for the current bike and replays the shop's entry
        // animations.
        gameModePanel.SetActive(false);
        checkCarPrice();
        specs.GetComponent<Animation>().Play(startCarSpecs.name, PlayMode.StopSameLayer);
        carImage.GetComponent<Animation>().Play(startCarImages.name, PlayMode.StopSameLayer);
    }

    #endregion


    // Update is called once per frame
    void Update()
    {
        // Redrawn every frame from saved cash with "n0" grouping, so 12345 shows as $12,345 under
        // a comma-grouping culture. buyFtn later strips "$" and "," from this text.
        cashText.text = "$" + PlayerPrefs.GetInt("cash").ToString("n0");
        // Once play has started a load, the escape key no longer navigates back.
        if (Input.GetKeyDown(KeyCode.Escape) && !playClicked)
        {
            backBtnFtn();
        }
        #region loadingbar

        if (async != null)
        {
            LoadingBar.fillAmount = async.progress;
            // Progress of 0.89 or more is treated as finished: the bar fills and the badge jumps
            // to the end, so the bar reads full before progress reaches 1.
            if (async.progress >= 0.89f)
            {
                LoadingBar.fillAmount = 1f;
                percentBG.transform.localPosition = new Vector3(xPosition + 570,
                                                              percentBG.transform.localPosition.y,
                                                              percentBG.transform.localPosition.z);
            }
            else
            {
                // Below that, the badge moves in proportion across 570 units: at progress 0.5 it
                // sits at xPosition + 285.
                percentBG.transform.localPosition = new Vector3(xPosition + (async.progress * 570),
                                                                percentBG.transform.localPosition.y,
                                                                percentBG.transform.localPosition.z);
            }

            // The career bar is updated the same way over 170 units, so progress 0.5 puts its
            // badge at xPositionCareer + 85. Both bars are driven even though only one panel is
            // visible.
            loadingBarCareer.fillAmount = async.progress;
            if (async.progress >= 0.89f)
            {
                loadingBarCareer.fillAmount = 1f;
                careerpercentBG.transform.localPosition = new Vector3(xPositionCareer + 170,
                                                              careerpercentBG.transform.localPosition.y,
                                                              careerpercentBG.transform.localPosition.z);
            }
            else
            {
                careerpercentBG.transform.localPosition = new Vector3(xPositionCareer + (async.progress * 170),
                                                                careerpercentBG.transform.localPosition.y,
                                                                careerpercentBG.transform.localPosition.z);
            }

        }

        if (loadingbar)
            LoadALevel(levelname);
        #endregion
    }

    #region CarSelection

    /// <summary>
    /// Shows only the bike at counter, plays the spec and picture change animations and swaps their
    /// sprites. It then records the bike's GameObject name as selectedObjectName, which
    /// checkCarPrice uses as the prefix of the purchase key.
    /// </summary>
    private void selectedCarFtn()
    {
        for(int a=0;a<cars.Length;a++)
        {
            cars[a].SetActive(false);
        }
        // counter must be a valid index into cars, carSpecs and carImages.
        cars[counter].SetActive(true);
        specs.GetComponent<Animation>().Play(changeCarSpecs.name, PlayMode.StopSameLayer);
        carImage.GetComponent<Animation>().Play(changeCarImages.name, PlayMode.StopSameLayer);
        specs.sprite = carSpecs[counter];
        carImage.sprite = carImages[counter];
        selectedObjectName = cars[counter].name;
        checkCarPrice();
    }

    #endregion

    /// <summary>
    /// Toggles all sound through AudioListener.volume and flips the button sprite to match.
    /// </summary>
    public void music()
    {
        ismusic = !ismusic;
        if (ismusic)
        {
            musicbtn.sprite = musicprite[0];
            AudioListener.volume = 1;
        }
        else
        {
            musicbtn.sprite = musicprite[1];
            AudioListener.volume = 0;
        }
    }

    /// <summary>
    /// UI entry point for picking bike i. counter is static, so the choice is still there when the
    /// menu scene reloads.
    /// </summary>
    public void changeCarFtn(int i)
    {
        counter = i;
        selectedCarFtn();
    }

    /// <summary>
    /// Shows buy or play depending on whether selectedObjectName + "Purchased" reads "true", then
    /// writes the bike's price by counter: 0 is free, then 5000, 10,000, 20,000 and 50,000. buyFtn
    /// parses this same text, so the label is the price actually charged. A counter above 4 leaves
    /// the label unchanged.
    /// </summary>
    void checkCarPrice()
    {

        if (PlayerPrefs.GetString(selectedObjectName + "Purchased").Equals("true"))
        {
            buyBtn.SetActive(false);
            playBtn.SetActive(true);
        }
        else
        {
            buyBtn.SetActive(true);
            playBtn.SetActive(false);
        }
        priceText.gameObject.SetActive(true);
        if (counter == 0)
        {
            priceText.text = "Free";
        }
        else if (counter == 1)
        {
            priceText.text = "$5000";
        }
        else if (counter == 2)
        {
            priceText.text = "$10,000";
        }
        else if (counter == 3)
        {
            priceText.text = "$20,000";
        }
        else if (counter == 4)
        {
            priceText.text = "$50,000";
        }
    }

    #region CarModes
    /// <summary>
    /// Called when endless or time trial is picked. It marks the way panel as shown and cancels a
    /// pending hideOneWay, so switching quickly from career back to endless keeps the panel. The
    /// entry animation plays only on the first such pick since playAnimBool was last reset.
    /// </summary>
    void playWayAnimation()
    {
        playWayEnd = true;
        CancelInvoke("hideOneWay");
        if (playWayStart && playAnimBool)
        {
            playAnimBool = false;
            oneWayPanel.GetComponent<Animation>().Play(wayAnimationStart.name, PlayMode.StopSameLayer);
        }
    }

    /// <summary>
    /// Called when career is picked. If the way panel is showing, this plays its exit animation and
    /// hides the panel once the clip has run its full length.
    /// </summary>
    void playWayEndAnimation()
    {
        if (playWayEnd)
        {
            playWayEnd = false;
            oneWayPanel.GetComponent<Animation>().Play(wayEndAnimation.name, PlayMode.StopSameLayer);
            Invoke("hideOneWay", wayEndAnimation.length);
        }
    }

    #endregion
    /// <summary>
    /// Goes back one step, checking in this order: an open insufficient-cash panel, then the bundle
    /// panel, then mode choice back to the bike shop, then level/track choice back to mode choice.
    /// From the bike shop itself it toggles the quit dialog. The escape key and a back button both
    /// arrive here.
    /// </summary>
    public void backBtnFtn()
    {
        if (insufficientCashActive) {
            closeInsufficientCashFtn();
        }
        else if (isBundleActive)
        {
            bundleCloseFtn();
        }
        else if (carSelected && !modeSelected)
        {
            // Mode panel back to the bike shop. The mode panel animates out first, along with the
            // way panel if it is showing, and only then does showCarShop run.
            mainmenu.SetActive(true);
            AdsManager.Instance.ShowInterstitial();
            bares.SetActive(false);
            modeAnimPanel.GetComponent<Animation>().Play(modeEndAnim.name, PlayMode.StopSameLayer);
            if (playWayEnd)
            {
                playWayEnd = false;
                playWayStart = true;
                oneWayPanel.GetComponent<Animation>().Play(wayEndAnimation.name, PlayMode.StopSameLayer);
                // showCarShop reopens the bike shop only after the exit animation, so the two panels
                // do not animate over each other.
                Invoke("showCarShop", wayEndAnimation.length);
            }
            else
            {
                Invoke("showCarShop", modeEndAnim.length);
            }
            carShopPanel.SetActive(true);
            // Track selection may have put a track name in selectedObjectName, so it is set back
            // to the current bike's name for checkCarPrice.
            selectedObjectName = cars[counter].name;
            lockBtn.SetActive(false);
            carSelected = false;
        }
        else if (carSelected && modeSelected)
        {
            // Level/track choice back to mode choice. The buttons reset to play, the track or
            // level panel animates out and hideEnvPanel hides it after envEnd's length, and the
            // way panel animates back in for endless or time trial.
            buyBtn.SetActive(false);
            playBtn.SetActive(true);
            lockBtn.SetActive(false);
            priceText.text = string.Empty;
            gameModePanel.SetActive(true);
            AdsManager.Instance.ShowHeyzappUnityAndAdmob();
            mainmenu.SetActive(false);
            bares.SetActive(true);
            modeSelected = false;
            envTracks.GetComponent<Animation>().Play(envEnd.name, PlayMode.StopSameLayer);
            Invoke("hideEnvPanel", envEnd.length);
            bgCareer.GetComponent<Animation>().Play(levelNamesAnim.name, PlayMode.StopSameLayer);
            oneWayPanel.SetActive(true);
            // Cancels a hideOneWay still pending from an earlier exit animation, which would
            // otherwise hide the panel that was just reactivated.
            CancelInvoke("hideOneWay");
            if (playWayStart)
            {
                oneWayPanel.GetComponent<Animation>().Play(wayAnimationStart.name, PlayMode.StopSameLayer);
                playWayEnd = true;
            }
           
        }
        else
        {
            // From the bike shop the back key toggles the quit dialog. While the dialog is open,
            // time is stopped and sound is muted; a second press closes it and restores both.
            QuitMenu = !QuitMenu;
            if (QuitMenu)
            {
                AdsManager.Instance.ShowUnityAdd();
                AdsManager.Instance.nativeaddsmall();
                AdsManager.Instance.nativeaddLarge();
                quitPanel.SetActive(true);
                AudioListener.volume = 0;
                Time.timeScale = 0;
            }
            else
            {
                quitPanel.SetActive(false);
                Time.timeScale = 1;
                AudioListener.volume = 1;
            }
        }
    }


    /// <summary>
    /// Closes the quit dialog and restores time and sound, just as a second back press does. It
    /// also clears QuitMenu so the next back press opens the dialog again, and tells AdsManager to
    /// destroy both native ads.
    /// </summary>
    public void NoQuit()
    {
        quitPanel.SetActive(false);
        QuitMenu = false;
        Time.timeScale = 1;
        AudioListener.volume = 1;
        AdsManager.Instance.Nativealargedestroy();
        AdsManager.Instance.NativeaSmalldestroy();
    }
    /// <summary>
    /// Passes the game's title and a store link to SocialNetworks.ShareURL.
    /// </summary>
    public void shareFtn()
    {
        SocialNetworks.ShareURL("Traffic Bicycle Rider 3D Racer", "https://play.google.com/store/apps/details?id=com.aldera.traffic.rider.bicycle.racer");
    }
    /// <summary>
    /// Opens a fixed store URL through Application.OpenURL.
    /// </summary>
    public void moreFtn()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Aldera+Games+Studio");
    }
    public void YesQuit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Invoked after the envEnd animation. It hides both the track panel and the level panel,
    /// whichever one was open.
    /// </summary>
    void hideEnvPanel()
    {
        envSelectionPanel.SetActive(false);
        levelSelectionPanel.SetActive(false);
    }
    #region cashCounter

    /// <summary>
    /// While a purchase is settling, steps saved cash down three times per physics step, so the
    /// counter moves toward updatedCash at a fixed rate that does not depend on frame rate.
    /// </summary>
    void FixedUpdate()
    {
        if (startCounter)
        {

            countCashDown();
            countCashDown();
            countCashDown();

        }
    }
    /// <summary>
    /// Moves saved cash one step toward updatedCash, with the step size chosen by the remaining
    /// gap. The first two checks are separate ifs, so a gap over 5000 loses 600 per call: cash
    /// 20000 heading to 10000 goes to 19500, then 19400. Gaps over 2500 lose 100, over 50 lose 50,
    /// over 10 lose 10, and smaller ones lose 1. No step exceeds the gap, so cash lands exactly on
    /// updatedCash.
    /// </summary>
    void countCashDown()
    {
        if (PlayerPrefs.GetInt("cash") > updatedCash)
        {
            if (PlayerPrefs.GetInt("cash") > updatedCash + 5000)
            {
                PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") - 500);
                cashText.text = PlayerPrefs.GetInt("cash") + string.Empty;

            }
            if (PlayerPrefs.GetInt("cash") > updatedCash + 2500)
            {
                PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") - 100);
                cashText.text = PlayerPrefs.GetInt("cash") + string.Empty;

            }
            else if (PlayerPrefs.GetInt("cash") > updatedCash + 50)
            {
                PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") - 50);
                cashText.text = PlayerPrefs.GetInt("cash") + string.Empty;

            }
            else if (PlayerPrefs.GetInt("cash") > updatedCash + 10)
            {
                PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") - 10);
                cashText.text = PlayerPrefs.GetInt("cash") + string.Empty;

            }
            else
            {
                PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") - 1);
                cashText.text = PlayerPrefs.GetInt("cash") + string.Empty;

            }
        }
        else
        {
            // Cash is no longer above updatedCash, so FixedUpdate stops calling this.
            startCounter = false;
        }
    }
    #endregion


    #region carPrices
    /// <summary>
    /// Bike models, one per counter index. Their GameObject names are the prefixes of the
    /// "Purchased" keys.
    /// </summary>
    public GameObject[] cars;
    /// <summary>
    /// Set once a race load has started. It blocks a second load and disables the escape key.
    /// </summary>
    bool playClicked;
    /// <summary>
    /// carSelected and modeSelected together encode the menu step: neither set means the bike shop,
    /// carSelected alone means mode choice, and both set means level or track choice.
    /// </summary>
    bool carSelected;
    bool modeSelected;
    public GameObject envSelectionPanel;
    public GameObject loadingBarPanel;
    public GameObject loadingBarCareerPanel;
    public GameObject gameModePanel;
    public GameObject oneWayPanel;
    public GameObject levelSelectionPanel;
    public GameObject modeAnimPanel;
    public GameObject bundlePanel;
    /// <summary>
    /// Static index of the bike on show, shared across instances and kept across scene loads.
    /// </summary>
    public static int counter;

    /// <summary>
    /// mainmenu and bares are switched in opposite directions at each step change.
    /// </summary>
    public GameObject playBtn, buyBtn, lockBtn,mainmenu,bares;
    string price1;
    /// <summary>
    /// The cash value the countdown aims for: the displayed cash minus the price at the time of
    /// purchase.
    /// </summary>
    int updatedCash;
    /// <summary>
    /// Purchase key prefix for the item on screen: a bike's GameObject name, or "desert" or "hill"
    /// as set by track selection.
    /// </summary>
    string selectedObjectName;
    /// <summary>
    /// Quit dialog state, toggled by backBtnFtn and cleared by NoQuit.
    /// </summary>
    bool QuitMenu;
    public GameObject quitPanel;
    string levelname;
    string cashString;
    string tempCash;
    /// <summary>
    /// True while countCashDown is still moving saved cash toward updatedCash.
    /// </summary>
    bool startCounter;
    /// <summary>
    /// playWayEnd is true while the way panel is showing and will still need its exit animation.
    /// playWayStart says whether the current mode uses the way panel at all.
    /// </summary>
    bool playWayEnd;
    bool playWayStart;
    
    #endregion

    /// <summary>
    /// Reads the price from priceText and the current cash from cashText, dropping "$" and "," so
    /// that "$10,000" becomes 10000. The affordability check uses saved cash, while the target
    /// updatedCash uses the displayed figure.
    /// </summary>
    public void buyFtn()
    {
       
        price1 = priceText.text.ToString();
        price1 = price1.Replace("$",string.Empty);
        price1 = price1.Replace(",", string.Empty);
        price1 = price1.Trim();

        cashString = cashText.text.ToString();
        cashString = cashString.Replace("$",string.Empty);
        cashString = cashString.Replace(",",string.Empty);
        cashString = cashString.Trim();
        // When the item is affordable, it is marked owned and saved at once. The cash itself is
        // deducted only gradually by countCashDown, toward updatedCash = cash - price; for
        // example, 25000 - 10000 = 15000.
        if (int.Parse(price1) <= PlayerPrefs.GetInt("cash"))
        {
            updatedCash = int.Parse(cashString) - int.Parse(price1);
            startCounter = true;
            tempCash = PlayerPrefs.GetInt("cash").ToString();
            PlayerPrefs.SetString(selectedObjectName + "Purchased", "true");
            PlayerPrefs.Save();

            // Track purchases also make the bought track current and refresh the track buttons'
            // textures.
            if (selectedObjectName.Contains("hill") || selectedObjectName.Contains("desert"))
            {
                resetTrackTexture();
            }
            buyBtn.SetActive(false);
            playBtn.SetActive(true);
        }
        else
        {
            // Not enough saved cash: nothing is saved and the insufficient-cash panel opens.
            openInsufficientCashFtn();
        }
    }

    #region InsufficientCashPanel

    void openInsufficientCashFtn()
    {
        insufficientCashPanel.SetActive(true);
        insufficientCashActive = true;
    }

    public void closeInsufficientCashFtn()
    {
        insufficientCashPanel.SetActive(false);
        insufficientCashActive = false;
    }

    #endregion

    #region envAndLevels

    /// <summary>
    /// One glow object per career level and one per track. manageGlowBarCareer and manageGlowBarEnv
    /// keep exactly one active in each array, and checkTrackPrice reads which track glow is active.
    /// </summary>
    public GameObject[] glowBarCareer;
    public GameObject[] glowBarEnv;
    /// <summary>
    /// After a track is bought, marks it owned and saves it as current ("desert" becomes 1, any
    /// other name 2). It then asks the trackPreference component on the parents of track glows 1
    /// and 2 to run checkTexture.
    /// </summary>
    void resetTrackTexture()
    {
        envPurchased = true;
        if (selectedObjectName.Contains("desert"))
        {
            PlayerPrefs.SetInt("tracks", 1);
        }
        else
        {
            PlayerPrefs.SetInt("tracks", 2);
        }
        glowBarEnv[1].transform.parent.GetComponent<trackPreference>().checkTexture();
        glowBarEnv[2].transform.parent.GetComponent<trackPreference>().checkTexture();
    }
    #endregion

    #region ModeWay

    public GameObject watchVideoBtn;

    /// <summary>
    /// Saves the mode named by the pressed button and shows or hides the way panel to suit: career
    /// plays the panel's exit animation, while endless and time trial bring it in. The glow then
    /// moves to the pressed button.
    /// </summary>
    public void ModeSelectedFtn()
    {
        if (currentBtn.currentSelectedGameObject.name.Equals("career"))
        {
            PlayerPrefs.SetString("Mode", "Levels");
            playWayStart = false;
            // Resetting playAnimBool lets the next endless or time trial pick replay the way
            // panel's entry animation.
            playAnimBool = true;
            playWayEndAnimation();
        }

        if (currentBtn.currentSelectedGameObject.name.Equals("endless"))
        {
            PlayerPrefs.SetString("Mode", "endless");
            playWayStart = true;
            oneWayPanel.SetActive(true);
            playWayAnimation();
        }
        if (currentBtn.currentSelectedGameObject.name.Equals("time trail"))
        {
            PlayerPrefs.SetString("Mode", "timeTrail");
            oneWayPanel.SetActive(true);
            playWayStart = true;
            playWayAnimation();
        }

        checkGlowofModeFtn();

    }

    /// <summary>
    /// Invoked after the way panel's exit animation. playWayAnimation, playBtnFtn and backBtnFtn
    /// cancel it whenever the panel must stay visible.
    /// </summary>
    void hideOneWay()
    {
        oneWayPanel.SetActive(false);
    }

    /// <summary>
    /// Lights the pressed mode button's glow and turns off its siblings' glows. The three mode
    /// buttons must be children 0, 1 and 2 of one parent, in the order career, endless, time trail,
    /// each with its glow as its first child.
    /// </summary>
    public void checkGlowofModeFtn()
    {
        if (currentBtn.currentSelectedGameObject.name.Equals("career"))
        {

            currentBtn.currentSelectedGameObject.transform.parent.GetChild(0).GetChild(0).gameObject.SetActive(true);
            currentBtn.currentSelectedGameObject.transform.parent.GetChild(1).GetChild(0).gameObject.SetActive(false);
            currentBtn.currentSelectedGameObject.transform.parent.GetChild(2).GetChild(0).gameObject.SetActive(false);

        }

        if (currentBtn.currentSelectedGameObject.name.Equals("endless"))
        {

            currentBtn.currentSelectedGameObject.transform.parent.GetChild(0).GetChild(0).gameObject.SetActive(false);
            currentBtn.currentSelectedGameObject.transform.parent.GetChild(1).GetChild(0).gameObject.SetActive(true);
            currentBtn.currentSelectedGameObject.transform.parent.GetChild(2).GetChild(0).gameObject.SetActive(false);

        }

        if (currentBtn.currentSelectedGameObject.name.Equals("time trail"))
        {

            currentBtn.currentSelectedGameObject.transform.parent.GetChild(0).GetChild(0).gameObject.SetActive(false);
            currentBtn.currentSelectedGameObject.transform.parent.GetChild(1).GetChild(0).gameObject.SetActive(false);
            currentBtn.currentSelectedGameObject.transform.parent.GetChild(2).GetChild(0).gameObject.SetActive(true);

        }

    }
    /// <summary>
    /// Saves "oneWay" or "twoWay" for the pressed direction button, then moves the glow the same
    /// way checkGlowofModeFtn does, across two sibling buttons.
    /// </summary>
    public void waySelectedFtn()
    {
        if (currentBtn.currentSelectedGameObject.name.Equals("One Way"))
        {
            PlayerPrefs.SetString("Way", "oneWay");
        }

        if (currentBtn.currentSelectedGameObject.name.Equals("two Way"))
        {

            PlayerPrefs.SetString("Way", "twoWay");

        }
        checkGlowofWayFtn();

    }

    public void checkGlowofWayFtn()
    {

        if (currentBtn.currentSelectedGameObject.name.Equals("One Way"))
        {
            currentBtn.currentSelectedGameObject.transform.parent.GetChild(0).GetChild(0).gameObject.SetActive(true);
            currentBtn.currentSelectedGameObject.transform.parent.GetChild(1).GetChild(0).gameObject.SetActive(false);


        }
        if (currentBtn.currentSelectedGameObject.name.Equals("two Way"))
        {

            currentBtn.currentSelectedGameObject.transform.parent.GetChild(0).GetChild(0).gameObject.SetActive(false);
            currentBtn.currentSelectedGameObject.transform.parent.GetChild(1).GetChild(0).gameObject.SetActive(true);

        }

    }
    #endregion
    /// <summary>
    /// Event system cached in Awake. Every button handler reads the pressed button from it.
    /// </summary>
    EventSystem currentBtn;

    /// <summary>
    /// Invoked halfway through the bike change animation after the first play press. It replaces
    /// the shop with the mode panel and, for endless or time trial, animates the way panel in and
    /// marks it for a later exit animation.
    /// </summary>
    void hideCarShop()
    {
        carShopPanel.SetActive(false);
        gameModePanel.SetActive(true);
        AdsManager.Instance.ShowHeyzappAmob();
        mainmenu.SetActive(false);
        bares.SetActive(true);
        oneWayPanel.SetActive(true);
        if (playWayStart)
        {
            oneWayPanel.GetComponent<Animation>().Play(wayAnimationStart.name, PlayMode.StopSameLayer);
            playWayEnd = true;
        }
    }

    /// <summary>
    /// Moves forward one step per press. In the shop it saves the bike's colour string and moves to
    /// mode choice. In mode choice it animates the mode panel out and opens level or track choice
    /// through turnOffAfterAnim. In level or track choice it starts loading if the level is
    /// unlocked or the track is owned.
    /// </summary>
    public void playBtnFtn()
    {
       
        if (!carSelected && !modeSelected)
        {
            priceText.text = string.Empty;

            // counter values 0 to 4 map to "orange", "blue", "yellow", "white" and "red". Any
            // other counter leaves selectedCar unchanged.
            if (counter==0)
            {
                PlayerPrefs.SetString("selectedCar","orange");
            }
            
            else if (counter == 4)
            {
                PlayerPrefs.SetString("selectedCar", "red");
            }
            else if (counter == 3)
            {
                PlayerPrefs.SetString("selectedCar", "white");
            }
            else if (counter == 2)
            {
                PlayerPrefs.SetString("selectedCar", "yellow");
            }
            else if (counter == 1)
            {
                PlayerPrefs.SetString("selectedCar", "blue");
            }
            // A pending hideOneWay is cancelled so that hideCarShop can show the way panel again.
            CancelInvoke("hideOneWay");
            carSelected = true;
            specs.GetComponent<Animation>().Play(changeCarSpecs.name, PlayMode.StopSameLayer);
            carImage.GetComponent<Animation>().Play(changeCarImages.name, PlayMode.StopSameLayer);
            // The mode panel replaces the shop halfway through the change animation.
            Invoke("hideCarShop", changeCarImages.length / 2);
            mainmenu.SetActive(true);
            bares.SetActive(false);
        }
        else if (carSelected && !modeSelected)
        {
            AdsManager.Instance.ShowUnityAddAndAdmob();
            modeSelected = true;
            mainmenu.SetActive(false);
            bares.SetActive(true);
            modeAnimPanel.GetComponent<Animation>().Play(modeEndAnim.name, PlayMode.StopSameLayer);
            // If the way panel is showing, its exit animation is waited out instead of the mode
            // panel's.
            if (playWayEnd)
            {
                playWayEnd = false;
                playWayStart = true;
                oneWayPanel.GetComponent<Animation>().Play(wayEndAnimation.name, PlayMode.StopSameLayer);
                Invoke("turnOffAfterAnim", wayEndAnimation.length);
            }
            else
            {
                Invoke("turnOffAfterAnim", modeEndAnim.length);
            }
        }
        else
        {
            mainmenu.SetActive(false);
            bares.SetActive(true);

            if (PlayerPrefs.GetString("Mode").Equals("Levels"))
            {
                // Career loads only when the level's "levelNUnlocked" key is "true". Awake writes it
                // for level 1.
                if (PlayerPrefs.GetString("level" + PlayerPrefs.GetInt("levels") + "Unlocked").Equals("true"))
                {
                   // playClicked ensures that repeated presses during loading start only one load.
                   if (!playClicked)
                    {
                        playClicked = true;
                        LoadScene();
                        
                    }

                }
            }
            else
            {
                // Endless and time trial need the current track to be owned. envPurchased is
                // maintained by setTextures, envSelection, checkTrackPrice and purchases.
                if (envPurchased)
                {
                    if (!playClicked)
                    {
                        playClicked = true;
                        LoadScene();
                    }
                }
            }
        }
    }
    //==================================AD RELATED==================
    public void resetTrackAfterVideo(string envName)
    {
        // Public entry point used after a video is watched for "hill" or "desert". It enables play
        // only if that track's purchase key already reads "true"; otherwise only the lock button
        // is hidden. Both track buttons' textures are refreshed either way.
        lockBtn.SetActive(false);
        if (envName.Equals("hill"))
        {
            if (PlayerPrefs.GetString("hillPurchased").Equals("true"))
            {
                envPurchased = true;
                buyBtn.SetActive(false);
                playBtn.SetActive(true);
            }
        }
        else if (envName.Equals("desert"))
        {
            if (PlayerPrefs.GetString("desertPurchased").Equals("true"))
            {
                envPurchased = true;
                buyBtn.SetActive(false);
                playBtn.SetActive(true);
            }
        }
        glowBarEnv[1].transform.parent.GetComponent<trackPreference>().checkTexture();
        glowBarEnv[2].transform.parent.GetComponent<trackPreference>().checkTexture();
    }

    /// <summary>
    /// Re-derives price, ownership and buttons from whichever track glow is active when the track
    /// panel opens, much as envSelection does for a pressed button, and saves that track as
    /// current. The price label is set but hidden, and buyFtn still reads it.
    /// </summary>
    void checkTrackPrice()
    {
        lockBtn.SetActive(false);
        if (glowBarEnv[0].activeSelf)
        {
            priceText.text = "Free";
            priceText.gameObject.SetActive(false);
            envPurchased = true;
            buyBtn.SetActive(false);
            playBtn.SetActive(true);

            // Track 0 becomes current when its purchase key is set, which Awake does.
            if (PlayerPrefs.GetString("chowkPurchased").Equals("true"))
            {
                PlayerPrefs.SetInt("tracks", 0);
            }
        }
        else if (glowBarEnv[1].activeSelf)
        {
            // Track 1 is saved as current even when it is not owned; envPurchased alone then
            // blocks play.
            priceText.text = "$10,000";
            PlayerPrefs.SetInt("tracks", 1);
            priceText.gameObject.SetActive(false);

            if (PlayerPrefs.GetString("desertPurchased").Equals("true"))
            {
                envPurchased=true;
            }
            else 
            {
                // The track's name becomes the purchase key, as in envSelection. The pressed button
                // here is the play button, so its name is not used.
                selectedObjectName = "desert";
                envPurchased=false;
                buyBtn.SetActive(true);
                playBtn.SetActive(false);
            }
        }
        else if (glowBarEnv[2].activeSelf)
        {
            priceText.text = "$15,000";
            PlayerPrefs.SetInt("tracks", 2);
            priceText.gameObject.SetActive(false);

            if (PlayerPrefs.GetString("hillPurchased").Equals("true"))
            {
                envPurchased = true;
            }
            else
            {
                selectedObjectName = "hill";
                envPurchased = false;
                buyBtn.SetActive(true);
                playBtn.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Invoked after the mode panel's exit animation. In career it opens level choice through
    /// checkLevelStatus; otherwise it opens track choice through checkTrackPrice. Either way it
    /// then hides the mode panel.
    /// </summary>
    void turnOffAfterAnim()
    {
        if (PlayerPrefs.GetString("Mode").Equals("Levels"))
        {
            levelSelectionPanel.SetActive(true);
            checkLevelStatus();
            print("ads unity////");
            AdsManager.Instance.ShowUnityAddAndAdmob();
        }

        else
        {
            print("ads unity");
            AdsManager.Instance.ShowUnityAddAndAdmob();
            checkTrackPrice();
            envSelectionPanel.SetActive(true);
        }
        gameModePanel.SetActive(false);
    }
    /// <summary>
    /// Opens level or track choice directly, without animations or status checks, and sets
    /// modeSelected so the next play press loads the race.
    /// </summary>
    public void playAfterModeFtn()
    {
        if (PlayerPrefs.GetString("Mode").Equals("Levels"))
        {
            levelSelectionPanel.SetActive(true);
        }

        else
        {

            envSelectionPanel.SetActive(true);
        }
        modeSelected = true;
        oneWayPanel.SetActive(false);
        gameModePanel.SetActive(false);
    }
    /// <summary>
    /// Sets the buttons for the saved level. Level 1 is always playable; levels 2 to 8 show play
    /// when "levelNUnlocked" reads "true" and show the lock otherwise. Buy is always hidden, and
    /// the glow bar at level minus one is lit.
    /// </summary>
    void checkLevelStatus()
    {

        if (PlayerPrefs.GetInt("levels") == 1)
        {
            playBtn.SetActive(true);
            lockBtn.SetActive(false);
            buyBtn.SetActive(false);
            manageGlowBarCareer(0);
        }
        else if (PlayerPrefs.GetInt("levels") == 2)
        {
            if (PlayerPrefs.GetString("level2Unlocked").Equals("true"))
            {
                playBtn.SetActive(true);
                lockBtn.SetActive(false);
                buyBtn.SetActive(false);
            }
            else
            {
                playBtn.SetActive(false);
                lockBtn.SetActive(true);
                buyBtn.SetActive(false);
            }
            manageGlowBarCareer(1);

        }
        else if (PlayerPrefs.GetInt("levels") == 3)
        {
            if (PlayerPrefs.GetString("level3Unlocked").Equals("true"))
            {
                playBtn.SetActive(true);
                lockBtn.SetActive(false);
                buyBtn.SetActive(false);
            }
            else
            {
                playBtn.SetActive(false);
                lockBtn.SetActive(true);
                buyBtn.SetActive(false);
            }
            manageGlowBarCareer(2);
        }
        else if (PlayerPrefs.GetInt("levels") == 4)
        {
            if (PlayerPrefs.GetString("level4Unlocked").Equals("true"))
            {
                playBtn.SetActive(true);
                lockBtn.SetActive(false);
                buyBtn.SetActive(false);
            }
            else
            {
                playBtn.SetActive(false);
                lockBtn.SetActive(true);
                buyBtn.SetActive(false);
            }
            manageGlowBarCareer(3);

        }
        else if (PlayerPrefs.GetInt("levels") == 5)
        {
            if (PlayerPrefs.GetString("level5Unlocked").Equals("true"))
            {
                playBtn.SetActive(true);
                lockBtn.SetActive(false);
                buyBtn.SetActive(false);
            }
            else
            {
                playBtn.SetActive(false);
                lockBtn.SetActive(true);
                buyBtn.SetActive(false);
            }
            manageGlowBarCareer(4);

        }
        else if (PlayerPrefs.GetInt("levels") == 6)
        {
            if (PlayerPrefs.GetString("level6Unlocked").Equals("true"))
            {
                playBtn.SetActive(true);
                lockBtn.SetActive(false);
                buyBtn.SetActive(false);
            }
            else
            {
                playBtn.SetActive(false);
                lockBtn.SetActive(true);
                buyBtn.SetActive(false);
            }
            manageGlowBarCareer(5);
        }

        if (PlayerPrefs.GetInt("levels") == 7)
        {
            if (PlayerPrefs.GetString("level7Unlocked").Equals("true"))
            {
                playBtn.SetActive(true);
                lockBtn.SetActive(false);
                buyBtn.SetActive(false);
            }
            else
            {
                playBtn.SetActive(false);
                lockBtn.SetActive(true);
                buyBtn.SetActive(false);
            }
            manageGlowBarCareer(6);

        }
        if (PlayerPrefs.GetInt("levels") == 8)
        {
            if (PlayerPrefs.GetString("level8Unlocked").Equals("true"))
            {
                playBtn.SetActive(true);
                lockBtn.SetActive(false);
                buyBtn.SetActive(false);
            }
            else
            {
                playBtn.SetActive(false);
                lockBtn.SetActive(true);
                buyBtn.SetActive(false);
            }
            manageGlowBarCareer(7);

        }
    }

    /// <summary>
    /// Handles a press on a level button, "level1" to "level8". It saves the level, sets play or
    /// lock the same way checkLevelStatus does, and moves the glow bar.
    /// </summary>
    public void levelSelection()
    {
        bgCareer.GetComponent<Animation>().Play(levelNamesAnim.name, PlayMode.StopSameLayer);
        // Replaces any pending sprite reset, so after several quick presses the sprites are set
        // only once, 0.3 s after the last press, from whichever level was saved last.
        CancelInvoke("resetCareerImages");
        Invoke("resetCareerImages", 0.3f);
        if (currentBtn.currentSelectedGameObject.name.Equals("level1"))
        {
            PlayerPrefs.SetInt("levels", 1);
            playBtn.SetActive(true);
            lockBtn.SetActive(false);
            buyBtn.SetActive(false);
            manageGlowBarCareer(0);
        }

        if (currentBtn.currentSelectedGameObject.name.Equals("level2"))
        {
            PlayerPrefs.SetInt("levels", 2);
            if (PlayerPrefs.GetString("level2Unlocked").Equals("true"))
            {
                playBtn.SetActive(true);
                lockBtn.SetActive(false);
                buyBtn.SetActive(false);
            }
            else
            {
                playBtn.SetActive(false);
                lockBtn.SetActive(true);
                buyBtn.SetActive(false);
            }
            manageGlowBarCareer(1);
        }

        if (currentBtn.currentSelectedGameObject.name.Equals("level3"))
        {
            PlayerPrefs.SetInt("levels", 3);
            if (PlayerPrefs.GetString("level3Unlocked").Equals("true"))
            {
                playBtn.SetActive(true);
                lockBtn.SetActive(false);
                buyBtn.SetActive(false);
            }
            else
            {
                playBtn.SetActive(false);
                lockBtn.SetActive(true);
                buyBtn.SetActive(false);
            }
            manageGlowBarCareer(2);
        }

        if (currentBtn.currentSelectedGameObject.name.Equals("level4"))
        {
            PlayerPrefs.SetInt("levels", 4);
            if (PlayerPrefs.GetString("level4Unlocked").Equals("true"))
            {
                playBtn.SetActive(true);
                lockBtn.SetActive(false);
                buyBtn.SetActive(false);
            }
            else
            {
                playBtn.SetActive(false);
                lockBtn.SetActive(true);
                buyBtn.SetActive(false);
            }
            manageGlowBarCareer(3);
        }

        if (currentBtn.currentSelectedGameObject.name.Equals("level5"))
        {
            PlayerPrefs.SetInt("levels", 5);
            if (PlayerPrefs.GetString("level5Unlocked").Equals("true"))
            {
                playBtn.SetActive(true);
                lockBtn.SetActive(false);
                buyBtn.SetActive(false);
            }
            else
            {
                playBtn.SetActive(false);
                lockBtn.SetActive(true);
                buyBtn.SetActive(false);
            }
            manageGlowBarCareer(4);
        }

        if (currentBtn.currentSelectedGameObject.name.Equals("level6"))
        {
            PlayerPrefs.SetInt("levels", 6);
            if (PlayerPrefs.GetString("level6Unlocked").Equals("true"))
            {
                playBtn.SetActive(true);
                lockBtn.SetActive(false);
                buyBtn.SetActive(false);
            }
            else
            {
                playBtn.SetActive(false);
                lockBtn.SetActive(true);
                buyBtn.SetActive(false);
            }
            manageGlowBarCareer(5);
        }

        if (currentBtn.currentSelectedGameObject.name.Equals("level7"))
        {
            PlayerPrefs.SetInt("levels", 7);
            if (PlayerPrefs.GetString("level7Unlocked").Equals("true"))
            {
                playBtn.SetActive(true);
                lockBtn.SetActive(false);
                buyBtn.SetActive(false);
            }
            else
            {
                playBtn.SetActive(false);
                lockBtn.SetActive(true);
                buyBtn.SetActive(false);
            }
            manageGlowBarCareer(6);
        }
        if (currentBtn.currentSelectedGameObject.name.Equals("level8"))
        {
            PlayerPrefs.SetInt("levels", 8);
            if (PlayerPrefs.GetString("level8Unlocked").Equals("true"))
            {
                playBtn.SetActive(true);
                lockBtn.SetActive(false);
                buyBtn.SetActive(false);
            }
            else
            {
                playBtn.SetActive(false);
                lockBtn.SetActive(true);
                buyBtn.SetActive(false);
            }
            manageGlowBarCareer(7);
        }
    }

    /// <summary>
    /// Turns all career glows off, then turns the one at levelNO on; levelNO must be within the
    /// array.
    /// </summary>
    void manageGlowBarCareer(int levelNO)
    {
        for (int a = 0; a < glowBarCareer.Length; a++)
        {
            glowBarCareer[a].SetActive(false);
        }
        glowBarCareer[levelNO].SetActive(true);
    }

    /// <summary>
    /// Sets the level name and description sprites from the saved level, at index level minus one.
    /// It runs 0.3 s after levelSelection starts the background animation.
    /// </summary>
    void resetCareerImages()
    {
        if (PlayerPrefs.GetInt("levels") == 1)
        {
            levelDescrip.sprite = levelDescription[0];
            levelName.sprite = levelNames[0];
        }
        else
        if (PlayerPrefs.GetInt("levels") == 2)
        {
            levelDescrip.sprite = levelDescription[1];
            levelName.sprite = levelNames[1];
        }

        else
        if (PlayerPrefs.GetInt("levels") == 3)
        {
            levelDescrip.sprite = levelDescription[2];
            levelName.sprite = levelNames[2];
        }
        else
        if (PlayerPrefs.GetInt("levels") == 4)
        {
            levelDescrip.sprite = levelDescription[3];
            levelName.sprite = levelNames[3];
        }
        else
        if (PlayerPrefs.GetInt("levels") == 5)
        {
            levelDescrip.sprite = levelDescription[4];
            levelName.sprite = levelNames[4];
        }
        else
        if (PlayerPrefs.GetInt("levels") == 6)
        {
            levelDescrip.sprite = levelDescription[5];
            levelName.sprite = levelNames[5];
        }
        else
        if (PlayerPrefs.GetInt("levels") == 7)
        {
            levelDescrip.sprite = levelDescription[6];
            levelName.sprite = levelNames[6];
        }
        else
        if (PlayerPrefs.GetInt("levels") == 8)
        {
            levelDescrip.sprite = levelDescription[7];
            levelName.sprite = levelNames[7];
        }
    }

    /// <summary>
    /// Handles a press on a track button named "chowk", "desert" or "hill". chowk is free and
    /// always playable. The other two set their price label but hide it, save themselves as
    /// current, and then either enable play if owned or enable buy, using the button's name as the
    /// purchase key.
    /// </summary>
    public void envSelection()
    {
        if (currentBtn.currentSelectedGameObject.name.Equals("chowk"))
        {
            priceText.text = "Free";
            priceText.gameObject.SetActive(false);
            envPurchased = true;
            buyBtn.SetActive(false);
            playBtn.SetActive(true);
            if (PlayerPrefs.GetString("chowkPurchased").Equals("true"))
            {
                PlayerPrefs.SetInt("tracks", 0);
            }
            manageGlowBarEnv(0);
        }

        if (currentBtn.currentSelectedGameObject.name.Equals("desert"))
        {
            priceText.text = "$10,000";
            PlayerPrefs.SetInt("tracks", 1);
            priceText.gameObject.SetActive(false);
            if (PlayerPrefs.GetString("desertPurchased").Equals("true"))
            {
                buyBtn.SetActive(false);
                playBtn.SetActive(true);
                envPurchased=true;
            }
            else
            {
                selectedObjectName = currentBtn.currentSelectedGameObject.name;
                envPurchased=false;
                buyBtn.SetActive(true);
                playBtn.SetActive(false);
            }
            manageGlowBarEnv(1);
        }

        if (currentBtn.currentSelectedGameObject.name.Equals("hill"))
        {
            priceText.text = "$15,000";
            PlayerPrefs.SetInt("tracks", 2);
            priceText.gameObject.SetActive(false);
            if (PlayerPrefs.GetString("hillPurchased").Equals("true"))
            {
                buyBtn.SetActive(false);
                playBtn.SetActive(true);
                envPurchased=true;
            }
            else
            {
                selectedObjectName = currentBtn.currentSelectedGameObject.name;
                envPurchased=false;
                buyBtn.SetActive(true);
                playBtn.SetActive(false);
            }
            manageGlowBarEnv(2);
        }
    }

    /// <summary>
    /// Uses the same one-active pattern as manageGlowBarCareer, over the track glows;
    /// checkTrackPrice later reads which of them is active.
    /// </summary>
    void manageGlowBarEnv(int trackNO)
    {
        for (int a = 0; a < glowBarEnv.Length; a++)
        {
            glowBarEnv[a].SetActive(false);
        }
        glowBarEnv[trackNO].SetActive(true);
    }
}
