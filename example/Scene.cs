// The Unity player's part: builds the menu scene, reads one click a line ("<Type>[#n] <Method> [int args]"),
// runs frames and prints what is shown.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class Scene
{
    /// <summary>
    /// Builds once, then treats each input line as one click until input ends; a malformed line
    /// throws out of Click and ends the run.
    /// </summary>
    static void Main()
    {
        Build();
        string line;
        while ((line = Console.ReadLine()) != null)
            Click(line);
    }

    /// <summary>
    /// Clears the scene, then makes each root object and sets the data the menus read, all before
    /// the first frame runs.
    /// </summary>
    public static void Build()
    {
        SceneManager.LoadScene("Menu");
        Game game = Make<Game>("Game");
        // Make filled Game's Language field with a child object; its pack must be set before the
        // first frame, when Language.Start parses it.
        game.language.pack = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Language", "English.json")));
        Storage storage = Make<Storage>("Storage");
        storage.adventures = new List<Adventure>
        {
            new Adventure { requiredStars = 0, levelCount = 3 },
            new Adventure { requiredStars = 3, levelCount = 3 }
        };
        storage.weapons = new List<Weapon>
        {
            new Weapon { id = 0, itemName = "Pistol", sprName = "pistol", sku = "weapon.pistol", damage = 40, shootCooldown = 0.25f, recoilForce = 250, baseAmmo = 12, upgradeAmmo = 5, priceCoin = 100, priceInapp = 1, priceUpgrade = 100 },
            new Weapon { id = 1, itemName = "Shotgun", sprName = "shotgun", sku = "weapon.shotgun", damage = 80, shootCooldown = 0.75f, recoilForce = 400, baseAmmo = 6, upgradeAmmo = 2, priceCoin = 250, priceInapp = 2, priceUpgrade = 150 }
        };
        storage.powerUps = new List<PowerUp> { new PowerUp { itemName = "Shield", sprName = "shield", desc = "Blocks one hit", price = 50 } };
        Make<GOAD>("GOAD");
        Make<GOIAP>("GOIAP");
        // Made inactive here, so its Start waits for a frame in which it is shown.
        Make<AdventureUI>("AdventureUI").Hide();
        DailyMissionUI missions = Make<DailyMissionUI>("DailyMissionUI");
        missions.controller.todayMissions = new[]
        {
            new DailyMission { desc = "Win 3 levels", reward = 100 },
            new DailyMission { desc = "Collect 500 coins", reward = 50 }
        };
        missions.Hide();
        // Each tab sprite below gets a child label, so the printout and the tests can read the
        // tab's text and colour.
        ShopItemUI shop = Make<ShopItemUI>("ShopItemUI");
        ((UILabel)Make("label", typeof(UILabel), shop.sprButtonPlayer.transform)).text = "Player";
        ((UILabel)Make("label", typeof(UILabel), shop.sprButtonWeapons.transform)).text = "Weapons";
        ((UILabel)Make("label", typeof(UILabel), shop.sprButtonPowerUps.transform)).text = "Power-ups";
        // Make leaves these as bare objects; a UISprite gives them the colour that the printout
        // and the tests read.
        shop.buttonCoin.AddComponent<UISprite>();
        shop.buttonUpgrade.AddComponent<UISprite>();
        // The template stays inactive, so Click's #n and the printout count only the entries
        // shown.
        shop.shopItemPrefab.gameObject.SetActive(false);
        shop.Hide();
        PlayerLoop.RunFrame();
    }

    static T Make<T>(string name) where T : Component
    {
        return (T)Make(name, typeof(T), null);
    }

    // Gives each public reference left empty its own object under its owner, two for an array.
    static object Make(string name, Type type, Transform parent)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        if (type == typeof(GameObject))
            return go;
        // The stub's AddComponent calls Awake here, before the loop below fills the fields.
        Component owner = go.AddComponent(type);
        foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
            // && binds first: a field is skipped if it is already set, or if it is neither a
            // GameObject nor a Component subclass, such as an int or a List.
            if (f.GetValue(owner) != null || t != typeof(GameObject) && !t.IsSubclassOf(typeof(Component)))
                continue;
            // An array field named items gets items0 and items1; a plain field gets one object;
            // each is built by this method in turn.
            Array made = Array.CreateInstance(t, f.FieldType.IsArray ? 2 : 1);
            for (int i = 0; i < made.Length; i++)
                made.SetValue(Make(f.FieldType.IsArray ? f.Name + i : f.Name, t, go.transform), i);
            f.SetValue(owner, f.FieldType.IsArray ? made : made.GetValue(0));
        }
        return owner;
    }

    public static void Click(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // #n picks the n-th match, counted from 0; with no #, the first match is used.
        string[] target = words[0].Split('#');
        object[] args = words.Skip(2).Select(word => (object)int.Parse(word)).ToArray();
        // Panels are reached by the menu's buttons even while hidden; anything else only while shown.
        Component clicked = Object.FindObjectsOfType(Type.GetType(target[0]), true).Cast<Component>()
            .Where(c => c is GameUI || c.gameObject.activeInHierarchy).ElementAt(target.Length > 1 ? int.Parse(target[1]) : 0);
        // Matches by name and by one int parameter per argument, so "ClickLevel 1" finds
        // ClickLevel(int); no match leaves null and the call throws.
        clicked.GetType().GetMethod(words[1], args.Select(a => typeof(int)).ToArray()).Invoke(clicked, args);
        // The three frames run Invoke calls due within 2/60 s of the click, because frame k runs
        // those due by (k − 1)/60 s after it.
        for (int i = 0; i < 3; i++)
            PlayerLoop.RunFrame();
        Console.WriteLine("> " + line + "  (coins: " + PersistenData.Coin + ")");
        foreach (Transform shown in Object.FindObjectsOfType(typeof(Transform), false).Where(t => ((Transform)t).parent != null))
        {
            GameObject go = shown.gameObject;
            UIWidget widget = go.GetComponent<UIWidget>();
            string text = (widget as UILabel)?.text ?? (widget as UISprite)?.spriteName;
            // A bare leaf such as a lock group prints as shown; a non-white widget gets hex RGB
            // appended, e.g. Color.grey gives 0.5 × 255 = 127.5, rounded to even 128, so #808080.
            if (widget == null && go.GetComponent<MonoBehaviour>() == null && shown.childCount == 0)
                text = "shown";
            else if (widget != null && widget.color != Color.white)
                text += " #" + string.Concat(new[] { widget.color.r, widget.color.g, widget.color.b }.Select(v => ((int)Math.Round(v * 255)).ToString("X2")));
            if (!string.IsNullOrEmpty(text))
                Console.WriteLine("  " + shown.parent.gameObject.name + "/" + go.name + ": " + text.TrimStart());
        }
    }
}
