// Plays Unity's part for the home scene: builds the objects that the scene holds with their inspector
// fields wired, calls Awake and Start, sends typed taps to the handlers and shows what a player sees.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Scene
{
    public HomeController home;
    public ExchangeSpeedDialog exchange;
    public Toast toast;
    /// <summary>
    /// Holds every MonoBehaviour made through New, in creation order; the constructor sends Awake
    /// and then Start only to these.
    /// </summary>
    List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
    /// <summary>
    /// Dialogs start inactive; View describes the ones that are active at that moment, in this
    /// creation order.
    /// </summary>
    List<MonoBehaviour> dialogs = new List<MonoBehaviour>();

    public Scene()
    {
        // Clears the engine's objects and pending coroutines so an earlier scene stops acting;
        // PlayerPrefs is kept, so balances and saved games carry over into the new scene.
        Engine.Reset();
        home = New<HomeController>();
        // One prefab per configured price: index i holds level i + 1, so the default twelve prices
        // give levels 1 to 12.
        home.planePrefabs = new Plane[ConfigController.Config.planePrices.Length];
        for (int i = 0; i < home.planePrefabs.Length; i++)
        {
            // Prefab keeps the component off the behaviours list, so it gets no Awake or Start.
            home.planePrefabs[i] = Prefab<Plane>();
            home.planePrefabs[i].level = i + 1;
            home.planePrefabs[i].gameObject.AddComponent<Animator>();
        }
        home.boxPrefab = Prefab<GiftBox>();
        home.buyPrice = New<Text>();
        home.parkingManager = New<ParkingManager>();
        home.parkingManager.placePrefab = Prefab<ParkingPlace>();
        home.slotManager = New<RunSlotManager>();
        home.playerLevel = New<PlayerLevel>();
        home.career = Dialog<CareerDialog>();
        home.career.levelText = New<Text>();
        home.shop = Dialog<ShopDialog>();
        // One price label per plane prefab, so the shop's loop covers each plane index.
        home.shop.priceTexts = home.planePrefabs.Select(plane => New<Text>()).ToArray();
        home.exchangeDialog = exchange = Dialog<ExchangeSpeedDialog>();
        exchange.valueTxt = New<Text>();
        exchange.conversionRateTxt = New<Text>();
        exchange.amountInput = New<InputField>();
        home.speedX2Dialog = Dialog<SpeedX2Dialog>();
        home.speedX2Dialog.speedText = New<Text>();
        home.mergePlane = Dialog<MergePlane>();
        home.mergePlane.levelText = New<Text>();
        home.levelBonus = Dialog<LevelUpBonus>();
        home.levelBonus.bonusText = New<Text>();
        home.deleteBin = new GameObject("DeleteBin");
        home.coinEffectPrefab = new GameObject("CoinEffect");
        home.guideManager = New<GuideManager>();
        home.guideManager.guide = new GameObject("Guide");
        // Stays hidden until the guide manager's delayed check shows it.
        home.guideManager.guide.SetActive(false);
        home.offEarning = Dialog<OfflineEarning>();
        home.offEarning.earningText = New<Text>();
        home.rubyShop = Dialog<RubyShop>();
        home.removeAdButton = new GameObject("RemoveAdButton");
        home.restoreButton = new GameObject("RestoreButton");
        Sound sound = New<Sound>();
        sound.audioSource = New<AudioSource>();
        sound.others = new[] { Clip("Buy") };
        sound.buttons = new[] { Clip("Default") };
        Music music = New<Music>();
        music.audioSource = New<AudioSource>();
        music.musics = new[] { Clip("MainMusic") };
        toast = New<Toast>();
        toast.messageText = New<Text>();
        // Stays hidden until Toast.ShowMessage; View prints the toast line only while it is
        // active.
        toast.messageText.gameObject.SetActive(false);

        // Every Awake runs before any Start, so Start code can use statics that Awake sets, such
        // as Sound.instance and Toast.instance.
        foreach (MonoBehaviour behaviour in behaviours)
            Call(behaviour, "Awake");
        foreach (MonoBehaviour behaviour in behaviours)
            Call(behaviour, "Start");
    }

    /// <summary>
    /// Names the object after the type and registers behaviours for Awake and Start; plain
    /// components such as Text or AudioSource are not registered.
    /// </summary>
    T New<T>() where T : Component, new()
    {
        T component = new GameObject(typeof(T).Name).AddComponent<T>();
        if (component is MonoBehaviour behaviour)
            behaviours.Add(behaviour);
        return component;
    }

    T Prefab<T>() where T : Component, new()
    {
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }

    /// <summary>
    /// Starts inactive, as a closed dialog, until something activates it, such as the ShowDialog
    /// tap.
    /// </summary>
    T Dialog<T>() where T : MonoBehaviour, new()
    {
        T dialog = New<T>();
        dialog.gameObject.SetActive(false);
        dialogs.Add(dialog);
        return dialog;
    }

    /// <summary>
    /// Sound and Music pick clips by enum value, and AudioSource prints the clip's name, so each
    /// array lists its names in enum order.
    /// </summary>
    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    /// <summary>
    /// Finds public or non-public instance methods; when the type has none of that name, the call
    /// is skipped.
    /// </summary>
    static void Call(object target, string method, params object[] args)
    {
        target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
    }

    // One tap a line: a handler of HomeController or ExchangeSpeedDialog with its arguments, a Vector3 as
    // three numbers; "type TEXT", "wait SECONDS" or "quit".
    public void Run(string line)
    {
        // An empty or all-space line leaves no words, so words[0] throws and Program prints the
        // error.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "type":
                // Everything after "type " becomes the field text with inner spaces kept: "type 2"
                // gives "2", and a bare "type" gives empty.
                exchange.amountInput.text = line.Length > 5 ? line.Substring(5) : "";
                exchange.OnValueChanged();
                return;
            case "wait":
                // Seconds are parsed in the invariant culture, so "wait 0.3" always reads as three
                // tenths.
                Engine.Advance(float.Parse(words[1], CultureInfo.InvariantCulture));
                return;
            case "quit":
                Call(home, "OnApplicationQuit");
                return;
            case "ShowDialog":
                // As the scene's button does it.
                exchange.gameObject.SetActive(true);
                exchange.ShowDialog();
                return;
        }
        // Public methods of HomeController win and any other name goes to the exchange dialog; a
        // name that neither has leaves method null, so reading its parameters throws.
        object target = typeof(HomeController).GetMethod(words[0]) != null ? home : exchange;
        MethodInfo method = target.GetType().GetMethod(words[0]);
        List<object> args = new List<object>();
        int next = 1;
        // Arguments come from the words after the name, in order: a Vector3 parameter takes three
        // words and any other parameter takes one converted to its type. So "ShowCoinEffect 1 2 0"
        // gives (1, 2, 0) and "CheckAndSpawnNewPlane 8 true" gives 8 and true; spare words are
        // ignored and missing ones throw.
        foreach (ParameterInfo parameter in method.GetParameters())
        {
            if (parameter.ParameterType == typeof(Vector3))
            {
                float[] xyz = words.Skip(next).Take(3).Select(word => float.Parse(word, CultureInfo.InvariantCulture)).ToArray();
                args.Add(new Vector3(xyz[0], xyz[1], xyz[2]));
                next += 3;
            }
            else
            {
                args.Add(Convert.ChangeType(words[next++], parameter.ParameterType, CultureInfo.InvariantCulture));
            }
        }
        // Invoke wraps a handler's exception in TargetInvocationException, which is why Program
        // prints the base exception's message.
        method.Invoke(target, args.ToArray());
    }

    public string View()
    {
        StringBuilder view = new StringBuilder();
        // Balances by type are 0 coins, 1 speed and 2 rubies; buy is the price label's current
        // text.
        view.AppendLine($"coins {CurrencyController.GetBalance(0)}  speed {CurrencyController.GetBalance(1)}  rubies {CurrencyController.GetBalance(2)}  buy {home.buyPrice.text}");
        if (toast.messageText.gameObject.activeSelf)
            view.AppendLine("toast: " + toast.messageText.text);
        if (home.guideManager.guide.activeSelf)
            view.AppendLine("guide points at the buy button");
        foreach (MonoBehaviour dialog in dialogs.Where(dialog => dialog.gameObject.activeSelf))
        {
            view.Append(dialog.GetType().Name + ":");
            // Only public Text, InputField and Text[] fields are printed, as name [text]; a dialog
            // with none of these prints just its type name.
            foreach (FieldInfo field in dialog.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                object value = field.GetValue(dialog);
                string text = value is Text label ? label.text : value is InputField input ? input.text : value is Text[] labels ? string.Join(" ", labels.Select(l => l.text)) : null;
                if (text != null)
                    view.Append($" {field.Name} [{text}]");
            }
            view.AppendLine();
        }
        if (home.removeAdButton.activeSelf)
            view.AppendLine("remove-ad button");
        if (home.restoreButton.activeSelf)
            view.AppendLine("restore button");
        // Coin effects are found by their clone name among live objects, so one removed with
        // Destroy no longer appears.
        foreach (GameObject effect in Engine.objects.Where(o => o.name == "CoinEffect(Clone)"))
            view.AppendLine("coin effect at " + effect.transform.position);
        view.Append("places:");
        foreach (ParkingPlace place in home.parkingManager.places)
        {
            Plane plane = place.GetPlane();
            // Each place prints the plane's level with ^ when flying, "box" for a gift box and "-"
            // when empty, for example "2^ 3 1 box -".
            view.Append(plane != null ? " " + plane.level + (plane.flying ? "^" : "") : place.GetBox() != null ? " box" : " -");
        }
        return view.ToString();
    }
}
