/*
 * Reads commands from standard input, one per line, and drives the game through Engine. Main seeds
 * Random when given a number, registers the scenes, loads Startup, then passes each line to
 * Execute until input ends or the application quits. Execute runs its command inside Engine.Run.
 * Find resolves slash paths against Engine.roots, the same hierarchy that Show prints, so a path
 * that Show prints can be typed back into a command. Describe turns an object's components into
 * the text that Show prints after the path.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: starts at the Startup scene and turns typed lines into frames, clicks,
/// pointing, key presses, typing and drags. Each line but wait and show is followed by one frame.
/// A number given as the argument seeds Random, so that a run can be repeated.
/// </summary>
public static class Host
{
    public static void Main(string[] args) {
        if (args.Length > 0) {
            UnityEngine.Random.InitState(int.Parse(args[0]));
        }
        bool quit = false;
        // Application.Quit raises this event, so a quit from game code stops the loop before the
        // next line is read.
        Application.quitting += () => quit = true;
        Scenes.Register();
        Engine.Load("Startup");

        string line;
        while (!quit && (line = Console.ReadLine()) != null) {
            Execute(line);
        }
    }

    public static void Execute(string line) {
        // The line splits into at most three words, and the third keeps any spaces. For example,
        // "type Team0/Name my team" gives "type", "Team0/Name" and "my team".
        string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        // Everything after the first space is kept, so a click path is taken whole. On a line with
        // no space, IndexOf gives -1 and the path is the whole line.
        string path = line.Substring(line.IndexOf(' ') + 1);
        if (words.Length == 0 || words[0].StartsWith("#")) {
            return;
        }

        Engine.Run(() => {
            switch (words[0]) {
                case "wait":
                    // Seconds become frames at the fixed deltaTime. For example, "wait 1" runs 1 /
                    // 0.02 = 50 frames, and "wait 0.5" runs 25.
                    for (int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Time.deltaTime); frames > 0; frames--) {
                        Engine.Frame();
                    }
                    return;
                case "show":
                    Show(Engine.roots, "");
                    return;
                case "click":
                    Click(path);
                    break;
                case "point":
                    // "point" with no path clears the pointer. Otherwise the stubs'
                    // Physics.Raycast and GraphicRaycaster report the object as being under the
                    // pointer.
                    Engine.pointed = words.Length > 1 ? Find(path) : null;
                    break;
                case "press":
                    // Enum.Parse throws on a name that KeyCode lacks.
                    Engine.pressed = Enum.Parse<KeyCode>(words[1]);
                    break;
                case "type":
                    TMP_InputField input = Find(words[1]).GetComponent<TMP_InputField>();
                    // With no text given, the field is emptied. Invoking onEndEdit then acts as if
                    // the user had finished editing.
                    input.text = words.Length > 2 ? words[2] : "";
                    input.onEndEdit?.Invoke(input.text);
                    break;
                case "drag":
                    // Without a second path, the card is dropped on nothing, and only its own
                    // handlers run.
                    Drag(Find(words[1]), words.Length > 2 ? Find(words[2]) : null);
                    break;
                default:
                    Console.WriteLine("Unknown line: " + line);
                    return;
            }
            Engine.Frame();
        });
    }

    /// <summary>
    /// Names separated by /, from the scene's root; a number picks a child by its index.
    /// </summary>
    public static GameObject Find(string path) {
        IList<Transform> level = Engine.roots;
        Transform found = null;
        foreach (string part in path.Split('/')) {
            // A number that is in range picks the child at that index, and anything else is
            // matched by name. If nothing matches, an ArgumentException naming the whole path is
            // thrown.
            found = (int.TryParse(part, out int index) && index < level.Count ? level[index] : level.FirstOrDefault(t => t.gameObject.name == part))
                ?? throw new ArgumentException("Nothing at " + path);
            // Enumerating a Transform yields its children, and these become the level that the
            // next part searches.
            level = found.Cast<Transform>().ToList();
        }
        return found.gameObject;
    }

    private static void Click(string path) {
        GameObject target = Find(path);
        Button button = target.GetComponent<Button>();
        // A missing Button, a disabled button or an inactive ancestor prints a message instead of
        // throwing, so a script can go on.
        if (button == null || !button.interactable || !target.activeInHierarchy) {
            Console.WriteLine("Can't click " + path + " now");
        } else {
            button.onClick();
        }
    }

    private static void Drag(GameObject card, GameObject target) {
        var eventData = new PointerEventData(null) { pointerDrag = card, delta = new Vector2(40, 40) };
        // The handlers are called in the engine's own order: down, begin, drag, drop on the
        // target, then end. End drag therefore sees what the drop changed. A handler that is
        // absent is skipped.
        card.GetComponent<IPointerDownHandler>()?.OnPointerDown(eventData);
        card.GetComponent<IBeginDragHandler>()?.OnBeginDrag(eventData);
        card.GetComponent<IDragHandler>()?.OnDrag(eventData);
        target?.GetComponent<IDropHandler>()?.OnDrop(eventData);
        card.GetComponent<IEndDragHandler>()?.OnEndDrag(eventData);
    }

    private static void Show(IList<Transform> level, string path) {
        for (int i = 0; i < level.Count; i++) {
            GameObject item = level[i].gameObject;
            // A name shared by siblings prints as the index instead, which Find reads back by
            // index. For example, two "Close" children at index 1 and 3 print as …/1 and …/3.
            string here = path + (level.Count(t => t.gameObject.name == item.name) > 1 ? i.ToString() : item.name);
            // An inactive object hides its whole subtree. An active object with nothing to
            // describe is not printed, but its children still are.
            if (item.activeSelf) {
                string what = Describe(item);
                if (what != "") {
                    Console.WriteLine(here + ":" + what);
                }
                Show(level[i].Cast<Transform>().ToList(), here + "/");
            }
        }
    }

    private static string Describe(GameObject item) {
        string what = "";
        if (item.GetComponent<TMP_Text>() is TMP_Text text) what += " \"" + text.text + "\"";
        if (item.GetComponent<TMP_InputField>() is TMP_InputField input) what += " input \"" + input.text + "\"";
        if (item.GetComponent<Slider>() is Slider slider) what += $" slider {slider.value:0.#}/{slider.maxValue}";
        if (item.GetComponent<Image>() is Image image) what += " image" + (image.sprite == null ? "" : " " + image.sprite.name);
        if (item.GetComponent<Button>() is Button button) what += button.interactable ? " button" : " button (disabled)";
        if (item.GetComponent<Outline>() is Outline outline && outline.enabled) what += " outlined";
        if (item.GetComponent<AudioSource>() is AudioSource audio) what += " sound, volume " + audio.volume;
        if (item.GetComponent<NavMeshAgent>() != null) what += " car at " + item.transform.position;
        // Scale and position are only added to objects that already have something to show.
        if (what == "") {
            return what;
        }
        // The cast holds because every GameObject here gets a RectTransform as its transform.
        Vector2 at = ((RectTransform)item.transform).anchoredPosition;
        if (!item.transform.localScale.Equals(Vector3.one)) what += " scale " + item.transform.localScale.x;
        if (at.x != 0 || at.y != 0) what += " at " + at;
        return what;
    }
}
