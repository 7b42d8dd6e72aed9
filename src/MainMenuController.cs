/*
 * Drives the main menu. It fills a grid whose first NUMBER_OF_PACKS slots hold purchase entries
 * (ad removal and aircraft packs) and whose remaining slots each show one aircraft, lets the
 * player pick an aircraft and step through its missions, and shows price, fuel, money, weather,
 * lock and completion state for that choice. Start loads the aircraft list and fills the grid,
 * then calls processScrollButtonClick, which runs selectButton, setMissionToPlay, changeAircraft
 * (and through it changeMission) and the weather and price updates. Selection, mission, weather,
 * ownership and pack flags are kept in PlayerPrefs and currency balances in Unibiller. Starting a
 * flight or replay saves the selection and loads the Loading scene with TO_LOAD set to GameScene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainMenuController : MonoBehaviour {

    public Camera PurchaseCamera;
    public Camera uiRootCamera;

    public PlaneTween planeTween;

   
    /// <summary>
    /// The enum member names are compared as strings with the group passed to
    /// coroutinePackPurchased, so each name must match a purchase group exactly. Jet maps to the
    /// OWN_ARMY_PACK flag.
    /// </summary>
    private enum PackType
    {
        Small,
        Comercial,
        Cargo,
        Jet,
    }

    static private string CURRENCY_MONEY = "F.S. Points";
    
    /// <summary>
    /// Set in Awake and returned by sharedInstance, so other code can reach the menu that was
    /// loaded most recently.
    /// </summary>
    static private MainMenuController instance;

    public UISprite spriteFuelIndicator;

    public UILabel labelAvailableMoney;
    public UILabel labelMissionCount;
    public UILabel labelMissionDescription;
    public UILabel labelPlaneName;
    public UISprite spriteMissionCompleted;
    public UISprite spritePreview;
    public UISprite spriteLockedMission;
    
    public UIButton buttonChangeWeather;    
    public UIButton buttonPreviousMission;
    public UIButton buttonNextMission;
    public UIButton buttonFlyNow;
    public UIButton buttonBuyNow;
    public UIButton buttonRemoveADs;
    public UIButton buttonQuitGame;
    public UIButton buttonMoreGas;
    public UIButton buttonRestore;
    public UIButton buttonViewReplay;

    public static string CURRENT_MISSION = "CURRENT_MISSION";
    private MissionPlane currentMissionPlane;
    private int currentMissionIndex;
    private Mission currentMission;
    /// <summary>
    /// This many leading grid slots hold purchase entries. Aircraft i in arrayListOfMissionPlane
    /// sits in grid slot i + NUMBER_OF_PACKS, so with 7, aircraft 0 is in slot 7.
    /// </summary>
    static private int NUMBER_OF_PACKS = 7;
    public static string OWN_AIRCRAFT = "SpriteOwnAircraft";
    public static string LABEL_PRICE = "LabelPrice";
    public static string SELECTION = "SpriteSelected";
    public static string SELECTED_AIRCRAFT = "SELECTED_AIRCRAFT";

    /// <summary>
    /// Upper limit for gas. The fuel sprite saturates here, the More Gas button only buys below it,
    /// and debitGas also removes any balance above it.
    /// </summary>
    static private int MAX_GAS = 10;
    static private int MAX_MISSIONS_COUNT = 10;
    static private int MAX_MISSIONS_PER_AIRCRAFT = 6;
    static private float PACK_SALE = 0.8f;
    /// <summary>
    /// Cost of one unit of gas in F.S. Points. It is also the amount credited when the money
    /// balance is found below zero.
    /// </summary>
    static private int FUEL_PRICE = 100;

    /// <summary>
    /// Static, so it keeps its value across scene loads within one run. While it is still -1, Start
    /// uses aircraft 1. After that, Start reads the saved SELECTED_AIRCRAFT value instead.
    /// </summary>
    public static int currentAircraftIndex = -1;
    System.Collections.ArrayList arrayListOfMissionPlane;

    System.Collections.ArrayList arrayListOfMissions = new System.Collections.ArrayList();

    private int weatherIndex;
    
    public GameObject panelOffer;

    private GameObject planeToSpawn;

    public UIGrid grid;
    /// <summary>
    /// Selection sprite currently shown in the grid. selectButton hides it before showing the new
    /// one, so only one slot appears highlighted.
    /// </summary>
    private UISprite lastSelected;

    private int indexPreview;

    /// <summary>
    /// ChildrenList on the grid that supplies the slot transforms by index. Start must assign it
    /// before loadAircrafts or selectButton runs.
    /// </summary>
    private ChildrenList gridChildrenList;

    /// <summary>
    /// Busy flags that make coroutinePackPurchased and coroutineAircraftPurchased wait one frame at
    /// a time until an earlier call of the same kind has finished.
    /// </summary>
    private bool lockedPack = false;
    private bool lockedAircraft = false;

    /// <summary>
    /// Shows the slot's owned marker only when the purchase controller reports that this aircraft
    /// is owned.
    /// </summary>
    private void showOwnLabel(Transform transformButton, MissionPlane aircraft)
    {
        UISprite spriteOwnAircraft = transformButton.FindChild(OWN_AIRCRAFT).GetComponent<UISprite>();

        if (AircraftPurchaseController.sharedInstace().ownAircraft(aircraft))
        {
            spriteOwnAircraft.enabled = true;
        }
        else
        {
            spriteOwnAircraft.enabled = false;
        }

    }

    /// <summary>
    /// Refreshes every grid slot. For slot i at or past NUMBER_OF_PACKS that still has an aircraft
    /// (i - 7 &lt; count), the icon becomes prefabName + "_icon" and the owned marker follows
    /// ownership. Every other slot first has its marker enabled. Slots 1 to 6 then adjust it from
    /// ad and pack state. The method does nothing until arrayListOfMissionPlane has been loaded.
    /// </summary>
    private void loadAircrafts()
    {
        if (arrayListOfMissionPlane != null)
        {
            for (int i = 0; i < gridChildrenList.listOfTransform.Length; i++)
            {
                Transform slot = gridChildrenList.listOfTransform[i];

                if ((i >= NUMBER_OF_PACKS) && ((i - NUMBER_OF_PACKS) < arrayListOfMissionPlane.Count))
                {
                    
                    UISprite iconSprite = slot.GetComponent<UISprite>();

                    MissionPlane aircraft = (MissionPlane)arrayListOfMissionPlane[i - NUMBER_OF_PACKS];

                    iconSprite.spriteName = aircraft.prefabName + "_icon";

                    showOwnLabel(slot, aircraft);
                }
                else
                {
                    UISprite ownAircraftSprite = slot.FindChild(OWN_AIRCRAFT).GetComponent<UISprite>();

                    ownAircraftSprite.enabled = true;

                    // Slot 1's marker is hidden while ads are still shown and visible once they
                    // are not.
                    if (i == 1)
                    {

                        if (TGMediation.ShouldShowAds())
                        {
                            ownAircraftSprite.enabled = false;
                        }
                        else
                        {
                            ownAircraftSprite.enabled = true;
                        }
                    }

                    else if (i == 2)
                    {

                        // Slots 2 to 5 show "OwnAircraft" when their own pack flag is 1 or when
                        // the buy-all flag is 1. Otherwise they show "BuyPack".
                        if ((PlayerPrefs.GetInt(UnibillController.OWN_SMALL_PACK) == 1) || (PlayerPrefs.GetInt(InAppManager.OWN_ALL_AIRCRAFTS) == 1))
                        {
                            ownAircraftSprite.spriteName = "OwnAircraft";
                        }
                        else
                        {
                            ownAircraftSprite.spriteName = "BuyPack";
                        }  

                    }
                    else if (i == 3)
                    {

                        if ((PlayerPrefs.GetInt(UnibillController.OWN_COMERCIAL_PACK) == 1) || (PlayerPrefs.GetInt(InAppManager.OWN_ALL_AIRCRAFTS) == 1))
                        {
                            ownAircraftSprite.spriteName = "OwnAircraft";
                        }
                        else
                        {
                            ownAircraftSprite.spriteName = "BuyPack";
                        }  

                    }
                    else if (i == 4)
                    {

                        if ((PlayerPrefs.GetInt(UnibillController.OWN_CARGO_PACK) == 1) || (PlayerPrefs.GetInt(InAppManager.OWN_ALL_AIRCRAFTS) == 1))
                        {
                            ownAircraftSprite.spriteName = "OwnAircraft";
                        }
                        else
                        {
                            ownAircraftSprite.spriteName = "BuyPack";
                        }  

                    }
                    else if (i == 5)
                    {

                        if ((PlayerPrefs.GetInt(UnibillController.OWN_ARMY_PACK) == 1) || (PlayerPrefs.GetInt(InAppManager.OWN_ALL_AIRCRAFTS) == 1))
                        {
                            ownAircraftSprite.spriteName = "OwnAircraft";
                        }
                        else
                        {
                            ownAircraftSprite.spriteName = "BuyPack";
                        }  

                    }
                    else if (i == 6)
                    {

                        // Slot 6 has no pack flag of its own and depends only on the buy-all flag.
                        if ((PlayerPrefs.GetInt(InAppManager.OWN_ALL_AIRCRAFTS) == 1))
                        {
                            ownAircraftSprite.spriteName = "OwnAircraft";
                        }
                        else
                        {
                            ownAircraftSprite.spriteName = "BuyPack";
                        }  

                    }
                }
            }
        }
    }

    private void Awake()
    {
        // Assigned in Awake so that sharedInstance already returns this menu during any other
        // object's Start.
        instance = this;

        // Sets the time scale back to normal speed, whatever value was left from before this scene
        // loaded.
        Time.timeScale = 1.0f;
    }

    

    /// <summary>
    /// Puts one comma before the last three characters and prefixes "$". For example, "12500"
    /// becomes "$12,500" and "950" becomes "$950". A null string throws on Length.
    /// </summary>
    public static string formatPrice( string price )
    {
        if (price.Length > 3)
        {
            price = price.Insert(price.Length - 3, ",");
        }

        return "$" + price;
    }
    
    /// <summary>
    /// With the INFINITY_FUEL flag set to 1, the gas button, fuel sprite and money label are hidden
    /// and no balances are read. Otherwise both currencies are read from Unibiller and displayed.
    /// </summary>
    public void updateLabelAvailableMoneyAndGas()
    {
        if (PlayerPrefs.GetInt("INFINITY_FUEL") == 1)
        {
            buttonMoreGas.gameObject.SetActive(false);
            spriteFuelIndicator.enabled = false;
            labelAvailableMoney.enabled = false;
            

        }
        else
        {

            decimal moneyCredit = Unibiller.GetCurrencyBalance(CURRENCY_MONEY);

            // A negative money balance is credited FUEL_PRICE before display. For example, -30
            // becomes 70.
            if (moneyCredit < 0)
            {
                Unibiller.CreditBalance(CURRENCY_MONEY, FUEL_PRICE);
            }

            // A gas balance below MAX_GAS picks "Fuel_0" plus the balance, so 3 gives "Fuel_03".
            // Any balance of 10 or more shows "Fuel_10".
            spriteFuelIndicator.spriteName = (Unibiller.GetCurrencyBalance(UnibillController.CURRENCY_GAS) < MAX_GAS ? "Fuel_0" + Unibiller.GetCurrencyBalance(UnibillController.CURRENCY_GAS) : "Fuel_10");
            labelAvailableMoney.text = formatPrice(Unibiller.GetCurrencyBalance(CURRENCY_MONEY).ToString());
        }
    }

    /// <summary>
    /// The order matters. The grid list is needed by loadAircrafts and selectButton, and the
    /// aircraft list must be loaded before processScrollButtonClick indexes it.
    /// processScrollButtonClick then sets currentMissionPlane, which changeMission and
    /// updateWeatherIcon need.
    /// </summary>
    void Start()
    {
        PurchaseCamera.enabled = false;

        gridChildrenList = grid.GetComponent<ChildrenList>();

        if (currentAircraftIndex < 0)
        {
            currentAircraftIndex = 1;
        }
        else
        {
            currentAircraftIndex = PlayerPrefs.GetInt(SELECTED_AIRCRAFT);
        }              
        currentMissionIndex = PlayerPrefs.GetInt(CURRENT_MISSION);

        arrayListOfMissionPlane = MissionGenerator.loadMissionFile();

        MissionPlane firstPlane = (MissionPlane)arrayListOfMissionPlane[0];

        // When the list starts with Cessna172, the entry at index 14 is moved to the front. Old
        // entries 0 to 13 shift to 1 to 14. This needs at least 15 entries.
        if (firstPlane.prefabName == "Cessna172")
        {
            firstPlane = (MissionPlane)arrayListOfMissionPlane[14];
            arrayListOfMissionPlane.RemoveAt(14);
            arrayListOfMissionPlane.Insert(0, firstPlane);
        }
        
        loadAircrafts();
        
        processScrollButtonClick(currentAircraftIndex);        
        updateWeatherIcon();
        changeMission();

        // Delayed by 0.1 seconds so the grid has been laid out before the selected slot receives
        // OnClick.
        Invoke("setScrollViewPosition", 0.1f);

        updateLabelAvailableMoneyAndGas();

        // When ads are off and the remove-ads button exists, its owned marker is shown. In every
        // other case the banner and interstitial are requested.
        if ((!TGMediation.ShouldShowAds()) && (buttonRemoveADs != null))
        {
            UISprite ownedSprite = buttonRemoveADs.transform.FindChild(MainMenuController.OWN_AIRCRAFT).GetComponent<UISprite>();
            ownedSprite.enabled = true;
        }
        else
            if (PlayerPrefs.GetString("TO_LOAD") != null)
            {
                TGMediation.ShowBanner(true);
                TGMediation.ShowInterstitial();
             
            }

        // Promo purchase prompt, shown once the SHOW_PROMO_CTRL counter has reached 3.
        if (PlayerPrefs.GetInt(InAppManager.SHOW_PROMO_CTRL) >= 3)
        {
             InAppManager.showPromoPurchase();
        }

        // The plane name label is shown only when ads are not being shown.
        labelPlaneName.enabled = !TGMediation.ShouldShowAds();
    }

    /// <summary>
    /// Sends OnClick to the current aircraft's slot, which runs whatever click handlers that slot
    /// carries.
    /// </summary>
    private void setScrollViewPosition()
    {
        gridChildrenList.listOfTransform[currentAircraftIndex + NUMBER_OF_PACKS].SendMessage("OnClick");
    }

    public void onButtonRestoreClicked()
    {
        Debug.Log("Starting restore...");

        Unibiller.restoreTransactions();    

    }

    

    /// <summary>
    /// Buys one gas for FUEL_PRICE points, but only while gas is below MAX_GAS. If points are
    /// short, the offer panel opens instead. At or above MAX_GAS the click does nothing.
    /// </summary>
    public void onButtonMoreGasClicked()
    {

        if (Unibiller.GetCurrencyBalance(UnibillController.CURRENCY_GAS) < MAX_GAS)
        {
            if (Unibiller.GetCurrencyBalance(CURRENCY_MONEY) >= FUEL_PRICE)
            {
                Unibiller.DebitBalance(CURRENCY_MONEY, FUEL_PRICE);
                Unibiller.CreditBalance(UnibillController.CURRENCY_GAS, 1);

                updateLabelAvailableMoneyAndGas();     

            }
            else
            {
                panelOffer.SetActive(true);
            }

        }

    }

    public void onButtonRemoveAdsClicked()
    {
        if (TGMediation.ShouldShowAds())
        {
            // The purchase id is looked up through the IAP_NO_ADS index into Unibiller's
            // purchasable items. The purchase is started only while ads are still shown.
            string id = Unibiller.AllPurchasableItems[UnibillController.IAP_NO_ADS].Id;

            InAppManager.initiatePurchase(id);
        }


    }

    /// <summary>
    /// Mission 0 of each aircraft always counts as unlocked. For other missions, any positive value
    /// under the old key (built from the display name) is copied to the key built from prefabName.
    /// Only a value of exactly 1 under the prefabName key counts as unlocked.
    /// </summary>
    bool isMissionUnlocked()
    {
        if (currentMissionIndex == 0)
        {
            return true;
        }
        
        string missionOldName =  MissionCreator.MISSION_UNLOCKED + currentMissionPlane.name + currentMissionIndex;
        string missionNewName = MissionCreator.MISSION_UNLOCKED + currentMissionPlane.prefabName + currentMissionIndex; 

        int oldState = PlayerPrefs.GetInt(missionOldName);

        if (oldState > 0)
        {
            PlayerPrefs.SetInt(missionNewName, oldState);
        }
       
        return PlayerPrefs.GetInt(missionNewName) == 1;
    }

    /// <summary>
    /// Restores the mission last saved for this aircraft, clamped to its last mission. For example,
    /// a saved 8 with 6 missions becomes 5. A missing key reads as 0, which selects mission 0.
    /// </summary>
    void setMissionToPlay()
    {
        string missionToPlayKey = MissionCreator.MISSION_TO_PLAY + currentMissionPlane.prefabName;

        int missionToPlayIndex = PlayerPrefs.GetInt(missionToPlayKey);

        if (missionToPlayIndex >= currentMissionPlane.missions.Count)
        {
            missionToPlayIndex = currentMissionPlane.missions.Count - 1;
        }

        currentMissionIndex = missionToPlayIndex;
    }

    /// <summary>
    /// True only when the completed key for this aircraft prefab and mission index holds 1.
    /// </summary>
    bool isMissionCompleted()
    {
        string missionCompletedName = MissionCreator.MISSION_COMPLETED + currentMissionPlane.prefabName + currentMissionIndex;

        return PlayerPrefs.GetInt(missionCompletedName) == 1;
    }

    /// <summary>
    /// Cycles the preview frame suffix through 1, 2, 3, 4 and back to 1. The sprite name is the
    /// lowercased destination airport plus "_" and the frame.
    /// </summary>
    private void animatePreview()
    {
          if (currentMission != null)
        {

            indexPreview++;

            if (indexPreview > 4 )
            {
                indexPreview = 1;
            }
            spritePreview.spriteName = currentMission.aeroportoFinal.ToLower() + "_" + indexPreview ;
        }
    }

    public void showMainPanel()
    {
    }


    /// <summary>
    /// Requires currentMissionPlane and a valid currentMissionIndex. It rebuilds all mission texts
    /// and sprites, then reloads and republishes the weather for the new aircraft and mission pair.
    /// </summary>
    private void changeMission()
    {
        // The displayed total is fixed at 20, whatever the aircraft's mission count is.
        labelMissionCount.text = (currentMissionIndex + 1) + " of 20";
        currentMission = (Mission)currentMissionPlane.missions[currentMissionIndex];
        spritePreview.spriteName = currentMission.aeroportoFinal.ToLower();

        // "Fighter-86" is shown as "Space Bus" in both the plane name and the description.
        labelPlaneName.text = currentMissionPlane.name.ToUpper().Replace("FIGHTER-86", "SPACE BUS");
        
        labelMissionDescription.text = 
            "Fly your " + currentMissionPlane.name + " aircraft. Take off from " + currentMission.aeroportoInicial + 
            " (Runway " + currentMission.direction + ") and land at " + currentMission.aeroportoFinal;

        
        labelMissionDescription.text += "\nReward: " + formatPrice(currentMission.reward);
        labelMissionDescription.text = labelMissionDescription.text.Replace("Fighter-86", "Space Bus");

        // Visibility of the lock sprite also gates onButtonChangeWeatherClicked, which ignores
        // clicks while the sprite is active.
        if (isMissionUnlocked())
        {
            spriteLockedMission.gameObject.SetActive(false);
        }
        else
        {
            spriteLockedMission.gameObject.SetActive(true);
        }

        if (isMissionCompleted())
        {
            spriteMissionCompleted.gameObject.SetActive(true);
        }
        else
        {
            spriteMissionCompleted.gameObject.SetActive(false);
        }

        buttonViewReplay.gameObject.SetActive(ReplayManager.isReplayAvailable(currentMissionPlane.prefabName, currentMissionIndex));
        updateWeatherIcon();
        setWeatherIndexToGameScene();
    }

    /// <summary>
    /// Shows Fly Now or Buy Now according to ownership, refreshes the mission, then replaces the
    /// preview model. Any previous model is stopped and destroyed, and the new prefab is loaded
    /// from Resources/Aircraft/prefabName.
    /// </summary>
    private void changeAircraft()
    {
        if (currentMissionPlane != null)
        {

            if (AircraftPurchaseController.sharedInstace().ownAircraft(currentMissionPlane))
            {
                buttonFlyNow.gameObject.SetActive(true);
                buttonBuyNow.gameObject.SetActive(false);
            }
            else 
            {
                buttonFlyNow.gameObject.SetActive(false);
                buttonBuyNow.gameObject.SetActive(true);
            }

            changeMission();        
            
            if (planeTween.airplane != null)
            {
                planeTween.StopAllAnimations();
                Destroy(planeTween.airplane);
            }
            
            planeToSpawn = (GameObject)Resources.Load("Aircraft/" + currentMissionPlane.prefabName);                              
            
            // Instantiated far off at (9999, 9999, 9999). Only its "Model" child is kept for the
            // preview.
            GameObject spawnedAircraft = (GameObject)Instantiate(planeToSpawn, new Vector3(9999, 9999, 9999), Quaternion.identity);
            
            Engine[] engines = spawnedAircraft.GetComponentsInChildren<Engine>();
            Transform modelTransform = spawnedAircraft.transform.FindChild("Model");
            

            planeTween.airplane= modelTransform.gameObject;
            // Idle engine sound taken from the first Engine, so the prefab must contain at least
            // one Engine. Volume is half the new AudioSource's default, and pitch is the engine's
            // idle pitch.
            AudioSource engSource = planeTween.airplane.AddComponent<AudioSource>();
            
            engSource.clip = engines[0].EngineRunClip;
            engSource.loop = true;
            engSource.playOnAwake = true;
            engSource.volume = engSource.volume * 0.5f;
            engSource.pitch = engines[0].PitchAtIdleRPM;
            
            engSource.Play();

            // Engines are moved under the model and disabled before the spawned root is destroyed,
            // so they survive with the model but do not run.
            foreach (Engine e in engines)
            {
                e.gameObject.transform.parent = planeTween.airplane.transform;
                e.enabled = false;
            }

            
            PropelerController[] propellers = planeTween.airplane.GetComponentsInChildren<PropelerController>();

            // Propeller controllers are switched off and their visuals fixed: the slow propeller
            // sprite is fully opaque and the fast one fully transparent.
            foreach (PropelerController p in propellers)
            {
                p.enabled = false;
                Color slowPropellerColor = p.propeler.color;
                Color fastPropellerColor = p.propelerFast.color;
               
                slowPropellerColor.a = 1;
                fastPropellerColor.a = 0;

                p.propeler.color = slowPropellerColor;
                p.propelerFast.color = fastPropellerColor;

            }
            
            
            RotateSimple[] rotateSimple = planeTween.airplane.GetComponentsInChildren<RotateSimple>();

            foreach (RotateSimple rotate in rotateSimple)
            {
                rotate.enabled = true;
                rotate.gameObject.SetActive(true);
            }

            // The model is detached from the spawned root before the root is destroyed. Otherwise
            // the model would be destroyed with it.
            planeTween.airplane.transform.parent = null;
            Destroy(spawnedAircraft);
            planeTween.Animate();
        }
    }
    
   
    public static MainMenuController sharedInstance()
    {
        return instance;
    }

    public void updatePrice()
    {       
        updatePrice(buttonBuyNow.transform.FindChild(LABEL_PRICE).GetComponent<UILabel>());
    }

    /// <summary>
    /// When the biller is ready, the label gets the localized price of the purchasable item whose
    /// Id equals the aircraft's bundleId. If none matches, the label stays unchanged. Before the
    /// biller is ready, the aircraft name is shown instead. A null label or no current aircraft
    /// leaves the label untouched.
    /// </summary>
    public void updatePrice(UILabel labelPrice)
    {
        if ((labelPrice != null) && (currentMissionPlane != null))
        {
            if (UnibillController.isBillerReady)
            {
               for (int i=0; i<Unibiller.AllPurchasableItems.Length; i++)
                {
                    if (currentMissionPlane.bundleId == Unibiller.AllPurchasableItems[i].Id)
                    {
                        labelPrice.text = Unibiller.AllPurchasableItems[i].localizedPriceString;
                    }

                }
            }
            else
            {
                labelPrice.text = currentMissionPlane.name;

            }
        }
    }

    /// <summary>
    /// Hides the previous highlight and shows the SELECTION child of the current aircraft's slot
    /// (index + NUMBER_OF_PACKS).
    /// </summary>
    private void selectButton()
    {
        if (lastSelected != null)
        {
            lastSelected.enabled = false;
        }
        Transform slot = gridChildrenList.listOfTransform[currentAircraftIndex + NUMBER_OF_PACKS];
        lastSelected = slot.FindChild(SELECTION).GetComponent<UISprite>();
        lastSelected.enabled = true;
    }

    /// <summary>
    /// index is a position in arrayListOfMissionPlane, not a grid slot. For example, index 2
    /// highlights grid slot 9. setMissionToPlay must run before changeAircraft so that
    /// changeMission reads the restored mission.
    /// </summary>
    private void processScrollButtonClick(int index)
    {
        currentAircraftIndex = index;
        selectButton();

        currentMissionPlane = (MissionPlane)arrayListOfMissionPlane[currentAircraftIndex];

        setMissionToPlay();

        showOwnLabel(gridChildrenList.listOfTransform[currentAircraftIndex + NUMBER_OF_PACKS], currentMissionPlane); 
            
        changeAircraft();
        updateWeatherIcon();
        setWeatherIndexToGameScene();
        updatePrice();
    }

    /// <summary>
    /// Returns, in list order, every aircraft whose group equals pack. The result is empty when
    /// none match.
    /// </summary>
    public System.Collections.ArrayList getPackAircraftList(string pack)
    {
        System.Collections.ArrayList result = new System.Collections.ArrayList();

        foreach (MissionPlane mission in arrayListOfMissionPlane)
        {
            if (mission.group == pack)
            {
                result.Add(mission);
            }
        }

        return result;
    }

    public void aircraftPackPurchased(string group)
    {
        StartCoroutine(
            coroutinePackPurchased(group));
    }

    /// <summary>
    /// Waits frame by frame while another pack purchase is running, then marks the aircraft as
    /// owned through the purchase controller and sets the matching pack flag. A group that matches
    /// none of the four names still marks the aircraft owned but sets no flag. The grid is reloaded
    /// afterwards so the markers show the new flags.
    /// </summary>
    public IEnumerator coroutinePackPurchased(string group)
    {
        while (lockedPack)
        {
            yield return null;
        }

        lockedPack = true;

        string currentGroup = group;

        System.Collections.ArrayList aircraftPack = getPackAircraftList(currentGroup);

        AircraftPurchaseController.sharedInstace().aircraftPackPurchased(aircraftPack);

        updateLabelAvailableMoneyAndGas();

        if (group == PackType.Small.ToString())
        {
            PlayerPrefs.SetInt(UnibillController.OWN_SMALL_PACK, 1);
        }
        else
            if (group == PackType.Comercial.ToString())
            {
                PlayerPrefs.SetInt(UnibillController.OWN_COMERCIAL_PACK, 1);
            }
            else
                if (group == PackType.Cargo.ToString())
                {
                    PlayerPrefs.SetInt(UnibillController.OWN_CARGO_PACK, 1);
                }
                else
                    if (group == PackType.Jet.ToString())
                    {
                        PlayerPrefs.SetInt(UnibillController.OWN_ARMY_PACK, 1);
                    }

        loadAircrafts();

        lockedPack = false;
    }

    /// <summary>
    /// Runs without the busy flags. changeAircraft rebuilds the preview so the Buy Now and Fly Now
    /// buttons show the new ownership.
    /// </summary>
    public void aircraftAllAircraftPurchased()
    {
        AircraftPurchaseController.sharedInstace().aircraftAllAircraftPurchased();
        changeAircraft();
        loadAircrafts();

        updateLabelAvailableMoneyAndGas();
    }

    public void aircraftPurchased(string aircraftName)
    {
        StartCoroutine(
            coroutineAircraftPurchased(aircraftName));
    }

    /// <summary>
    /// Waits while another single-aircraft purchase is running, then records the purchase, rebuilds
    /// the preview and buttons, reloads the grid markers and refreshes the balances before
    /// releasing the flag.
    /// </summary>
    public IEnumerator coroutineAircraftPurchased(string aircraftName)
    {
        while (lockedAircraft)
        {
            yield return null;
        }

        lockedAircraft = true;
        string currentAircraftName = aircraftName;

        AircraftPurchaseController.sharedInstace().aircraftPurchased(currentAircraftName);
        changeAircraft();
        loadAircrafts();

        updateLabelAvailableMoneyAndGas();

        lockedAircraft = false;
    }
      
    /// <summary>
    /// Reads the weather saved for the current aircraft prefab and mission. A missing key gives 0,
    /// the cloud icon. A value outside 0 to 3 leaves the icon unchanged.
    /// </summary>
    private void updateWeatherIcon()
    {
        string key = MissionCreator.WEATHER + currentMissionPlane.prefabName + currentMissionIndex;
        
        weatherIndex = PlayerPrefs.GetInt(key);

        UISprite spriteWeather = buttonChangeWeather.gameObject.GetComponent<UISprite>();

        switch (weatherIndex)
        {
            case 0:
                spriteWeather.spriteName = "weatherCloud";
                break;

            case 1:
                spriteWeather.spriteName = "weatherClear";
                break;

            case 2:
                spriteWeather.spriteName = "weatherRain";
                break;

             case 3:
                spriteWeather.spriteName = "weatherTempest";
                break;
        }

    }

    /// <summary>
    /// Does nothing when the INFINITY_FUEL flag is set. Otherwise it debits the spent fuel plus any
    /// excess over MAX_GAS. For example, a balance of 13 with 1 spent debits 4, leaving 9.
    /// </summary>
    private void debitGas(int expendedFuel)
    {
        if (PlayerPrefs.GetInt("INFINITY_FUEL") == 0)
        {
            decimal currentFuel = Unibiller.GetCurrencyBalance("Gas");
            decimal fuelTotalDebit = expendedFuel;

            if (currentFuel > MAX_GAS)
            {
                fuelTotalDebit += (currentFuel - MAX_GAS);
            }

            Unibiller.DebitBalance(UnibillController.CURRENCY_GAS, fuelTotalDebit);
        }       
    }
 
    /// <summary>
    /// Copies the menu weather index into the global WEATHER key, swapping 0 and 1 and passing 2
    /// and 3 through unchanged. So menu 0 (cloud) becomes 1 and menu 1 (clear) becomes 0.
    /// </summary>
    private void setWeatherIndexToGameScene()
    {
        PlayerPrefs.SetInt(MissionCreator.WEATHER, (weatherIndex != 0 ? (weatherIndex != 1 ? weatherIndex : 0) : 1));
    }

    /// <summary>
    /// Ignored while the mission is locked. Otherwise it steps the weather 0, 1, 2, 3 and back to
    /// 0, saves it for this aircraft and mission, and writes the same swapped global value as
    /// setWeatherIndexToGameScene.
    /// </summary>
    public void onButtonChangeWeatherClicked()
    {
        if (spriteLockedMission.gameObject.activeSelf)
        {
            return;
        }

        weatherIndex++;

        if (weatherIndex >= 4)
        {
            weatherIndex = 0;
        }
        
        string key = MissionCreator.WEATHER + currentMissionPlane.prefabName + currentMissionIndex;
        PlayerPrefs.SetInt(key, weatherIndex);
        PlayerPrefs.SetInt(MissionCreator.WEATHER, (weatherIndex != 0 ? (weatherIndex != 1 ? weatherIndex : 0) : 1));

        updateWeatherIcon();
        
    }   
        
    /// <summary>
    /// Maps the current prefab name to its purchasable-item index and starts that purchase. If no
    /// name matches, id remains string.Empty when passed on.
    /// </summary>
    public void onButtonBuyNowClicked()
    {
        string id = string.Empty;

        if (currentMissionPlane.prefabName == InAppManager.PREFAB_NAME_CESSNA172)
        {
            id = Unibiller.AllPurchasableItems[UnibillController.IAP_CEZNA].Id;
        }
        else
            if (currentMissionPlane.prefabName == InAppManager.PREFAB_NAME_BEECH_MUSKETEER)
            {
                id = Unibiller.AllPurchasableItems[UnibillController.IAP_BEACH_B].Id;
            }
            else
                if (currentMissionPlane.prefabName == InAppManager.PREFAB_NAME_LEARJET60XR)
                {
                    id = Unibiller.AllPurchasableItems[UnibillController.IAP_LEEJET_60].Id;
                }
                else
                    if (currentMissionPlane.prefabName == InAppManager.PREFAB_NAME_BOEING_757)
                    {
                        id = Unibiller.AllPurchasableItems[UnibillController.IAP_BOING_757].Id;
                    }
                    else
                        if (currentMissionPlane.prefabName == InAppManager.PREFAB_NAME_BOEING_707)
                        {
                            id = Unibiller.AllPurchasableItems[UnibillController.IAP_BOING707].Id;
                        }
                        else
                            if (currentMissionPlane.prefabName == InAppManager.PREFAB_NAME_BOEING_747)
                            {
                                id = Unibiller.AllPurchasableItems[UnibillController.IAP_B747].Id;
                            }
                            else
                                if (currentMissionPlane.prefabName == InAppManager.PREFAB_NAME_A320)
                                {
                                    id = Unibiller.AllPurchasableItems[UnibillController.IAP_ARBUS_320].Id;
                                }
                                else
                                    if (currentMissionPlane.prefabName == InAppManager.PREFAB_NAME_ANTONOV24)
                                    {
                                        id = Unibiller.AllPurchasableItems[UnibillController.IAP_AV_24].Id;
                                    }
                                    else
                                        if (currentMissionPlane.prefabName == InAppManager.PREFAB_NAME_ANTONOV12)
                                        {
                                            id = Unibiller.AllPurchasableItems[UnibillController.IAP_AV_12].Id;
                                        }
                                        else
                                            if (currentMissionPlane.prefabName == InAppManager.PREFAB_NAME_BAE_147)
                                            {
                                                id = Unibiller.AllPurchasableItems[UnibillController.IAP_AERO_147].Id;
                                            }
                                            else
                                                if (currentMissionPlane.prefabName == InAppManager.PREFAB_NAME_SU35)
                                                {
                                                    id = Unibiller.AllPurchasableItems[UnibillController.IAP_RS_35].Id;
                                                }
                                                else
                                                    if (currentMissionPlane.prefabName == InAppManager.PREFAB_NAME_MIG29)
                                                    {
                                                        id = Unibiller.AllPurchasableItems[UnibillController.IAP_MG_29].Id;
                                                    }
                                                    else
                                                        if (currentMissionPlane.prefabName == InAppManager.PREFAB_NAME_F22)
                                                        {
                                                            id = Unibiller.AllPurchasableItems[UnibillController.IAP_FIGHTER_22].Id;
                                                        }
                                                        else
                                                            if (currentMissionPlane.prefabName == InAppManager.PREFAB_NAME_F18)
                                                            {
                                                                id = Unibiller.AllPurchasableItems[UnibillController.IAP_FIGHTER_18].Id;
                                                            }
                                                            else
                                                                if (currentMissionPlane.prefabName == InAppManager.PREFAB_NAME_F86)
                                                                {
                                                                    id = Unibiller.AllPurchasableItems[UnibillController.IAP_FIGHTER_86].Id;
                                                                }
                                                                else
                                                                    if (currentMissionPlane.prefabName == InAppManager.PREFAB_NAME_ANTONOV_MILITAR)
                                                                    {
                                                                        id = Unibiller.AllPurchasableItems[UnibillController.IAP_AV_GUN].Id;
                                                                    }
            
        
        InAppManager.initiatePurchase(id);

    }


    /// <summary>
    /// Runs only for unlocked missions. With a "Unibill" object in the scene, flying needs gas
    /// above 0 and uses one unit, and an empty tank starts a gas purchase instead. Without that
    /// object, the flight starts with no gas check or debit.
    /// </summary>
    public void onButtonFlyNowClicked()
    {
        if (isMissionUnlocked())
        {
            GameObject unibill = GameObject.Find("Unibill");

            if (unibill != null)
            {
                if (Unibiller.GetCurrencyBalance(UnibillController.CURRENCY_GAS) > 0)
                {
                    MissionGenerator.setCurrentMission((Mission) currentMissionPlane.missions[currentMissionIndex]);
                    debitGas(1);
                    
                    // Replay mode off, audio paused, selection and mission saved, and TO_LOAD set
                    // before Save. The saved values are read back by Start on the next menu load.
                    PlayerPrefs.SetInt(ReplayManager.REPLAY_MODE, 0);
                    AudioListener.pause = true;
                    PlayerPrefs.SetInt(SELECTED_AIRCRAFT, currentAircraftIndex);
                    PlayerPrefs.SetInt(CURRENT_MISSION, currentMissionIndex);                    
                    PlayerPrefs.SetString("TO_LOAD", "GameScene");
                    PlayerPrefs.Save();
                    Application.LoadLevel("Loading");
                }
                else
                {
                    InAppManager.initiatePurchase(Unibiller.AllConsumablePurchasableItems[UnibillController.IAP_GAS].Id);
                }                    
            }     
            else
            {
                PlayerPrefs.SetInt(ReplayManager.REPLAY_MODE, 0);
                AudioListener.pause = true;
                MissionGenerator.setCurrentMission((Mission)currentMissionPlane.missions[currentMissionIndex]);
                PlayerPrefs.SetInt(SELECTED_AIRCRAFT, currentAircraftIndex);
                PlayerPrefs.SetInt(CURRENT_MISSION, currentMissionIndex);
                
                PlayerPrefs.SetString("TO_LOAD", "GameScene");
                PlayerPrefs.Save();
                Application.LoadLevel("Loading");
            }
        }
    }

    /// <summary>
    /// Wraps to mission 0 after the aircraft's last mission. onButtonPreviousClicked wraps the
    /// other way.
    /// </summary>
    public void onButtonNextClicked()
    {

        currentMissionIndex++;

        if (currentMissionIndex >= currentMissionPlane.missions.Count)
        {
            currentMissionIndex = 0;
        }


        changeMission();

    }

    public void onButtonPreviousClicked()
    {

        currentMissionIndex--;

        if (currentMissionIndex < 0)
        {
            currentMissionIndex = currentMissionPlane.missions.Count - 1;
        }

        changeMission();
    }

    /// <summary>
    /// Starts the small-pack purchase only while its flag is 0. The three handlers below follow the
    /// same rule for their own packs.
    /// </summary>
    public void onBuyPack01Clicked()
    {

        if (PlayerPrefs.GetInt(UnibillController.OWN_SMALL_PACK) == 0)
        {
            string id = Unibiller.AllPurchasableItems[UnibillController.IAP_PCK_SMALL].Id;

            InAppManager.initiatePurchase(id);
        }
    }

    public void onBuyPack02Clicked()
    {

        if (PlayerPrefs.GetInt(UnibillController.OWN_COMERCIAL_PACK) == 0)
        {
            string id = Unibiller.AllPurchasableItems[UnibillController.IAP_PCK_COMERCIAL].Id;

            InAppManager.initiatePurchase(id);
        }
    }

    public void onBuyPack03Clicked()
    {

        if (PlayerPrefs.GetInt(UnibillController.OWN_CARGO_PACK) == 0)
        {
            string id = Unibiller.AllPurchasableItems[UnibillController.IAP_PCK_CARGO].Id;

            InAppManager.initiatePurchase(id);
        }
    }

    public void onBuyPack04Clicked()
    {

        if (PlayerPrefs.GetInt(UnibillController.OWN_ARMY_PACK) == 0)
        {
            string id = Unibiller.AllPurchasableItems[UnibillController.IAP_PCK_ARMY].Id;

            InAppManager.initiatePurchase(id);
        }
    }


    /// <summary>
    /// Each scroll handler passes a fixed list position. Button 16 selects position 0 and button 17
    /// selects position 16.
    /// </summary>
    public void onScrollButton01Clicked()
    {
        processScrollButtonClick(1);
    }

    public void onScrollButton02Clicked()
    {
        processScrollButtonClick(2);
    }

    public void onScrollButton03Clicked()
    {
        processScrollButtonClick(3);
    }

    public void onScrollButton04Clicked()
    {
        processScrollButtonClick(4);
    }

    public void onScrollButton05Clicked()
    {
        processScrollButtonClick(5);
    }

    public void onScrollButton06Clicked()
    {
        processScrollButtonClick(6);
    }

    public void onScrollButton07Clicked()
    {
        processScrollButtonClick(7);
    }

    public void onScrollButton08Clicked()
    {
        processScrollButtonClick(8);
    }

    public void onScrollButton09Clicked()
    {
        processScrollButtonClick(9);
    }

    public void onScrollButton10Clicked()
    {
        processScrollButtonClick(10);
    }

    public void onScrollButton11Clicked()
    {
        processScrollButtonClick(11);
    }

    public void onScrollButton12Clicked()
    {
        processScrollButtonClick(12);
    }

    public void onScrollButton13Clicked()
    {
        processScrollButtonClick(13);
    }

    public void onScrollButton14Clicked()
    {
        processScrollButtonClick(14);
    }

    public void onScrollButton15Clicked()
    {
        processScrollButtonClick(15);
    }

    public void onScrollButton16Clicked()
    {
        processScrollButtonClick(0);
    }

    public void onScrollButton17Clicked()
    {
        processScrollButtonClick(16);
    }

    /// <summary>
    /// Starts the buy-all purchase only while the OWN_ALL_AIRCRAFTS flag is 0.
    /// </summary>
    public void onButtonBuyAllClicked()
    {
        if (PlayerPrefs.GetInt(InAppManager.OWN_ALL_AIRCRAFTS) == 0)
        {
            string id = Unibiller.AllPurchasableItems[UnibillController.IAP_PROMO_BUY_ALL].Id;

            InAppManager.initiatePurchase(id);
        }
    }

    /// <summary>
    /// Switches rendering from the UI camera to the purchase camera. It then opens the shop page in
    /// the browser, with the id UTF-8 encoded, Base64-encoded and passed as the bundle query
    /// parameter.
    /// </summary>
    public void OpenAMemberPurchase(string id)
    {
        uiRootCamera.enabled = false;
        PurchaseCamera.enabled = true;

        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(id);

        string b64String = System.Convert.ToBase64String(bytes);

        Application.OpenURL("http://www.shop.example/buy.php?bundle=" + b64String);
    }

    public void onButtonQuitClicked()
    {
        Application.Quit();
    }     

    /// <summary>
    /// Same hand-off as Fly Now, but with replay mode 1 and no unlock check, gas check or gas
    /// debit.
    /// </summary>
    public void onButtonViewReplayClicked()
    {
        PlayerPrefs.SetInt(ReplayManager.REPLAY_MODE, 1);
        AudioListener.pause = true;
        MissionGenerator.setCurrentMission((Mission)currentMissionPlane.missions[currentMissionIndex]);
        PlayerPrefs.SetInt(SELECTED_AIRCRAFT, currentAircraftIndex);
        PlayerPrefs.SetInt(CURRENT_MISSION, currentMissionIndex);

        PlayerPrefs.SetString("TO_LOAD", "GameScene");
        PlayerPrefs.Save();
        Application.LoadLevel("Loading");
    }
}
