/*
 * Builds the game's scenes as object trees in code and registers a builder for each name in
 * Engine.scenes, along with the "New" banner prefab. Engine.Load clears the old scene, runs the
 * builder and then wakes the objects, so each builder only creates objects, sets their active
 * state and position, and wires them into the public fields of the game's scripts. Make, Label,
 * Box and Marker are the shared helpers. An object that starts hidden is either made inactive or
 * moved far off-screen with x or y of -1000, depending on the builder.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The game's five scenes and its "New" prefab, built in code: each scene holds the objects that
/// its scripts look up or bind, named after the fields that hold them. Art is left blank.
/// </summary>
static class Scenes
{
    public static void Register()
    {
        // The banner is created like any scene object, then Resources.Add takes it out of
        // Engine.objects, so no scene shows it and no scene load clears it. Its GUITexture starts
        // disabled.
        var banner = new GameObject("New") { tag = "IAS" };
        banner.AddComponent<GUITexture>().enabled = false;
        Resources.Add("New", banner);
        // Splash needs only one object, which carries the Splash script.
        Engine.scenes["Splash"] = () => Make("Splash").AddComponent<Splash>();
        Engine.scenes["Vehicle Selection"] = VehicleSelection;
        Engine.scenes["Level Selection"] = LevelSelection;
        Engine.scenes["GamePlay"] = GamePlay;
        Engine.scenes["Game Over"] = GameOver;
    }

    /// <summary>
    /// The parent is set before localPosition, so x and y are relative to the parent, and z is
    /// always 0. SetActive comes last, once the object is placed.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.parent = parent?.transform;
        o.transform.localPosition = new Vector3(x, y, 0);
        o.SetActive(active);
        return o;
    }

    static Text Label(string name, string text = "", GameObject parent = null, bool active = true)
    {
        var label = Make(name, parent, active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Only the clip's name is set.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>The main camera, with the sound source that the scripts play through, and a menu scene's "New" banner.</summary>
    static GameObject CameraAndBanner(bool banner = true)
    {
        // Each menu scene gets its own copy of the prefab, so the stored prefab is never part of a
        // scene.
        if (banner)
            ((GameObject)Object.Instantiate(Resources.Load("New"))).name = "New";
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        // The camera's AudioSource is the sound source that the scripts play through.
        camera.AddComponent<AudioSource>();
        return camera;
    }

    static void VehicleSelection()
    {
        CameraAndBanner();
        var shop = Make("CarChange");
        shop.AddComponent<AudioSource>();
        var car = shop.AddComponent<CarChange>();
        car.totalEarningTxt = Label("totalEarningTxt");
        car.leftButton = Make("leftButton");
        car.rightButton = Make("rightButton");
        car.vehicleList = new GameObject[3];
        car.Car_Specs = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            // Only the first vehicle and its spec panel start active, so index 0 is the one shown
            // on entry.
            car.vehicleList[i] = Make($"vehicleList[{i}]", active: i == 0);
            car.Car_Specs[i] = Make($"Car_Specs[{i}]", active: i == 0).transform;
        }
        // Prices are set for the second and third vehicles only.
        car.Vehicle2Price = 300;
        car.Vehicle3Price = 400;
        car.price = Label("price").gameObject;
        car.playbtn = Make("playbtn");
        car.videoAdUnlocking = Make("videoAdUnlocking", active: false);
        car.tokenBtnUnlock = Make("tokenBtnUnlock", active: false);
        // These two dialogs start off-screen at x -1000 and -2000 rather than inactive.
        car.insuficientCash = Make("insuficientCash", x: -1000);
        car.exitDlg = Make("exitDlg", x: -2000);
        car.Transparent = Make("Transparent", active: false);
        car.click = Clip("click");
        var quality = Make("Quality").AddComponent<Quality>();
        quality.qualityDlg = Make("qualityDlg");
        // The three ticks are children of qualityDlg, so hiding the dialog also hides them.
        quality.lowTick = Make("lowTick", quality.qualityDlg);
        quality.mediumTick = Make("mediumTick", quality.qualityDlg);
        quality.highTick = Make("highTick", quality.qualityDlg);
    }

    static void LevelSelection()
    {
        CameraAndBanner();
        // global:: is needed because, inside Scenes, the name LevelSelection means this method
        // rather than the game's class. GameOver below works the same way.
        var map = Make("LevelSelection").AddComponent<global::LevelSelection>();
        map.click = Clip("click");
        map.loading = Make("loading", active: false);
        // The left arrow starts inactive because page 0 is shown first.
        map.leftbtn = Make("leftbtn", active: false);
        map.rightbtn = Make("rightbtn");
        map.mapPages = new[] { Make("mapPages[0]"), Make("mapPages[1]", active: false) };
        map.levelButton = new Button[10];
        for (int i = 0; i < 10; i++)
        {
            // i / 5 puts buttons 0–4 on page 0 and buttons 5–9 on the inactive page 1.
            var button = Make($"levelButton[{i}]", map.mapPages[i / 5]);
            button.AddComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1);
            map.levelButton[i] = button.AddComponent<Button>();
        }
    }

    /// <summary>
    /// Ten levels of the same layout. Level N is spawnPoint's child N-1 and parkingPoint's child
    /// N-1, which holds two passenger groups.
    /// </summary>
    static void GamePlay()
    {
        // GamePlay is the only scene without the "New" banner.
        var camera = CameraAndBanner(false);
        camera.AddComponent<BloomOptimized>();
        camera.AddComponent<SmoothFollowCSharp>();
        var manager = Make("GameManager").AddComponent<GameManager>();
        manager.spawnPoint = Make("spawnPoint");
        manager.parkingPoint = Make("parkingPoint");
        // Children are added in level order, so child N-1 of each point is level N.
        for (int level = 1; level <= 10; level++)
        {
            Make($"spawnPoint {level}", manager.spawnPoint);
            var spot = Make($"parkingPoint {level}", manager.parkingPoint);
            // Group 1 parks at (0, 0, 20) facing 0 and ends at (0, 0, 60). Group 2 parks at (20,
            // 0, 60) and ends at (60, 0, 60), both facing 90.
            Group(spot, 1, new Vector3(0, 0, 20), 0, new Vector3(0, 0, 60), 0);
            Group(spot, 2, new Vector3(20, 0, 60), 90, new Vector3(60, 0, 60), 90);
        }
        // A root object with its tag and a position, but no collider.
        new GameObject("Hardle") { tag = "Hardle" }.transform.position = new Vector3(6, 0, 60);
        // All three vehicles start inactive.
        manager.vehicles = new[] { Vehicle(0), Vehicle(1), Vehicle(2) };

        var hood = Make("HoodScript").AddComponent<HoodScript>();
        hood.timeText = Label("timeText");
        hood.passengerEarning = Label("passengerEarning");
        hood.passengerDropTime = Label("passengerDropTime", "drop in", active: false);
        // The "time" label is a child of passengerDropTime, so it appears and disappears with it.
        Label("time", "", hood.passengerDropTime.gameObject);
        hood.fuel = Make("fuel");
        hood.fuel.AddComponent<Image>();
        hood.fuellow = Make("fuellow", active: false);
        hood.fuelPanel = Make("fuelPanel", active: false);
        // Both insufficientCash and its parent fuelPanel start inactive.
        hood.insufficientCash = Label("insufficientCash", "", hood.fuelPanel, false);
        hood.pauseMenu = Make("pauseMenu", active: false);
        hood.loading = Make("loading", active: false);
        // These images and the dollar sign are parked off-screen rather than deactivated.
        hood.goodJobImage = Make("goodJobImage", x: -1000);
        hood.missCompleteImage = Make("missCompleteImage", x: -1000);
        hood.passengerMissed = Make("passengerMissed", x: -1000);
        hood.dollarSign = Make("dollarSign", y: -1000);
        hood.buttonclick = Clip("click");
        hood.dollarEffect = Clip("dollar");
        hood.hornEffect = Clip("horn");
    }

    /// <summary>Children: [0] the passengers, waiting beside the Parking marker, [1] the Parking marker, [2] the EndPoint marker.</summary>
    static void Group(GameObject spot, int number, Vector3 parking, float parkingYaw, Vector3 end, float endYaw)
    {
        // Children are made in order: passengers, Parking, EndPoint. Their indices 0, 1 and 2
        // therefore depend on this order.
        var group = Make($"group {number}", spot);
        var passengers = Make("passengers", group);
        for (int i = 0; i < 2; i++)
        {
            var passenger = Make($"passenger {i + 1}", passengers, tag: "Passengers");
            // Each passenger stands 4 units to the marker's right, with the two spaced 2 units
            // along its length. In group 1 (yaw 0, at (0, 0, 20)) they stand at (4, 0, 20) and (4,
            // 0, 22). In group 2 (yaw 90, at (20, 0, 60)) the offsets rotate to (0, 0, -4) and (2,
            // 0, 0), giving (20, 0, 56) and (22, 0, 56).
            passenger.transform.position = parking + Quaternion.Euler(0, parkingYaw, 0) * new Vector3(4, 0, 2 * i);
            // The passenger's box is solid, not a trigger, so entering the door's trigger box
            // fires OnTriggerEnter on both objects.
            Box(passenger, false, new Vector3(0.5f, 2, 0.5f), 1);
            passenger.AddComponent<PassengerEnterAI>().targetTagName = "Door";
            Make("model", passenger).AddComponent<Animator>();
        }
        // Parking starts active and EndPoint inactive.
        Marker(group, "Parking", parking, parkingYaw, true);
        Marker(group, "EndPoint", end, endYaw, false);
    }

    static void Marker(GameObject group, string tag, Vector3 position, float yaw, bool active)
    {
        // Each marker is named and tagged with the same string.
        var marker = Make(tag, group, active, tag: tag);
        marker.transform.position = position;
        marker.transform.rotation = Quaternion.Euler(0, yaw, 0);
        // Markers are flat trigger boxes 3 wide and 7 long. The vehicle's solid body box entering
        // one fires OnTriggerEnter.
        Box(marker, true, new Vector3(3, 0.2f, 7));
    }

    static void Box(GameObject o, bool trigger, Vector3 size, float centerY = 0)
    {
        var box = o.AddComponent<BoxCollider>();
        box.isTrigger = trigger;
        box.size = size;
        // The centre is only lifted by centerY, so a 2-high box with centerY 1 sits on the ground.
        box.center = new Vector3(0, centerY, 0);
    }

    /// <summary>A vehicle: its body, the downward ray that finds markers, and the door that passengers walk to.</summary>
    static GameObject Vehicle(int index)
    {
        // The vehicle is a root object tagged "Player", which Drive looks it up by.
        var vehicle = new GameObject($"vehicles[{index}]") { tag = "Player" };
        vehicle.AddComponent<Rigidbody>();
        Box(vehicle, false, new Vector3(2, 2, 6), 1);
        // Make's y puts the RayCast child 1 unit up, at local (0, 1, 0).
        Make("RayCast", vehicle, y: 1).AddComponent<RayCastControllerScript>();
        var door = Make("Door", vehicle, tag: "Door");
        // The body is 2 wide, so x 1.6 puts the door just outside its right side.
        door.transform.localPosition = new Vector3(1.6f, 1, 1);
        Box(door, true, new Vector3(1, 2, 1));
        door.AddComponent<PassengersControllingScript>();
        // Each vehicle stays inactive after it is built.
        vehicle.SetActive(false);
        return vehicle;
    }

    static void GameOver()
    {
        CameraAndBanner();
        var screen = Make("GameOver");
        screen.AddComponent<AudioSource>();
        var result = screen.AddComponent<global::GameOver>();
        // Every result panel starts inactive. nextButton is also inactive inside levelComplete.
        result.crash = Make("crash", active: false);
        result.timeUp = Make("timeUp", active: false);
        result.levelComplete = Make("levelComplete", active: false);
        result.nextButton = Make("nextButton", result.levelComplete, false);
        result.levelSkippedpanel = Make("levelSkippedpanel", active: false);
        result.levelskiptext = Label("levelskiptext", "", result.levelSkippedpanel);
        result.timeTxt = Label("timeTxt");
        result.totalEarningTxt = Label("totalEarningTxt");
        result.loading = Make("loading", active: false);
        result.rateNowPanel = Make("rateNowPanel");
        result.areYouEnjoying = Make("areYouEnjoying", result.rateNowPanel);
        // rateNow starts inactive under the active rateNowPanel, while areYouEnjoying is active.
        result.rateNow = Make("rateNow", result.rateNowPanel, false);
        result.levelCompleteClip = Clip("level complete");
        result.clip = Clip("click");
    }
}
