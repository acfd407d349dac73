using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host: does the engine's part of building the scenes and running the loop, and takes typed
/// commands on standard input, one a line. The scripts' Debug.Log goes to standard error.
/// </summary>
public static class Program
{
    const string Help = "commands: wait SECONDS | key A|D|S|W|Escape ... | click NAME [VALUE] | show | quit";

    public static void Main()
    {
        Scenes.Register();
        Engine.Start(0);
        Engine.Frame();
        Console.WriteLine(Help);
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words[0] == "quit") return;
            try
            {
                Run(words);
            }
            catch (Exception e) when (e is FormatException || e is ArgumentNullException)
            {
                Console.WriteLine(Help);
            }
        }
        if (Engine.quit) Console.WriteLine("Application.Quit: the game has ended");
    }

    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "wait" when words.Length == 2:
                var frames = (int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) * 60);
                for (int i = 0; i < frames && !Engine.quit; i++) Engine.Frame();
                break;
            case "key" when words.Length > 1:
                foreach (var key in words.Skip(1))
                    if (Enum.TryParse<KeyCode>(key, true, out var code)) Engine.keys.Add(code);
                    else throw new FormatException();
                Engine.Frame();
                break;
            case "click" when words.Length > 1:
                Console.WriteLine(Click(words[1], words.Length > 2 ? words[2] : null));
                Engine.Frame();
                break;
            case "show":
                Show();
                break;
            default:
                throw new FormatException();
        }
    }

    // Uses the active control named NAME as a user would, which runs the method wired to it.
    public static string Click(string name, string value)
    {
        var control = Engine.Live().Where(g => g.name == name).Select(g => g.GetComponent<Selectable>()).LastOrDefault(s => s);
        if (!control) return "no active control named " + name;
        if (!control.interactable) return name + " is locked";
        switch (control)
        {
            case Button button:
                button.onClick.Invoke();
                break;
            case Toggle toggle:
                toggle.isOn = value == null ? !toggle.isOn : value == "on" || value == "true" || value == "1";
                break;
            case Slider slider:
                slider.value = float.Parse(value, CultureInfo.InvariantCulture);
                break;
            case Dropdown dropdown:
                dropdown.value = int.Parse(value, CultureInfo.InvariantCulture);
                break;
        }
        return "clicked " + name + (value == null ? "" : " " + value);
    }

    static void Show()
    {
        Console.WriteLine($"scene {Engine.scene}, time scale {Time.timeScale}, resolution {Screen.currentResolution}, " +
            $"full screen {Screen.fullScreen}, vSyncCount {QualitySettings.vSyncCount}, targetFrameRate {Application.targetFrameRate}, " +
            $"quality {QualitySettings.names[QualitySettings.GetQualityLevel()]}");
        Console.WriteLine("mixer: " + string.Join(", ", new[] { "VolumeMaster", "VolumeMusica", "VolumeFX" }.Select(p =>
            p + (Scenes.Mixer.GetFloat(p, out var db) ? " " + db.ToString("0.00", CultureInfo.InvariantCulture) + " dB" : " unset"))));
        foreach (var root in Engine.Live().Where(g => g.transform.parent == null)) Print(root.transform, "");
    }

    static void Print(Transform t, string indent)
    {
        var go = t.gameObject;
        if (!go.activeSelf) return;
        var turn = t.eulerAngles;
        var state = string.Join(", ", go.components.Select(Describe).Where(d => d != null));
        Console.WriteLine($"{indent}{go.name} [{go.tag}] {t.position}" +
            (turn.x + turn.y + turn.z > 0.01f ? " rot " + turn : "") + (state == "" ? "" : ": " + state));
        for (int i = 0; i < t.childCount; i++) Print(t.GetChild(i), indent + "  ");
    }

    static string Describe(Component c)
    {
        switch (c)
        {
            case Text t: return $"text \"{t.text}\"";
            case Image i: return $"image {i.color} fill {i.fillAmount:0.00}";
            case Button b: return "button" + (b.interactable ? "" : " (locked)");
            case Toggle t: return "toggle " + (t.isOn ? "on" : "off");
            case Slider s: return $"slider {s.value:0.00}";
            case Dropdown d:
                return $"dropdown {d.value} \"{(d.options.Count > 0 ? d.options[d.value].text : "")}\" of " +
                    string.Join("|", d.options.Select(o => o.text)) + (d.interactable ? "" : " (locked)");
            case Animator a:
                return $"animator {a.StateName}" + string.Concat(a.bools.Select(p => $" {p.Key}={p.Value}"))
                    + string.Concat(a.ints.Select(p => $" {p.Key}={p.Value}")) + string.Concat(a.triggers.Select(t => $" {t}!"));
            case AudioSource s: return "last sound " + (s.lastPlayed ? s.lastPlayed.name : "none");
            case EnemyScript e: return "lives " + e.vida + (e.Stop ? " (frozen)" : "");
            case OniScript o: return "lives " + o.vidas + (o.Stop ? " (frozen)" : "");
            case SpawnerEnemy s: return "spawner" + (s.Stop ? " (stopped)" : "");
            case ParticleSystem p: return "particles " + (p.isPlaying ? "playing" : "stopped");
            case Renderer r: return "texture offset " + string.Join(" ", r.materials.Select(m => m.GetTextureOffset("_MainTex")));
            case Behaviour b when !b.enabled: return b.GetType().Name + " off";
            default: return null;
        }
    }
}
