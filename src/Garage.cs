/*
 * Runs the garage screen, where the player browses vehicles, buys or upgrades them, and picks
 * paint, wheels and a side container. Start reads every "Car" record and instantiates one display
 * model per car under busSpace. It also loads each driving prefab only to read its
 * RCCCarControllerV2, so cars, carShows and carControls share one index, nowCar. FreashPage
 * redraws everything for that index: arrows, visible model, lock banner, item lists, prices, stat
 * bars and the container model. Item buttons report choices through the ChangeColor, ChangeWheel
 * and ChangeContainer notifications, and purchases return through dialog callbacks named by string
 * or through BuySucceeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GameDataEditor;

public class Garage : ZallalinComponent
{
    public Text upDateNeedMoney;
    /// <summary>
    /// Index of the shown car into cars, carShows and carControls; OnLeft and OnRight keep it
    /// between 0 and cars.Count - 1.
    /// </summary>
    public int nowCar;
    public List<GDECarData> cars = new List<GDECarData>();
    public List<GameObject> carShows = new List<GameObject>();
    public List<RCCCarControllerV2> carControls = new List<RCCCarControllerV2>();
    /// <summary>
    /// Child path under the shown model that serves as the anchor for placing the container.
    /// </summary>
    public string containChildPath;
    /// <summary>
    /// Height above that anchor at which a shown container is placed.
    /// </summary>
    public float upOffset = 50f;
    /// <summary>
    /// Height by which a container is lifted when it is hidden.
    /// </summary>
    public float hideUpOffset = 50f;
    public Transform busSpace;
    public Transform ccamera;
    public GameObject rightButton;
    public GameObject leftButton;
    public Text carNeedMoney;
    public ItemListCtrl paints;
    public ItemListCtrl wheels;
    public RectTransform wheelSelectTransform;
    public RectTransform paintSelectTransform;
    public RectTransform containerSelectTransform;
    public ItemListCtrl trashmasters;
    /// <summary>
    /// When true, choosing a container unlocks the entry with the same key in every car's list.
    /// </summary>
    public bool useSameTrashmasters = true;
    /// <summary>
    /// When true, the container model is shown even for a car that has not been bought.
    /// </summary>
    public bool showTrashmasterInLockState = true;
    /// <summary>
    /// Six container instances made in Start; ToggleContainer picks one by the last digit of the
    /// chosen container's key.
    /// </summary>
    public List<TrashmasterCarAnimator> trashmasterTrasnform = new List<TrashmasterCarAnimator>();
    public List<Rigidbody> trashmasterRigidbody = new List<Rigidbody>();
    /// <summary>
    /// Flags OR'd together by GetConstraints for a shown container's rigidbody.
    /// </summary>
    public RigidbodyConstraints[] trashmasterTargetConstraints;
    /// <summary>
    /// Tracks whether the CarLock tween is shown, so FreashPage only shows or hides it when the
    /// lock state changes.
    /// </summary>
    bool isnowPageLock = false;
    public GameObject dailyObject;
    /// <summary>
    /// Full-scale values that the speed, handling and capacity bars are drawn against.
    /// </summary>
    public float maxSpeed;
    public ImageSlot speedImageSlot;
    public float maxHandling;
    public ImageSlot handleImageSlot;
    public float maxFullCapacity;
    public ImageSlot maxFullCapacityImageSlot;

    void Start()
    {
        List<string> keyList = Main.Sington().GetKeysBySchema("Car");

        for (int i = 0; i < keyList.Count; i++)
        {
            GDECarData carData;
            // Cars are stored in key-list order, which is the order the arrow buttons step
            // through.
            GDEDataManager.DataDictionary.TryGetCustom(keyList[i], out carData);
            cars.Add(carData);
        }

        for (int j = 0; j < cars.Count; j++)
        {
            // The ShowBus prefab is instantiated for display, while the Bus prefab of the same key
            // is only loaded to read its controller.
            GameObject go = (GameObject)Instantiate(Resources.Load("ShowBus/" + cars[j].Key));
            carControls.Add(((GameObject)Resources.Load("Bus/" + cars[j].Key)).GetComponent<RCCCarControllerV2>());

            go.SetActive(false);
            // Passing false keeps the model's local position and rotation relative to busSpace.
            go.transform.SetParent(busSpace, false);
            carShows.Add(go);

            // If no key matches the saved car, nowCar keeps its starting value.
            if (cars[j].Key == Main.Sington().GetUserData().nowcar)
            {
                nowCar = j;
            }
        }

        // The six containers come from the current car's list only, so that list needs at least
        // six entries; the same instances serve every car.
        for (int i = 0; i < 6; i++)
        {
            GameObject containerGo = (GameObject)Instantiate(Resources.Load("ShowBus/" + cars[nowCar].trashmaster_list[i].Key));
            trashmasterTrasnform.Add(containerGo.GetComponent<TrashmasterCarAnimator>());
            trashmasterRigidbody.Add(containerGo.GetComponent<Rigidbody>());
        }
        FreashPage();
        // Runs after FreashPage so the paint tab ends up open even if FreshContainer switched to
        // the container tab.
        PaintClick();

        if (!DailyBonusCtrl.IsGot())
        {
            dailyObject.SetActive(true);
        }
        else
        {
            dailyObject.SetActive(false);
        }

        // Registered last, after the lists exist; the names match the handler methods below.
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeColor");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeWheel");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeContainer");
    }

    public void Play()
    {
        // Saves the shown car's key as the user's current car before the scene change.
        Main.Sington().GetUserData().nowcar = GetNowCar().Key;

        if (ModeInfo.GetSington().IsInFreeMode())
        {
            Loading.LoadScene("ingame", "Loading");
        }
        else
        {
            ChangeScene.StartChange("LevelSelect", 2f);
        }
    }

    void ChangeColor(NotificationCenter.Notification note)
    {
        // The clicked ItemBuyButton is the sender; its data becomes the car's paint, and
        // FreashPartyBusSurface is posted so the bus surface is redrawn.
        GetNowCar().nowpaint = (note.sender as ItemBuyButton).data;
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");

        MasterAudio.PlaySound("Paint");
        paints.FreshSelect(GetNowCar().nowpaint.Key);
    }

    void ChangeWheel(NotificationCenter.Notification note)
    {
        GetNowCar().nowwheel = (note.sender as ItemBuyButton).data;
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");

        MasterAudio.PlaySound("WheelUpdate");
        wheels.FreshSelect(GetNowCar().nowwheel.Key);
    }

    public void ChangeContainer(NotificationCenter.Notification note)
    {
        // Stores the chosen container, then moves the matching model onto the car before the
        // unlock sync and list highlight.
        GetNowCar().current_master = (note.sender as ItemBuyButton).data;

        FreshContainer();

        MasterAudio.PlaySound("ContainerUpdate");

        if (useSameTrashmasters)
        {
            for (int carIndex = 0; carIndex < cars.Count; carIndex++)
            {
                for (int i = 0; i < cars[carIndex].trashmaster_list.Count; i++)
                {
                    if (cars[carIndex].trashmaster_list[i].Key == GetNowCar().current_master.Key)
                    {
                        cars[carIndex].trashmaster_list[i].isunlcok = true;
                    }
                }
            }
        }
        trashmasters.FreshSelect(GetNowCar().current_master.Key);

        // Redraws the bars so the capacity bar reflects the new container.
        FreshSlot();
    }

    public GDECarData GetNowCar()
    {
        return cars[nowCar];
    }

    public void OnBack()
    {
        ChangeScene.StartChange("Cover", 2f);
    }

    void FreashPage()
    {
        // The arrows hide at either end of the car list.
        if (nowCar == 0)
        {
            leftButton.SetActive(false);
        }
        else
        {
            leftButton.SetActive(true);
        }

        if (nowCar == cars.Count - 1)
        {
            rightButton.SetActive(false);
        }
        else
        {
            rightButton.SetActive(true);
        }

        // Hides every display model, then shows only the current one.
        for (int i = 0; i < carShows.Count; i++)
        {
            carShows[i].SetActive(false);
        }
        carShows[nowCar].SetActive(true);

        if (cars[nowCar].isunlcok)
        {
            if (isnowPageLock)
            {
                UITween.HideTween("CarLock");
                isnowPageLock = false;
            }
        }
        else
        {
            if (!isnowPageLock)
            {
                UITween.ShowTween("CarLock");
                isnowPageLock = true;
            }
        }

        // The lists reuse their pooled buttons, then highlight the car's current paint and wheel.
        paints.CreatList(cars[nowCar].paint_list);
        paints.FreshSelect(cars[nowCar].nowpaint.Key);

        wheels.CreatList(cars[nowCar].wheel_list);
        wheels.FreshSelect(cars[nowCar].nowwheel.Key);

        upDateNeedMoney.text = string.Empty + cars[nowCar].upDateMoney;

        // Level 5 is the cap: the upgrade button hides from there on.
        if (cars[nowCar].nowLevel >= 5)
        {
            UITween.HideTween("UpgradeButton2");
        }
        else
        {
            UITween.ShowTween("UpgradeButton2");
        }

        trashmasters.CreatList(cars[nowCar].trashmaster_list);

        // A bought car highlights its container and shows its capacity; a locked one clears the
        // highlight and shows an empty capacity bar.
        if (cars[nowCar].isunlcok)
        {
            trashmasters.FreshSelect(cars[nowCar].current_master.Key);

            maxFullCapacityImageSlot.Init(maxFullCapacity, cars[nowCar].current_master.maxfullCapacity);
            maxFullCapacityImageSlot.gameObject.SetActive(true);
        }
        else
        {
            trashmasters.FreshSelect(string.Empty);
            maxFullCapacityImageSlot.Init(maxFullCapacity, 0);
        }

        // Calls the PartyBus on this car's loaded Bus prefab, not on the display instance.
        carControls[nowCar].GetComponent<PartyBus>().FreashPartyBusSurface();

        FreshSlot();
        carNeedMoney.text = string.Empty + cars[nowCar].money;
        // Finds the real-money price text by object name on every refresh, so an active object
        // with that name must exist in the scene.
        GameObject.Find("CarNeedRealMoneyText").GetComponent<Text>().text = "$" + GetNowCar().realmoney;

        FreshContainer();
    }

    void FreshSlot()
    {

        // Level 1 gives the base value and each further level adds one step: speed 100 with
        // addspeed 10 at level 3 gives 100 + 2 * 10 = 120.
        float speedValue = cars[nowCar].speed + (cars[nowCar].nowLevel - 1) * cars[nowCar].addspeed;
        float handleValue = cars[nowCar].handle + (cars[nowCar].nowLevel - 1) * cars[nowCar].addhandle;

        speedImageSlot.Init(maxSpeed, speedValue);
        handleImageSlot.Init(maxHandling, handleValue);

        // A locked car shows its capacity as 0.
        if (cars[nowCar].isunlcok)
        {
            maxFullCapacityImageSlot.Init(maxFullCapacity, cars[nowCar].current_master.maxfullCapacity);
        }
        else
        {
            maxFullCapacityImageSlot.Init(maxFullCapacity, 0);
        }
    }

    void FreshContainer()
    {
        HideAllContain();

        if (GetNowCar().isunlcok || showTrashmasterInLockState)
        {
            if (GetNowCar().current_master != null)
            {
                string keystr = GetNowCar().current_master.Key;
                // The key's last character, parsed as a digit, minus one picks the instance: a key
                // ending in "3" shows trashmasterTrasnform[2]; a non-digit ending makes int.Parse
                // throw.
                ToggleContainer(int.Parse(keystr.Substring(keystr.Length - 1)) - 1, true);
            }
            else
            {
                // With no container chosen yet, the container tab is opened instead.
                ContainerClick();
            }
        }
    }

    void Update()
    {
    }

    [ContextMenu("ShowInstallContainerTip")]
    public void ShowInstallContainerTip()
    {
        UITween.ShowTween("InstanceContainer");
    }

    public void HideAllContain()
    {
        // Iterates the current car's list but indexes the six shared instances, so that list must
        // not be longer than six.
        for (int i = 0; i < GetNowCar().trashmaster_list.Count; i++)
        {
            ToggleContainer(i, false);
        }
    }

    public void ToggleContainer(int index, bool showFlag)
    {
        if (showFlag)
        {
            // Places the container upOffset above the anchor with the anchor's rotation, passes
            // the car index to the animator and applies the target constraints before activating
            // it.
            Transform showTransform = carShows[nowCar].transform.FindChild(containChildPath);
            trashmasterTrasnform[index].transform.position = showTransform.position + Vector3.up * upOffset;
            trashmasterTrasnform[index].AdjustClampFrameLocalPosition(nowCar);
            trashmasterRigidbody[index].constraints = GetConstraints();

            trashmasterTrasnform[index].transform.rotation = showTransform.rotation;
            trashmasterTrasnform[index].gameObject.SetActive(true);
        }
        else
        {
            // Hiding freezes the rigidbody, lifts the model and deactivates it; the next show sets
            // an absolute position, so the lifts do not add up.
            trashmasterRigidbody[index].constraints = RigidbodyConstraints.FreezeAll;
            trashmasterTrasnform[index].transform.position += Vector3.up * hideUpOffset;
            trashmasterTrasnform[index].gameObject.SetActive(false);
        }
    }

    public RigidbodyConstraints GetConstraints()
    {
        // Starts from None, so an empty array yields no constraints.
        RigidbodyConstraints myconstriants = RigidbodyConstraints.None;

        for (int i = 0; i < trashmasterTargetConstraints.Length; i++)
        {
            myconstriants = myconstriants | trashmasterTargetConstraints[i];
        }

        return myconstriants;
    }

    public override void OnUnityVideoAdCompleted()
    {
        // Sets the car straight to the level cap and redraws, which hides the upgrade button.
        cars[nowCar].nowLevel = 5;
        FreashPage();

        MasterAudio.PlaySound("upgrade");
    }

    public void OnClickUpdate()
    {
        // On confirm the dialog calls UpgradeYes on this object by name.
        InfoWindowsCtrl.AddInfo(gameObject, "Do you wanna upgrade this vehicle?", "UpgradeYes", false);
    }

    void UpgradeYes()
    {
        // Cash equal to the price is enough; otherwise a dialog offers the shop through GoShop.
        if (Main.Sington().GetUserData().money >= cars[nowCar].upDateMoney)
        {
            Main.Sington().GetUserData().money -= cars[nowCar].upDateMoney;
            cars[nowCar].nowLevel++;
            FreashPage();

            MasterAudio.PlaySound("upgrade");
        }
        else
        {
            InfoWindowsCtrl.AddInfo(gameObject, "Not enough cash!\nDo you want to buy some?", "GoShop", false);
        }
    }

    /// <summary>
    /// Sends the car's payKey along with this component, whose BuySucceeded override applies the
    /// purchase.
    /// </summary>
    public void OnRealMoneyBuy()
    {
        //启动我们的付费组件
        ZallalinSDK.Instance().BillItem(this, GetNowCar().payKey);
    }

    public override void BuySucceeded()
    {
        // A real-money purchase unlocks the car and all its paints and wheels; containers are left
        // as they are.
        GetNowCar().isunlcok = true;

        for (int i = 0; i < GetNowCar().paint_list.Count; i++)
        {
            GetNowCar().paint_list[i].isunlcok = true;
        }

        for (int i = 0; i < GetNowCar().wheel_list.Count; i++)
        {
            GetNowCar().wheel_list[i].isunlcok = true;
        }

        ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();

        FreashPage();
        MasterAudio.PlaySound("Buy");
    }

    public void BuyCar()
    {
        // On confirm the dialog calls BuyCarYes by name.
        InfoWindowsCtrl.AddInfo(gameObject, "Do you wanna buy this Truck ?", "BuyCarYes", false);
    }

    void BuyCarYes()
    {
        // Same money check as UpgradeYes, but against the car's price.
        if (Main.Sington().GetUserData().money >= cars[nowCar].money)
        {
            Main.Sington().GetUserData().money -= cars[nowCar].money;
            cars[nowCar].isunlcok = true;

            FreashPage();
            MasterAudio.PlaySound("Buy");
        }
        else
        {
            InfoWindowsCtrl.AddInfo(gameObject, "Not enough cash!\nDo you want to buy some?", "GoShop", false);
        }
    }

    void GoShop()
    {
        ChangeScene.StartChange("Shop", 2f);
    }

    public void OnLeft()
    {
        // Clamped at 0; Clear drops any open dialog, whose callback would otherwise act on the
        // newly shown car.
        nowCar--;
        if (nowCar < 0)
        {
            nowCar = 0;
        }

        FreashPage();
        InfoWindowsCtrl.Clear();
    }

    public void OnRight()
    {
        // Steps back if it passes the last car, keeping nowCar at most cars.Count - 1.
        nowCar++;
        if (nowCar == cars.Count)
        {
            nowCar--;
        }

        FreashPage();
        InfoWindowsCtrl.Clear();
    }

    /// <summary>
    /// Each tab method shows its own banner, hides the other three and sets the Garage image state
    /// to its tab name.
    /// </summary>
    public void PaintClick()
    {
        UITween.ShowTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.HideTween("ContainerBanner");
        UITween.HideTween("UpgradeBanner");

        ChangeImage.ChangeImageState("Garage", "paint");

    }

    public void WheelClick()
    {
        ChangeImage.ChangeImageState("Garage", "wheel");

        UITween.HideTween("PaintBanner");
        UITween.ShowTween("WheelBanner");
        UITween.HideTween("ContainerBanner");
        UITween.HideTween("UpgradeBanner");

    }

    public void ContainerClick()
    {
        ChangeImage.ChangeImageState("Garage", "container");

        UITween.HideTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.ShowTween("ContainerBanner");
        UITween.HideTween("UpgradeBanner");
    }

    public void UpgradeClick()
    {
        ChangeImage.ChangeImageState("Garage", "upgrade");

        UITween.HideTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.HideTween("ContainerBanner");
        UITween.ShowTween("UpgradeBanner");
    }
}
