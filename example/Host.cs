/*
 * Runs typed text commands against the live game. Execute cuts off a '#' comment, splits the rest
 * into words with double-quoted names kept whole, and hands them to Run, which dispatches on the
 * first word. Any exception is printed as one line, so the next command still runs. Find turns
 * names and slash paths into GameObjects, both for commands and for GameObject arguments that Send
 * converts. Show, Value and Text print an object's components and readable public state, List
 * prints the hierarchy, and Pref reads and writes PlayerPrefs.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Example
{
    // The typed commands: what a player, a UI button or an animation event does to the running game.
    public static class Host
    {
        /// <summary>
        /// Numbers are parsed and printed with the invariant culture, so "0.5" means one half and
        /// output uses a dot whatever the machine's locale.
        /// </summary>
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static void Execute(string line)
        {
            // The cut happens before splitting, so a '#' anywhere, even inside quotes, ends the
            // command; a blank or comment-only line gives no words and does nothing.
            int hash = line.IndexOf('#');
            // A name with spaces is quoted: send "Vehicle Manager" HandBrakeApplied.
            string[] words = Regex.Matches(hash >= 0 ? line.Substring(0, hash) : line, "\"([^\"]*)\"|(\\S+)")
                .Cast<Match>().Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToArray();
            if (words.Length == 0)
                return;
            // A missing argument (IndexOutOfRangeException), a bad number (FormatException) or an
            // unknown object (ArgumentException from Find) ends only this command, reported as
            // "error: Type: message".
            try
            {
                Run(words);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
            }
        }

        static void Run(string[] w)
        {
            switch (w[0])
            {
                case "load":
                    int index;
                    // A number loads by index and anything else by name: "load 1" calls Load(1),
                    // "load MainGame" calls Load("MainGame").
                    if (int.TryParse(w[1], out index))
                        Engine.Load(index);
                    else
                        Engine.Load(w[1]);
                    Console.WriteLine("scene " + Engine.ActiveSceneName);
                    break;
                case "wait":
                    Engine.Run(float.Parse(w[1], Inv));
                    break;
                case "send":
                    // Words after the method name are rejoined with single spaces, so "send Obj
                    // Say hello there" passes "hello there". With no extra words the argument is
                    // null, which makes Send look for a method with no parameters.
                    Send(Find(w[1]), w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null);
                    break;
                case "move":
                    Find(w[1]).transform.position = new Vector3(float.Parse(w[2], Inv), float.Parse(w[3], Inv), float.Parse(w[4], Inv));
                    break;
                case "tap":
                    Input.Tap(new Vector3(float.Parse(w[1], Inv), float.Parse(w[2], Inv), 0));
                    Engine.Step();
                    break;
                case "axis":
                    // The last word is the value and every word between the command and it forms
                    // the axis name, so "axis Mouse X 0.5" sets "Mouse X" to 0.5.
                    Input.SetAxis(string.Join(" ", w.Skip(1).Take(w.Length - 2)), float.Parse(w[w.Length - 1], Inv));
                    break;
                case "show":
                    // The rest of the line is rejoined, so a path with spaces works here even
                    // without quotes.
                    if (w.Length > 1)
                        Show(Find(string.Join(" ", w.Skip(1))));
                    else
                        Console.WriteLine("scene " + Engine.ActiveSceneName + " time " + Time.time.ToString("0.00", Inv) + " timeScale " + Time.timeScale.ToString("0.00", Inv));
                    break;
                case "list":
                    foreach (GameObject go in Engine.AllObjects.Where(o => o.transform.parent == null))
                        List(go.transform, "");
                    break;
                case "pref":
                    Pref(w);
                    break;
                default:
                    Console.WriteLine("unknown command " + w[0]);
                    break;
            }
        }

        // An object by name, inactive ones too, active ones first; "A/B" picks B under A.
        public static GameObject Find(string path)
        {
            string[] parts = path.Split('/');
            // Candidates must carry the last segment as their name, and earlier segments are
            // matched against ancestors, not only direct parents, so "A/C" finds C under A/B.
            // OrderBy is stable, so among equally active matches the order of Engine.AllObjects
            // decides.
            GameObject found = Engine.AllObjects
                .Where(go => go.name == parts[parts.Length - 1] && Matches(go.transform.parent, parts, parts.Length - 2))
                .OrderBy(go => go.activeInHierarchy ? 0 : 1).FirstOrDefault();
            if (found == null)
                throw new ArgumentException("no object " + path);
            return found;
        }

        static bool Matches(Transform parent, string[] parts, int i)
        {
            // For i from the second-to-last segment down to the first, the loop climbs until an
            // ancestor has that name, then continues from that ancestor's parent. Example: parts
            // [A, B, C] with C under B under X under A: B matches at once, X is skipped and A
            // matches. A single-segment path gives i = -1 and always matches.
            for (; i >= 0; i--)
            {
                while (parent != null && parent.name != parts[i])
                    parent = parent.parent;
                if (parent == null)
                    return false;
                parent = parent.parent;
            }
            return true;
        }

        // Calls the method on each of the object's scripts that has it, private ones too, with the argument converted.
        public static void Send(GameObject go, string method, string arg)
        {
            bool sent = false;
            foreach (Component script in go.GetComponents<Component>())
            {
                MethodInfo m = null;
                // Searching with DeclaredOnly on each base type in turn reaches private methods
                // declared on base classes, and the search stops at the most derived type that
                // declares a match. Only the parameter count is checked: 0 when arg is null, 1
                // otherwise. Every component is searched, and the method runs on each one that has
                // it.
                for (Type t = script.GetType(); t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
                if (m == null)
                    continue;
                object[] args = arg == null ? new object[0] : new[] { Convert(arg, m.GetParameters()[0].ParameterType) };
                try
                {
                    m.Invoke(script, args);
                }
                catch (TargetInvocationException e)
                {
                    // Rethrowing the inner exception makes Execute report the method's own error
                    // type and message instead of TargetInvocationException; components after the
                    // failing one are not called.
                    throw e.InnerException;
                }
                sent = true;
            }
            if (!sent)
                Console.WriteLine("no method " + method + " on " + go.name);
        }

        static object Convert(string arg, Type type)
        {
            // int and float use the invariant culture and bool accepts "true" or "false" in any
            // case. A GameObject parameter is looked up with Find, and any other type receives the
            // string unchanged.
            if (type == typeof(int))
                return int.Parse(arg, Inv);
            if (type == typeof(float))
                return float.Parse(arg, Inv);
            if (type == typeof(bool))
                return bool.Parse(arg);
            if (type == typeof(GameObject))
                return Find(arg);
            return arg;
        }

        static void Show(GameObject go)
        {
            string path = go.name;
            for (Transform t = go.transform.parent; t != null; t = t.parent)
                path = t.name + "/" + path;
            Console.WriteLine(path + " active " + go.activeSelf + " inHierarchy " + go.activeInHierarchy + " tag " + go.tag + " position " + go.transform.position);
            foreach (Component c in go.GetComponents<Component>())
            {
                string line = "  " + c.GetType().Name + (c is Behaviour b ? (b.enabled ? " enabled" : " disabled") : c is Collider col ? (col.enabled ? " enabled" : " disabled") : "");
                // The walk starts at the component's own type and stops before Component,
                // Behaviour or MonoBehaviour, so their members are left out, and a Transform lists
                // no members at all. For a BoxCollider it covers BoxCollider and Collider.
                for (Type t = c.GetType(); !(c is Transform) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                {
                    foreach (MemberInfo m in t.GetMembers(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    {
                        object value;
                        // Getters run through Value, so one that throws is skipped; field reads
                        // are not wrapped.
                        if (m is FieldInfo f)
                            value = f.GetValue(c);
                        else if (m is PropertyInfo p && p.GetIndexParameters().Length == 0 && p.CanRead)
                            value = Value(() => p.GetValue(c));
                        else
                            continue;
                        string text = Text(value);
                        if (text != null)
                            line += " " + m.Name + "=" + text;
                    }
                }
                Console.WriteLine(line);
            }
        }

        static object Value(Func<object> get)
        {
            try
            {
                return get();
            }
            catch (Exception)
            {
                return null;
            }
        }

        static string Text(object value)
        {
            if (value == null)
                return null;
            if (value is string s)
                return "\"" + s + "\"";
            // Up to three decimals without trailing zeros: 0.5f prints "0.5", 1.23456f prints
            // "1.235".
            if (value is float f)
                return f.ToString("0.###", Inv);
            if (value.GetType().IsPrimitive || value.GetType().IsEnum || value is Vector3 || value is Vector2 || value is Color || value is Rect)
                return value.ToString();
            // Material is tested before the general Unity object case, so it prints its color
            // rather than its name.
            if (value is Material material)
                return material.color.ToString();
            // Unity's bool conversion is false for destroyed objects, so they print "null" instead
            // of a name.
            if (value is UnityEngine.Object o)
                return o ? o.name : "null";
            // Each entry prints as key:value, e.g. {4:2, 8:1}; arrays, lists and other classes
            // fall through to null and are omitted.
            if (value is IDictionary d)
                return "{" + string.Join(", ", d.Keys.Cast<object>().Select(k => k + ":" + d[k])) + "}";
            return null;
        }

        static void List(Transform t, string indent)
        {
            Console.WriteLine(indent + t.name + (t.gameObject.activeSelf ? "" : " (inactive)"));
            foreach (Transform child in t)
                List(child, indent + "  ");
        }

        static void Pref(string[] w)
        {
            if (w.Length > 2)
            {
                int number;
                // A value that parses as an integer is stored as an int and anything else as a
                // string: "pref level 3" sets an int, "pref mode fast" a string.
                if (int.TryParse(w[2], out number))
                    PlayerPrefs.SetInt(w[1], number);
                else
                    PlayerPrefs.SetString(w[1], w[2]);
            }
            // Without a value the key is only read. GetString returns its default when the key
            // holds no string, so an int key prints the GetInt text passed as that default.
            Console.WriteLine(w[1] + " = " + (PlayerPrefs.HasKey(w[1]) ? PlayerPrefs.GetString(w[1], PlayerPrefs.GetInt(w[1]).ToString()) : "(unset)"));
        }
    }
}
