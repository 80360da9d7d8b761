// Stand-in for ScriptHookVDotNet (v2 API): Script, Game, World, UI, UIText and ScriptSettings, with only
// the members that the mod calls. StandIn at the bottom is the host's side: it raises the events, runs
// the frames and holds the world, the screen log and the pressed controls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GTA.Math;
using GTA.Native;

namespace GTA
{
    public abstract class Script
    {
        protected Script()
        {
            StandIn.Scripts.Add(this);
        }

        public event EventHandler Tick;
        public event KeyEventHandler KeyDown;
        public event EventHandler Aborted;

        // The game runs on while a script waits: time passes and a control pressed this frame is no longer "just pressed".
        public static void Wait(int ms)
        {
            // Unlike the game, no frame runs and no script's Tick is raised during the wait; only
            // the clock moves, and held controls stay held.
            Game.GameTime += ms;
            StandIn.JustPressed.Clear();
        }

        internal void RaiseTick() => Tick?.Invoke(this, EventArgs.Empty);
        internal void RaiseKeyDown(Keys key) => KeyDown?.Invoke(this, new KeyEventArgs(key));
        internal void RaiseAborted() => Aborted?.Invoke(this, EventArgs.Empty);
    }

    public sealed class Player
    {
        public Ped Character { get; internal set; }
        public int Money { get; set; }
    }

    public static class Game
    {
        public static Player Player { get; internal set; }
        public static int GameTime { get; internal set; }
        public static float LastFrameTime => StandIn.FrameMilliseconds / 1000f;

        /// <summary>
        /// The index argument is ignored.
        /// </summary>
        public static bool IsControlPressed(int index, Control control) => StandIn.Pressed.Contains(control);
        public static bool IsControlJustPressed(int index, Control control) => StandIn.JustPressed.Contains(control);
        /// <summary>
        /// Both fades are only recorded in Function.Calls; the screen state does not change.
        /// </summary>
        public static void FadeScreenOut(int time) => Function.Calls.Add("FadeScreenOut(" + time + ")");
        public static void FadeScreenIn(int time) => Function.Calls.Add("FadeScreenIn(" + time + ")");

        // Jenkins one-at-a-time over the lower-case name, as the game hashes its names.
        public static int GenerateHash(string input)
        {
            uint hash = 0;
            foreach (char c in input.ToLowerInvariant())
            {
                hash += c; hash += hash << 10; hash ^= hash >> 6;
            }
            hash += hash << 3; hash ^= hash >> 11; hash += hash << 15;
            return unchecked((int)hash);
        }
    }

    public sealed class Camera { }

    public static class World
    {
        public static Camera RenderingCamera { get; set; }

        public static int AddRelationshipGroup(string groupName) => Game.GenerateHash(groupName);

        public static void SetRelationshipBetweenGroups(Relationship relationship, int group1, int group2) => Function.Calls.Add("SetRelationshipBetweenGroups(" + relationship + ", " + group1 + ", " + group2 + ")");

        /// <summary>
        /// Always creates the ped; the game gives null when the model cannot be loaded.
        /// </summary>
        public static Ped CreatePed(Model model, Vector3 position, float heading = 0f) => new Ped(model, position) { Heading = heading };

        public static Vehicle CreateVehicle(Model model, Vector3 position, float heading = 0f) => new Vehicle(model, position) { Heading = heading };

        /// <summary>
        /// Rotation, dynamic and placeOnGround are ignored.
        /// </summary>
        public static Prop CreateProp(Model model, Vector3 position, Vector3 rotation, bool dynamic, bool placeOnGround) => new Prop(model, position);

        public static Blip CreateBlip(Vector3 position)
        {
            var blip = new Blip(null) { Position = position };
            StandIn.Blips.Add(blip);
            return blip;
        }

        /// <summary>
        /// Nothing is drawn; direction, rotation and scale are dropped from the record.
        /// </summary>
        public static void DrawMarker(MarkerType type, Vector3 pos, Vector3 dir, Vector3 rot, Vector3 scale, Color color) => Function.Calls.Add("DrawMarker(" + type + ", " + pos + ", " + color.Name + ")");
    }

