/*
 * Drives the skin shop screen from the command line. Main builds the shop's object tree by hand,
 * lets the engine run 30 frames and prints the screen, then for each argument performs one click,
 * runs 30 more frames and prints again. BuildScene writes the SkinShop component's fields through
 * reflection, so the component gets the same references a saved scene would give it. Click and
 * Print both find the shop by its root name "SkinShop" and walk the children BuildScene made.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does the host's part for the skin shop scene. It builds the scene as its scene file
/// would hold it, runs the engine's frames and prints what the screen shows. Each argument names
/// something to click, in order: a tab (Tab_Hats, Tab_Clothers, Tab_Themes, Tab_Traces), an item
/// by its name (Hat_Banana, ...) or Back.
/// </summary>
public static class Program
{
    /// <summary>
    /// Sections and Grids are parallel: index i gives the section node's name and the SkinShop
    /// field its grid is stored in. For example, i = 2 builds Content/Themes/Grid and writes it to
    /// Shape_Themes.
    /// </summary>
    static readonly string[] Sections = { "Hats", "Clothers", "Themes", "Traces" };
    static readonly string[] Grids = { "Cat_Hats", "Cat_Clothers", "Shape_Themes", "Traces" };

    public static void Main(string[] args)
    {
        Screen.SetResolution(1080, 1920, false);
        SceneManager.LoadScene("SkinShop");
        BuildScene();
        Engine.RunFrames(30);
        Print();
        foreach (string name in args)
        {
            Console.WriteLine();
            Console.WriteLine("> click " + name + ": " + Click(name));
            Engine.RunFrames(30);
            Print();
        }
    }

    /// <summary>
    /// Every node gets a RectTransform. Passing false to SetParent keeps the local layout rather
    /// than the world position, and a null parent makes a root object.
    /// </summary>
    static GameObject Node(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        foreach (Type type in components)
        {
            go.AddComponent(type);
        }
        return go;
    }

    /// <summary>
    /// Looks up the field by exact name, public or not. A name that matches no field makes GetField
    /// return null, so the SetValue call throws.
    /// </summary>
    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    /// <summary>The scene file's objects: the game's start, the shop canvas, its tabs, sections and back button.</summary>
    static void BuildScene()
    {
        // GameStart's object is active, so its Awake runs during AddComponent. This brings the
        // skin data up to date before the shop exists.
        new GameObject("GameStart").AddComponent<GameStart>();
        GameObject root = Node("SkinShop", null, typeof(Canvas), typeof(Image));
        // While the root is inactive, the SkinShop added next does not get Awake. It waits until
        // every field is set and the root is turned on at the end.
        root.SetActive(false);
        SkinShop shop = root.AddComponent<SkinShop>();
        GameObject content = Node("Content", root.transform);
        var tabs = new Button[Sections.Length];
        for (int i = 0; i < Sections.Length; i++)
        {
            GameObject section = Node(Sections[i], content.transform);
            // Sections stack 1500 units apart: Hats at 0, Clothers at -1500, Themes at -3000 and
            // Traces at -4500.
            section.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -1500 * i);
            Node("Tip", section.transform);
            Set(shop, Grids[i], Node("Grid", section.transform, typeof(GridLayoutGroup)).transform);
            // Tabs are direct children of the root, not of Content. That lets Click reach
            // "Tab_Hats" with a single-name Find.
            GameObject tab = Node("Tab_" + Sections[i], root.transform, typeof(Image), typeof(Button));
            tabs[i] = tab.GetComponent<Button>();
            tabs[i].image = tab.GetComponent<Image>();
            Node("Text", tab.transform, typeof(Text)).GetComponent<Text>().text = Sections[i];
        }
        Set(shop, "Content_Rect", content.GetComponent<RectTransform>());
        Set(shop, "_buttons", tabs);
        // Back is also a direct child of the root, so the argument Back reaches it.
        Set(shop, "Back_Button", Node("Back", root.transform, typeof(Button)).GetComponent<Button>());
        Set(shop, "_common_Sprite", Resources.Load<Sprite>("Sprites/SkinItem/Shop_UI/buy_btn"));
        Set(shop, "higeLight_Sprite", Resources.Load<Sprite>("Sprites/SkinItem/Shop_UI/use_btn"));
        root.SetActive(true);
    }

    static string Click(string name)
    {
        GameObject shop = GameObject.Find("SkinShop");
        if (shop == null)
        {
            return "no shop on screen";
        }
        // First tries a direct child of the root (a tab or Back). Otherwise it takes the first
        // child Image named "Image" whose sprite has the given name, and returns its sibling
        // "Button". So "Hat_Banana" clicks the button of the item showing that icon.
        Transform target = shop.transform.Find(name) ?? shop.GetComponentsInChildren<Image>()
            .Where(image => image.name == "Image" && image.sprite != null && image.sprite.name == name)
            .Select(image => image.transform.parent.Find("Button")).FirstOrDefault();
        if (target == null)
        {
            return "nothing named so";
        }
        // An item's button may carry a Toggle, which Print reads as a state label. Flipping isOn
        // runs the Toggle's value-changed listeners instead of a click.
        Toggle toggle = target.GetComponent<Toggle>();
        if (toggle != null)
        {
            toggle.isOn = !toggle.isOn;
            return "toggle";
        }
        target.GetComponent<Button>().onClick.Invoke();
        return "button";
    }

    static void Print()
    {
        Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
        foreach (BaseDialog dialog in UnityEngine.Object.FindObjectsOfType<BaseDialog>().Where(d => d.IsShowing))
        {
            Console.WriteLine("Dialog: " + dialog.GetDialogName());
        }
        // GameObject.Find sees only active objects. After Back loads another scene no shop is
        // found, so only the scene and its dialogs are printed.
        GameObject shop = GameObject.Find("SkinShop");
        if (shop == null)
        {
            return;
        }
        Console.WriteLine("Gems: " + Singleton<DiamondSystemModel>.Instance.DiamondSystemdata().DiamondNum);
        foreach (string section in Sections)
        {
            Console.WriteLine("[" + section + "]");
            Transform grid = shop.transform.Find("Content/" + section + "/Grid");
            for (int i = 0; i < grid.childCount; i++)
            {
                Transform item = grid.GetChild(i);
                string icon = item.Find("Image").GetComponent<Image>().sprite.name;
                Transform button = item.Find("Button");
                // The price appears only while GoldPanel is active. An item whose button has no
                // Toggle is shown as "Buy".
                string price = item.Find("GoldPanel").gameObject.activeSelf ? item.Find("GoldPanel/gold_text").GetComponent<Text>().text : "";
                string state = button.GetComponent<Toggle>() != null ? button.Find("Text").GetComponent<Text>().text : "Buy";
                string countdown = item.Find("countdown_text").GetComponent<Text>().text;
                // The icon is padded to 16 characters and the price is right-aligned in 6. TrimEnd
                // drops the trailing spaces when the countdown text is empty.
                Console.WriteLine(string.Format("  {0,-16}{1,6}  {2} {3}", icon, price, state, countdown).TrimEnd());
            }
        }
    }
}
