/*
 * Drives the game from standard input as a text harness. Main sets the save directory, registers
 * and loads the scenes, then hands each input line to Commands.Run until Host reports a quit or
 * input ends. Run splits a line into words and acts on UI objects through NGUI messages and
 * events, on the player's car, or on PlayGamesPlatform, then lets 0.2 s of game time pass. Find
 * resolves a name to an object, falling back to label text, and Show prints what is visible. An
 * exception from a command is printed, and the loop goes on to the next line.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;

/// <summary>
/// The host's part: Unity's player and scene loading, NGUI's input events, the screen as text.
/// Reads one command a line until quit or the end of input.
/// </summary>
public static class Program {

    public static void Main() {
        // SAVE_DIR overrides where saves go; when it is unset, a relative "save" directory under
        // the working directory is used.
        Application.persistentDataPath = Environment.GetEnvironmentVariable("SAVE_DIR") ?? "save";
        // Registration must come first, because Start loads levels 0 and 1 by number.
        Scenes.Register();
        Scenes.Start();
        Console.WriteLine("Ready. Commands: show, click OBJECT [METHOD [ARG]], drag OBJECT DX, slide OBJECT VALUE|ITEM, key KEYCODE down|up, tilt X, wait SECONDS, slide-car VX VZ, bump, invite VARIANT AUTO, peer HEX, quit");
        string line;
        // Host.hasQuit is checked before each read, so a quit command ends the loop without
        // waiting for more input.
        while (!Host.hasQuit && (line = Console.ReadLine()) != null) {
            try {
                Commands.Run(line);
            }
            catch (Exception e) {
                // One level of InnerException is unwrapped, so an error raised inside a wrapped
                // call prints its own message.
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
        // End of input also quits the application, unless a quit command already did.
        if (!Host.hasQuit) {
            Application.Quit();
        }
    }
}

public static class Commands {

    /// <summary>
    /// Runs one command, then lets 0.2 s of frames pass so the game answers it.
    /// </summary>
    public static void Run(string line) {
        // RemoveEmptyEntries collapses repeated spaces, so "click  OK" gives two words and a blank
        // line gives none.
        string[] args = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (args.Length == 0) {
            return;
        }
        Console.WriteLine("> " + line);
        // show, wait, quit and unknown words return early and skip the 0.2 s wait; every other
        // case breaks to it. A missing argument throws IndexOutOfRangeException, which Main
        // prints.
        switch (args[0]) {
            case "show":
                Show();
                return;
            case "click":
                Click(Find(args[1]), args.Length > 2 ? args[2] : null, args.Length > 3 ? args[3] : null);
                break;
            case "drag":
                // The drag is horizontal only: "drag Wheel 30" sends OnDrag with (30, 0).
                Find(args[1]).SendMessage("OnDrag", new Vector2(Number(args[2]), 0));
                break;
            case "slide":
                GameObject slid = Find(args[1]);
                UIPopupList list = slid.GetComponent<UIPopupList>();
                if (list) {
                    // Words after the object name are rejoined with single spaces, so a popup item
                    // that contains spaces can still be named; the onChange handlers are then run
                    // explicitly.
                    list.value = string.Join(" ", args.Skip(2));
                    EventDelegate.Execute(list.onChange);
                    break;
                }
                // An object with neither a popup nor a slider fails here with a null reference.
                UISlider slider = slid.GetComponent<UISlider>();
                slider.value = Number(args[2]);
                EventDelegate.Execute(slider.onChange);
                break;
            case "key":
                // Key names parse case-insensitively, so "space" matches Space; any word other
                // than "down" releases the key.
                Host.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), args[1], true), args[2] == "down");
                break;
            case "tilt":
                Host.SetTilt(new Vector3(Number(args[1]), 0, 0));
                break;
            case "wait":
                Host.Wait(Number(args[1]));
                return;
            case "slide-car":
                // Sets the player car's velocity directly, with a vertical part of zero:
                // "slide-car 5 0" moves it along X at 5.
                PlayerCar().rigidbody.velocity = new Vector3(Number(args[1]), 0, Number(args[2]));
                break;
            case "bump":
                // Sends an empty Collision to the BodyCollider under the player's car.
                PlayerCar().GetComponentInChildren<BodyCollider>().SendMessage("OnCollisionEnter", new Collision());
                break;
            case "invite":
                // The invitation id is always "invitation-1"; VARIANT parses as an int, and AUTO
                // must be "true" or "false" in any letter case.
                PlayGamesPlatform.Instance.DeliverInvitation(new Invitation("invitation-1", int.Parse(args[1])), bool.Parse(args[2]));
                break;
            case "peer":
                // Dashes are stripped before hex decoding, so "0a-ff" and "0AFF" both give the
                // bytes 0x0A, 0xFF; an odd number of digits throws.
                PlayGamesPlatform.Instance.RealTime.DeliverFromOpponent(Convert.FromHexString(args[1].Replace("-", "")));
                break;
            case "quit":
                Application.Quit();
                return;
            default:
                Console.WriteLine("unknown command: " + args[0]);
                return;
        }
        Host.Wait(0.2f);
    }

    static float Number(string text) {
        // Invariant culture makes "0.5" parse the same way whatever the machine's locale.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    public static GameObject PlayerCar() {
        // Indexes the level's car array by this player's network order; this throws when
        // MnLevel.ins is null.
        return MnLevel.ins.avatarObject[StGoogleMulti.myNetworkOrder];
    }

    /// <summary>
    /// An active object by name, else the clickable object whose label shows that text.
    /// </summary>
    public static GameObject Find(string name) {
        // An active object found by name wins at once.
        GameObject found = Host.Find(name);
        if (found && found.activeInHierarchy) {
            return found;
        }
        // Otherwise the first active label whose text equals the name, ignoring case, decides:
        // "ok" matches a label that shows "OK".
        foreach (GameObject go in Host.SceneObjects()) {
            UILabel label = go.GetComponent<UILabel>();
            if (go.activeInHierarchy && label && string.Equals(label.text, name, StringComparison.OrdinalIgnoreCase)) {
                Transform clickable = go.transform;
                // Climbs to the nearest ancestor that carries UIButton or UIButtonMessage, so a
                // button's child label resolves to the button; with no such ancestor, the root is
                // returned.
                while (clickable.parent && !clickable.GetComponent<UIButton>() && !clickable.GetComponent<UIButtonMessage>()) {
                    clickable = clickable.parent;
                }
                return clickable.gameObject;
            }
        }
        // An inactive object with that name is the last resort, so click with a method can still
        // reach hidden objects, while click without one rejects them.
        if (found) {
            return found;
        }
        throw new ArgumentException("no object " + name);
    }

    /// <summary>
    /// Without a method: NGUI's click on the object, which must be shown. With one: SendMessage, the
    /// argument converted to the parameter's type.
    /// </summary>
    static void Click(GameObject go, string method, string arg) {
        if (method == null) {
            if (!go.activeInHierarchy) {
                throw new ArgumentException(go.name + " is not shown");
            }
            go.SendMessage("OnClick");
            return;
        }
        if (arg == null) {
            go.SendMessage(method);
            return;
        }
        // Searches only components on the object itself, public or not, for the first method with
        // that name and exactly one parameter. The true flag also lists inactive children, which
        // the filter drops. First throws when no such method exists.
        ParameterInfo parameter = go.GetComponentsInChildren<Component>(true).Where(c => c.gameObject == go)
            .SelectMany(c => c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(m => m.Name == method && m.GetParameters().Length == 1)
            .Select(m => m.GetParameters()[0]).First();
        Type type = parameter.ParameterType;
        // Enums parse by name, ignoring case; other types go through Convert.ChangeType, so "7"
        // becomes the int 7 for an int parameter.
        object value = type.IsEnum ? Enum.Parse(type, arg, true) : Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
        go.SendMessage(method, value);
    }

    /// <summary>
    /// Every active label, the popup with its buttons, and what can be clicked.
    /// </summary>
    static void Show() {
        foreach (GameObject go in Host.SceneObjects().Where(g => g.activeInHierarchy)) {
            UILabel label = go.GetComponent<UILabel>();
            if (label && label.text.Length > 0) {
                // Newlines become " | " so each label stays on one output line.
                Console.WriteLine("  " + go.name + ": " + label.text.Replace("\n", " | "));
            }
            UIPopupList list = go.GetComponent<UIPopupList>();
            if (list) {
                Console.WriteLine("  " + go.name + ": " + list.value);
            }
        }
        // Cars are listed only once MnLevel.ins is set; empty slots are skipped and the player's
        // own slot is marked.
        if (MnLevel.ins) {
            for (int i = 0; i < MnLevel.ins.avatarObject.Length; i++) {
                GameObject car = MnLevel.ins.avatarObject[i];
                if (car) {
                    Engine engine = car.GetComponent<Engine>();
                    Console.WriteLine("  car " + i + (i == StGoogleMulti.myNetworkOrder ? " (you)" : "") + ": at " + car.transform.position
                        + " velocity " + car.rigidbody.velocity + " gas " + engine.gas + " steer " + engine.steer.ToString("F2", CultureInfo.InvariantCulture)
                        + " gear " + engine.gear + " rpm " + engine.curEngineRPM.ToString("F0", CultureInfo.InvariantCulture));
                }
            }
        }
        // Each button is named by the text of a label below it if there is one, else by its object
        // name.
        string[] buttons = Host.SceneObjects()
            .Where(g => g.activeInHierarchy && (g.GetComponent<UIButton>() || g.GetComponent<UIButtonMessage>()))
            .Select(g => g.GetComponentInChildren<UILabel>() ? g.GetComponentInChildren<UILabel>().text : g.name)
            .ToArray();
        Console.WriteLine("  buttons: " + string.Join(", ", buttons));
    }
}
