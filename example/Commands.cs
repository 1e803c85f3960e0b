using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One typed command a line: what a player does with the mouse, and the screen printed as text.
/// </summary>
public class Commands
{
    /// <summary>Frames run after each command so the game moves on (about 0.1 s).</summary>
    public float StepSeconds = 0.1f;

    public const string Help = "commands: click NAME | set NAME VALUE | drag NAME TARGET | hover NAME | leave NAME | wait SECONDS | show | quit   (NAME#k = k-th of that name)";

    public string Run(string line)
    {
        try
        {
            return Do(line);
        }
        catch (Exception e)
        {
            // as Unity does with an exception thrown by an event handler: logged, the game goes on
            Engine.LoggedExceptions.Add(e);
            Debug.LogException(e);
            return "";
        }
    }

    string Do(string line)
    {
        var w = (line ?? "").Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
            return "";
        string cmd = w[0].ToLowerInvariant();
        string res;
        switch (cmd)
        {
            case "click" when w.Length == 2: res = Click(w[1]); break;
            case "set" when w.Length == 3: res = Set(w[1], w[2]); break;
            case "drag" when w.Length == 3: res = Drag(w[1], w[2]); break;
            case "hover" when w.Length == 2: res = Pointer(w[1], true); break;
            case "leave" when w.Length == 2: res = Pointer(w[1], false); break;
            case "wait" when w.Length == 2:
                if (!float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float s) || s < 0)
                    return "wait needs a number of seconds";
                Engine.Wait(s);
                return "";
            case "show" when w.Length == 1: return Screen();
            case "quit" when w.Length == 1: Application.Quit(); return "";
            case "help": return Help;
            default: return "unknown command: " + line.Trim() + "\n" + Help;
        }
        Engine.Wait(StepSeconds);
        return res;
    }

    /// <summary>Live objects in hierarchy order (roots in creation order, children depth first).</summary>
    public static IEnumerable<GameObject> Hierarchy(bool activeOnly = true)
    {
        var stack = new Stack<Transform>();
        foreach (var r in Engine.Roots.Reverse())
            stack.Push(r.transform);
        while (stack.Count > 0)
        {
            var t = stack.Pop();
            if (t == null || (activeOnly && !t.gameObject.activeSelf))
                continue;
            yield return t.gameObject;
            for (int i = t.childCount - 1; i >= 0; i--)
                stack.Push(t.GetChild(i));
        }
    }

    /// <summary>"NAME" or "NAME#k": the k-th active object of that name (1-based), or null.</summary>
    public static GameObject Find(string name)
    {
        int k = 1;
        int h = name.LastIndexOf('#');
        if (h > 0 && int.TryParse(name.Substring(h + 1), out int n))
        {
            k = n;
            name = name.Substring(0, h);
        }
        return Hierarchy().Where(g => g.name == name).Skip(k - 1).FirstOrDefault();
    }

    static string Missing(string name) => "no such object on screen: " + name;

    /// <summary>
    /// Where Unity's GraphicRaycaster sends the pointer: the topmost active raycast-target graphic at a point
    /// (later in hierarchy order is on top). The player points at the object's centre or, when that is
    /// covered, at the first point of a 5 x 5 grid over it that reaches it. Null when a point reaches the
    /// object or one of its children, else the line that says what covers its centre.
    /// </summary>
    static string Covered(string name, GameObject go)
    {
        var targets = Hierarchy().Select(g => g.GetComponent<Graphic>()).Where(gr => gr != null && gr.raycastTarget && gr.IsActive()).ToList();
        var rt = (RectTransform)go.transform;
        GameObject centre = null;
        for (int k = -1; k < 25; k++)
        {
            Vector2 f = k < 0 ? new Vector2(0.5f, 0.5f) : new Vector2((k % 5 + 0.5f) / 5, (k / 5 + 0.5f) / 5);
            Vector2 at = Corner(rt) + Vector2.Scale(rt.rect.size, f);
            var top = targets.LastOrDefault(gr => Inside(gr.rectTransform, at));
            for (var t = top != null ? top.transform : null; t != null; t = t.parent)
                if (t.gameObject == go)
                    return null;
            if (k < 0 && top != null)
                centre = top.gameObject;
        }
        return centre != null ? name + " is covered by " + centre.name : name + " takes no pointer";
    }

    /// <summary>The bottom left corner of the rect on the screen.</summary>
    static Vector2 Corner(RectTransform rt) => (Vector2)rt.position + rt.rect.position;

    static bool Inside(RectTransform rt, Vector2 p)
    {
        Vector2 o = Corner(rt), size = rt.rect.size;
        return p.x >= o.x && p.y >= o.y && p.x <= o.x + size.x && p.y <= o.y + size.y;
    }

    static PointerEventData Ped(Vector2 pos)
    {
        return new PointerEventData(EventSystem.current) { position = pos };
    }

    string Click(string name)
    {
        var go = Find(name);
        if (go == null)
            return Missing(name);
        string covered = Covered(name, go);
        if (covered != null)
            return covered;
        bool done = false;
        var b = go.GetComponent<Button>();
        if (b != null)
        {
            if (!b.interactable)
                return name + " is not interactable";
            b.Press();
            done = true;
        }
        var tg = go.GetComponent<Toggle>();
        if (tg != null && tg.interactable)
        {
            tg.isOn = !tg.isOn;
            done = true;
        }
        foreach (var h in go.GetComponents<IPointerClickHandler>())
        {
            h.OnPointerClick(Ped(go.transform.position));
            done = true;
        }
        return done ? "" : name + " is not clickable";
    }

    string Set(string name, string value)
    {
        var go = Find(name);
        if (go == null)
            return Missing(name);
        var s = go.GetComponent<Slider>();
        if (s == null)
            return name + " is not a slider";
        string covered = Covered(name, go);
        if (covered != null)
            return covered;
        if (!float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float v))
            return "not a number: " + value;
        s.value = v;
        return name + " = " + Fmt(s.value);
    }

    string Drag(string name, string target)
    {
        var go = Find(name);
        if (go == null)
            return Missing(name);
        var to = Find(target);
        if (to == null)
            return Missing(target);
        if (go.GetComponents<IBeginDragHandler>().Length + go.GetComponents<IDragHandler>().Length
            + go.GetComponents<IEndDragHandler>().Length == 0)
            return name + " cannot be dragged";
        string covered = Covered(name, go);
        if (covered != null)
            return covered;
        Vector2 a = go.transform.position, b = to.transform.position;
        var ped = Ped(a);
        foreach (var h in go.GetComponents<IBeginDragHandler>())
            h.OnBeginDrag(ped);
        for (int i = 1; i <= 10; i++)
        {
            ped.position = Vector2.Lerp(a, b, i / 10f);
            foreach (var h in go.GetComponents<IDragHandler>())
                h.OnDrag(ped);
            Engine.Frame();
        }
        foreach (var h in go.GetComponents<IEndDragHandler>())
            h.OnEndDrag(ped);
        return "";
    }

    string Pointer(string name, bool enter)
    {
        var go = Find(name);
        if (go == null)
            return Missing(name);
        // leaving needs no raycast: the pointer goes elsewhere
        string covered = enter ? Covered(name, go) : null;
        if (covered != null)
            return covered;
        var ped = Ped(go.transform.position);
        int n = 0;
        if (enter)
            foreach (var h in go.GetComponents<IPointerEnterHandler>()) { h.OnPointerEnter(ped); n++; }
        else
            foreach (var h in go.GetComponents<IPointerExitHandler>()) { h.OnPointerExit(ped); n++; }
        return n > 0 ? "" : name + " does not react to the pointer";
    }

    static string Fmt(float f) => f.ToString("0.##", CultureInfo.InvariantCulture);

    static bool Control(GameObject g) =>
        g.GetComponent<Button>() != null || g.GetComponent<Toggle>() != null || g.GetComponent<Slider>() != null;

    static string Clean(string s) => s.Replace("\r", "").Replace("\n", " / ").Trim();

    /// <summary>
    /// The screen as text: active texts and active controls in hierarchy order, one a line.
    /// A control is "[NAME]" followed by the texts inside it; a toggle shows on/off, a slider its value.
    /// </summary>
    public static string Screen()
    {
        var sb = new StringBuilder();
        var pending = new List<KeyValuePair<GameObject, StringBuilder>>();
        foreach (var g in Hierarchy())
        {
            // texts inside a control are printed on the nearest control's line
            GameObject ctl = null;
            for (var t = g.transform; t != null; t = t.parent)
                if (Control(t.gameObject)) { ctl = t.gameObject; break; }
            if (ctl == g)
            {
                var line = new StringBuilder("[" + g.name + "]");
                var tg = g.GetComponent<Toggle>();
                if (tg != null)
                    line.Append(tg.isOn ? " (on)" : " (off)");
                var sl = g.GetComponent<Slider>();
                if (sl != null)
                    line.Append(" = " + Fmt(sl.value));
                pending.Add(new KeyValuePair<GameObject, StringBuilder>(g, line));
            }
            var tx = g.GetComponent<TextMeshProUGUI>();
            if (tx == null || !tx.IsActive() || string.IsNullOrWhiteSpace(tx.text))
                continue;
            var own = pending.FindLast(p => p.Key == ctl);
            if (ctl != null && own.Value != null)
                own.Value.Append(" " + Clean(tx.text));
            else
            {
                // a text outside every pending control: their subtrees are done
                foreach (var p in pending)
                    sb.Append(p.Value).Append('\n');
                pending.Clear();
                sb.Append(Clean(tx.text)).Append('\n');
            }
        }
        foreach (var p in pending)
            sb.Append(p.Value).Append('\n');
        return sb.Length == 0 ? "(nothing on screen)" : sb.ToString().TrimEnd('\n');
    }
}
