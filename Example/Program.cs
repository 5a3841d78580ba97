/*
 * Drives the game from standard input. After Scenes.Start builds and loads the menu, each
 * non-blank line is split into words and handed to Command. Command steps the host's clock, feeds
 * it a key or tap, prints what it shows, or calls a game method by reflection through Call. A
 * failure inside a called game method reaches the loop wrapped by reflection and is printed with
 * its inner exception. Any other failure, such as an unparsable number or an unknown command, is
 * printed as a bad command, and the loop goes on.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

// The start: builds the scenes, loads "Menu", then reads one command a line and prints what the game does.
Scenes.Start(args.Length > 0 ? args[0] : "save");
string line;
// The loop ends when a script asks the host to quit or when standard input closes, whichever comes
// first.
while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
{
    // Runs of spaces give no empty words, so a line of only spaces yields zero words and is
    // skipped.
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    try
    {
        Command(words);
    }
    catch (TargetInvocationException e)
    {
        // MethodInfo.Invoke in Call wraps the game's own exception, so the inner exception carries
        // the useful message and stack.
        Console.WriteLine("Exception: " + e.InnerException);
    }
    catch (Exception e)
    {
        Console.WriteLine("bad command: " + e.Message);
    }
}

static void Command(string[] w)
{
    switch (w[0])
    {
        case "wait":
            // Seconds are parsed with the invariant culture, so "wait 0.5" means half a second
            // whatever the machine's locale.
            Host.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
            break;
        case "key":
            // Key names match ignoring case, so "key escape" gives KeyCode.Escape. One frame is
            // then run so the press is handled before the next command is read.
            Host.Key(Enum.Parse<KeyCode>(w[1], true));
            Host.Frame();
            break;
        case "tap":
            Host.Tap(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture));
            Host.Frame();
            break;
        case "show":
            Host.Show().ForEach(Console.WriteLine);
            break;
        case "call":
            Call(w);
            break;
        default:
            throw new Exception("unknown command '" + w[0] + "' (wait S, call TYPE[#N] METHOD [ARGS], key KEYCODE, tap X Y, show)");
    }
}

// Calls a public method of the N-th active component of TYPE, or of the class TYPE (static, or on its Instance).
static void Call(string[] w)
{
    // "TYPE#N" splits into the type name and a zero-based index, so "HealthScript#1" picks the
    // second active HealthScript. Without '#' the index is 0.
    var name = w[1].Split('#');
    // Types are found by simple name in the game's assembly, and the first match wins.
    var type = typeof(Host).Assembly.GetTypes().FirstOrDefault(t => t.Name == name[0]) ?? throw new Exception("no type " + name[0]);
    // Methods are told apart only by name and argument count. With two overloads of the same
    // count, the first one GetMethods returns is used.
    var method = type.GetMethods().FirstOrDefault(m => m.Name == w[2] && m.GetParameters().Length == w.Length - 3)
        ?? throw new Exception("no method " + w[2] + " of " + type.Name + " taking " + (w.Length - 3) + " arguments");
    object target = null;
    // Components are looked up among the host's active components, counting instances of the type
    // or its subclasses. Other classes use a static method directly or their static Instance
    // property.
    if (typeof(Component).IsAssignableFrom(type))
        target = Host.ActiveComponents().Where(type.IsInstanceOfType).ElementAtOrDefault(name.Length > 1 ? int.Parse(name[1]) : 0)
            ?? throw new Exception("no active " + w[1]);
    else if (!method.IsStatic)
        target = type.GetProperty("Instance")?.GetValue(null) ?? throw new Exception(type.Name + " has no Instance");
    // Each word becomes its parameter's type: enums by name ignoring case, everything else through
    // Convert.ChangeType with the invariant culture. So "call DataManager
    // SetLastSceneLevelLockState 12 false" passes 12 and false.
    var args = method.GetParameters().Select((p, i) => p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, w[i + 3], true)
        : Convert.ChangeType(w[i + 3], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
    var result = method.Invoke(target, args);
    // Results of non-void methods are printed, and a null result prints as an empty line.
    if (method.ReturnType != typeof(void)) Console.WriteLine(result);
}