    public static class UI
    {
        public static void Notify(string message) => StandIn.Log("notify: " + message);
        /// <summary>
        /// Durations and the sound flag are ignored; each message only goes to the screen log.
        /// </summary>
        public static void ShowSubtitle(string message, int duration = 2500) => StandIn.Log("subtitle: " + message);
        public static void ShowHelpMessage(string helpText, int duration = -1, bool sound = true) => StandIn.Log("help: " + helpText);
    }

    public class UIText
    {
        readonly string caption;
        readonly Point position;

        /// <summary>
        /// Scale, color, font and centering are ignored; Draw only logs the caption and position.
        /// </summary>
        public UIText(string caption, Point position, float scale, Color color, Font font, bool centered)
        {
            this.caption = caption;
            this.position = position;
        }

        public void Draw() => StandIn.Log("text: " + caption + " at (" + position.X + ", " + position.Y + ")");
    }

    // A real ini file: [Section] lines, then Key=Value lines.
    public sealed class ScriptSettings
    {
        readonly string path;
        readonly Dictionary<string, Dictionary<string, string>> sections = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        ScriptSettings(string path)
        {
            this.path = path;
        }

        public static ScriptSettings Load(string filename)
        {
            var settings = new ScriptSettings(filename);
            string section = "";
            foreach (string raw in File.Exists(filename) ? File.ReadAllLines(filename) : new string[0])
            {
                string line = raw.Trim();
                int equals = line.IndexOf('=');
                if (line.StartsWith("[") && line.EndsWith("]"))
                    section = line.Substring(1, line.Length - 2).Trim();
                else if (equals > 0 && !line.StartsWith(";"))
                    settings.SetValue(section, line.Substring(0, equals).Trim(), line.Substring(equals + 1).Trim());
            }
            return settings;
        }

        public T GetValue<T>(string section, string name, T defaultvalue)
        {
            if (!sections.TryGetValue(section, out var keys) || !keys.TryGetValue(name, out string value))
                return defaultvalue;
            try
            {
                return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                return defaultvalue;
            }
        }

        public void SetValue<T>(string section, string name, T value)
        {
            if (!sections.TryGetValue(section, out var keys))
                sections[section] = keys = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            keys[name] = Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public bool Save()
        {
            File.WriteAllLines(path, sections.SelectMany(s => new[] { "[" + s.Key + "]" }.Concat(s.Value.Select(k => k.Key + "=" + k.Value))));
            return true;
        }
    }

    // The host's side of the stand-in (the game and ScriptHookVDotNet's loader): not part of ScriptHookVDotNet.
    public static class StandIn
    {
        public const int FrameMilliseconds = 33;
        public static readonly List<Entity> Entities = new List<Entity>();
        public static readonly List<Blip> Blips = new List<Blip>();
        public static readonly List<string> ScreenLog = new List<string>();
        internal static readonly List<Script> Scripts = new List<Script>();
        internal static readonly HashSet<Control> Pressed = new HashSet<Control>(), JustPressed = new HashSet<Control>();
        internal static int LastHandle;

        public static void Log(string line) => ScreenLog.Add(line);

        // A fresh world: the player on foot at the origin, the clock as the game's when scripts start after loading.
        public static void Reset()
        {
            Entities.Clear(); Blips.Clear(); ScreenLog.Clear(); Scripts.Clear(); Pressed.Clear(); JustPressed.Clear();
            Function.Calls.Clear(); Function.Answers.Clear();
            Function.CutsceneLoaded = Function.CutscenePlaying = false;
            LastHandle = 0;
            Game.GameTime = 60000;
            Game.Player = new Player { Character = new Ped(new Model(PedHash.FreemodeMale01), Vector3.Zero) { Group = 1 }, Money = 2000000 };
            World.RenderingCamera = null;
        }

        // The control is held during the next frame, and just pressed at its start.
        public static void Press(Control control)
        {
            Pressed.Add(control);
            JustPressed.Add(control);
        }

        public static void Tick()
        {
            try
            {
                foreach (Script script in Scripts.ToList()) script.RaiseTick();
            }
            finally
            {
                Game.GameTime += FrameMilliseconds;
                Pressed.Clear();
                JustPressed.Clear();
            }
        }

        public static void KeyDown(Keys key)
        {
            foreach (Script script in Scripts.ToList()) script.RaiseKeyDown(key);
        }

        public static void Abort()
        {
            foreach (Script script in Scripts.ToList()) script.RaiseAborted();
            Scripts.Clear();
        }
    }
}
