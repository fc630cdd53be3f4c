/*
 * The eight build scenes, made in code as Unity would load them from its scene files: each script
 * on its named object, its inspector values set, and a blank object for every reference it uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Sizes for array fields, matched by field name; any array field not listed gets one element.
    /// For example, a field named fuel becomes 11 blank objects named fuel0 to fuel10.
    /// </summary>
    static readonly Dictionary<string, int> Lengths = new Dictionary<string, int>
    {
        { "players", 7 }, { "Player_Collection", 7 }, { "levels_buttons", 6 }, { "levels_disable_buttons", 6 }, { "mission", 6 },
        { "plane_images", 3 }, { "stars_on_Complete", 3 }, { "Accessories_slider", 4 }, { "Accessories_percent", 4 },
        { "level_Accessories_percent", 4 }, { "cash_Menu", 3 }, { "fuel", 11 }, { "purchase_c_bundle2", 2 },
        { "purchase_c_bundle3", 2 }, { "items", 2 },
    };

    /// <summary>
    /// Components put on the blank object made for a field of this name, before Part looks for the
    /// field's own type on it. Camera_Start_anim gets both SmoothLookAt and SmoothFollow, so Level
    /// can find and disable its SmoothFollow.
    /// </summary>
    static readonly Dictionary<string, Type[]> Parts = new Dictionary<string, Type[]>
    {
        { "Accessories_slider", new[] { typeof(Slider) } }, { "throtle_Slider", new[] { typeof(Slider) } },
        { "Accessories_percent", new[] { typeof(Text) } }, { "level_Accessories_percent", new[] { typeof(Text) } },
        { "cash_not_enough", new[] { typeof(Text) } }, { "scoreObj", new[] { typeof(Text) } }, { "handle_anim", new[] { typeof(Image) } },
        { "gamePlay", new[] { typeof(Animation) } }, { "menu", new[] { typeof(Animation) } }, { "store_obj", new[] { typeof(Animation) } },
        { "quitDialogue", new[] { typeof(Animation) } }, { "levelsDialogue", new[] { typeof(Animation) } },
        { "settingDialogue", new[] { typeof(Animation) } }, { "main_Camera", new[] { typeof(SmoothFollow) } },
        { "Camera_Start_anim", new[] { typeof(SmoothLookAt), typeof(SmoothFollow) } },
    };

    public static void Register()
    {
        Engine.AddScene("Loading", Loading);
        Engine.AddScene("Menu", Menu);
        // Registration order sets the build indexes: Loading is 0, Menu is 1 and the six Level
        // scenes are 2 to 7, all registered under the one name Level.
        for (int i = 2; i <= 7; i++)
        {
            // The loop's i is a single variable shared by every lambda. Without this copy, each
            // scene would build with i's final value, 8.
            int index = i;
            Engine.AddScene("Level", () => Level(index));
        }
    }

    static void Loading()
    {
        var init = Script<GameSceneInit>("GameSceneInit");
        // Set reaches only non-public instance fields. A name that matches none makes GetField
        // return null, and the SetValue call then throws.
        Set(init, "OpenTime", 2f);
        Set(init, "IsOnInitAndroid", true);
        Set(init, "IsOnStartTimeAd", true);
        // Fill comes after Set because it skips fields that already hold a value.
        Fill(init);
    }

    static void Menu()
    {
        Fill(Script<PlaySound>("PlaySound"));
        var menu = Script<Menu_Manager>("Main_Menu");
        menu.gameObject.AddComponent<MyAudioSettings>();
        menu.all_objective_text = new[] { "Fly to the helipad", "Land on the ship", "Carry the crate", "Rescue the climber", "Fly through the city", "Land on the tower" };
        // Each name listed here matches a field whose blank object starts inactive; every other
        // reference starts active.
        Fill(menu, "quitDialogue levelsDialogue settingDialogue store_obj health_dialogue inapp_cash_dialogue ad_life_dialogue loading temploading container_Slider video_panel bg_Store_Sprite");
        var store = Script<Store_Manager>("Store_Manager");
        // These lines must follow Fill(menu), which is what makes these references non-null.
        // Because they are set first, Fill(store) then leaves them alone, so both scripts share
        // the same objects.
        store.level = menu.levelsDialogue;
        store.store_dialogue = menu.store_obj;
        store.ad_life_dialogue = menu.ad_life_dialogue;
        store.inapp_cash_dialogue = menu.inapp_cash_dialogue;
        store.prices_Val = new[] { 0, 20000, 40000, 60000, 80000, 100000, 150000 };
        Fill(store, "players alert_cash BuyCompletePage NotGlodPage");
        Fill(Script<InappPurchases>("InappPurchases"));
        var reward = Script<RewardVideoManager>("RewardVideoManager");
        reward.gameObject.AddComponent<MouseDrag>();
        Fill(reward, "Isget");
        var pages = new GameObject("LevelPages");
        // Parented under levelsDialogue, which starts hidden, so the pages are inactive in the
        // hierarchy until that dialogue is shown.
        pages.transform.parent = menu.levelsDialogue.transform;
        pages.AddComponent<ScrollRect>();
        var snap = pages.AddComponent<ScrollRectSnap>();
        snap.screens = 2;
        Fill(snap);
        Script<FirstOpenGameUI>("FirstOpenGameUI");
        Script<AdShow>("AdShow");
        Script<StartPlayAd>("StartPlayAd");
        Script<DeleteAllPlayerPrefs>("DeleteAllPlayerPrefs");
        SliderMgr();
    }

    static void Level(int index)
    {
        Fill(Script<PlaySound>("PlaySound"));
        var game = Script<Game_Manager>("Game_Manager");
        game.current_Level = index;
        game.isDemo_level = index == 2;
        game.isSegull_level = index == 4;
        // Fill must run before the loop, because it is what creates Player_Collection with its 7
        // elements; the loop then gives only the first five a HeliController.
        Fill(game, "segull pauseDialogue completeDialogue failedDialogue Alert alert_fuel fuel_Counter_bg fuel_end_text Wrong_Landing stars_on_Complete gamePlay joyStick loading");
        for (int i = 0; i < 5; i++) { game.Player_Collection[i].AddComponent<HeliController>(); }
        // This SmoothFollow is the one Parts added to the blank Camera_Start_anim object during
        // Fill.
        game.Camera_Start_anim.GetComponent<SmoothFollow>().enabled = false;
        game.squareCheckPoint.transform.position = new Vector3(0, 0, 500);
        game.pauseDialogue.AddComponent<AdTips>();
        Fill(Script<InappPurchases>("InappPurchases"));
        Script<FirstOpenGameUI>("FirstOpenGameUI");
        SliderMgr();
    }

    static void SliderMgr()
    {
        // The bar starts inactive, so Load does not wake its SplashManager. It gets Awake,
        // OnEnable and Start only once something activates it through sliderMgr.loadingBar.
        var bar = new GameObject("LoadingBar");
        bar.AddComponent<Slider>();
        bar.AddComponent<SplashManager>();
        bar.SetActive(false);
        Script<sliderMgr>("SliderMgr").loadingBar = bar;
    }

    /// <summary>
    /// Makes a new root object holding one component. The object's name is what GameObject.Find,
    /// and so the host's send and drag commands, look up.
    /// </summary>
    static T Script<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

    static void Set(object script, string field, object value)
    {
        script.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(script, value);
    }

    /// <summary>Gives each empty inspector reference of the script a blank object of its own, a child of the script's
    /// object; the objects of the fields named in hidden start inactive.</summary>
    static void Fill(Component script, string hidden = "")
    {
        foreach (var f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
        {
            var type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
            // && binds before ||, so a field qualifies if its type, or its element type for an
            // array, is GameObject or an engine Object type from the engine's own assembly. A
            // field typed as one of the game's scripts is therefore left null.
            bool engine = type == typeof(GameObject) || typeof(UnityEngine.Object).IsAssignableFrom(type) && type.Assembly == typeof(UnityEngine.Object).Assembly;
            // Fields that are already set, and private fields without SerializeField, are skipped,
            // as an inspector would not show them.
            if (!engine || f.GetValue(script) != null || !f.IsPublic && !f.IsDefined(typeof(SerializeField))) { continue; }
            if (!f.FieldType.IsArray) { f.SetValue(script, Part(script, f.Name, f.Name, type, hidden)); continue; }
            // Each element gets its own part, named field plus index. For example, players becomes
            // players0 to players6.
            var parts = Array.CreateInstance(type, Lengths.GetValueOrDefault(f.Name, 1));
            for (int i = 0; i < parts.Length; i++) { parts.SetValue(Part(script, f.Name, f.Name + i, type, hidden), i); }
            f.SetValue(script, parts);
        }
    }

    static object Part(Component script, string field, string name, Type type, string hidden)
    {
        // An AudioClip gets no object, only a name, which AudioSource prints when the clip would
        // sound.
        if (type == typeof(AudioClip)) { return new AudioClip { name = name }; }
        var part = new GameObject(name);
        // Parts are children of the script's object, so they are not roots. Load destroys them
        // together with that object, and hiding the object hides them too.
        part.transform.parent = script.transform;
        foreach (var component in Parts.GetValueOrDefault(field, Type.EmptyTypes)) { part.AddComponent(component); }
        // Matching is on the field name rather than the part name, so every element of an array
        // field starts hidden or shown together.
        part.SetActive(!hidden.Split(' ').Contains(field));
        // For a component type, this reuses a component Parts already added, or the RectTransform
        // for a Transform field; otherwise it adds a new one. For example, scoreObj's Text comes
        // from Parts, while a Slider field not listed in Parts gets a fresh Slider.
        return type == typeof(GameObject) ? part : part.GetComponent(type) ?? part.AddComponent(type);
    }
}
