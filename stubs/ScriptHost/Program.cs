// Stand-in for GTA V with ScriptHookVDotNet's loader: loads the mod's dll from the game folder, creates
// each Script subclass, and maps typed commands (one a line, '#' starts a comment) onto the stand-in.
// After each command it prints the new screen-log lines; a line repeated frame after frame prints once.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GTA;
using GTA.Math;
using GTA.Native;

static class Program
{
    static int seen;
    static HashSet<string> lastFrame = new HashSet<string>();

    static int Main(string[] args)
    {
        if (args.Length != 1)
        {
            Console.Error.WriteLine("usage: ScriptHost.exe path/to/CasinoStoryMissions.dll < commands");
            return 2;
        }
        string dll = Path.GetFullPath(args[0]);
        Directory.SetCurrentDirectory(Path.GetDirectoryName(dll));
        StandIn.Reset();
        foreach (Type type in Assembly.LoadFrom(dll).GetTypes().Where(t => t.IsSubclassOf(typeof(Script)) && !t.IsAbstract))
        {
            Activator.CreateInstance(type);
            Console.WriteLine("loaded " + type.FullName);
        }
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            var printed = new HashSet<string>();
            try
            {
                if (!Run(words, printed)) break;
                if (words[0] != "tick") Print(printed, false);
            }
            catch (Exception e)
            {
                // An exception that reaches here is printed and the next command is read with no
                // script unloaded, whereas ScriptHookVDotNet aborts a script whose code throws.
                Print(printed, false);
                Console.WriteLine("error: " + (e.InnerException ?? e));
            }
        }
        StandIn.Abort();
        Print(new HashSet<string>(), false);
        return 0;
    }

    static bool Run(string[] w, HashSet<string> printed)
    {
        switch (w[0])
        {
            case "tick":
                for (int i = w.Length > 1 ? int.Parse(w[1]) : 1; i > 0; i--)
                {
                    StandIn.Tick();
                    Print(printed, true);
                }
                break;
            case "press": StandIn.Press((GTA.Control)Enum.Parse(typeof(GTA.Control), w[1], true)); break;
            case "key": StandIn.KeyDown((Keys)Enum.Parse(typeof(Keys), w[1], true)); break;
            case "goto":
                Ped player = Game.Player.Character;
                if (player.IsInVehicle()) player.CurrentVehicle.Position = Position(w, 1);
                else player.Position = Position(w, 1);
                break;
            case "move": Find(w[1]).Position = Position(w, 2); break;
            case "enter": ((Ped)Find(w[1])).SetIntoVehicle((Vehicle)Find(w[2]), w.Length > 3 ? (VehicleSeat)Enum.Parse(typeof(VehicleSeat), w[3], true) : VehicleSeat.Driver); break;
            case "kill":
                var killed = w[1] == "group" ? StandIn.Entities.OfType<Ped>().Where(p => !p.IsDead && p.RelationshipGroup == Game.GenerateHash(w[2])).ToList<Entity>() : new List<Entity> { Find(w[1]) };
                foreach (Entity entity in killed)
                {
                    entity.IsDead = true;
                    if (entity is Vehicle vehicle) vehicle.Health = 0;
                }
                Console.WriteLine("killed " + killed.Count);
                break;
            case "list":
                foreach (Entity e in StandIn.Entities)
                {
                    Ped ped = e as Ped;
                    Console.WriteLine(e.Handle + " " + e.GetType().Name + " model " + e.Model.Hash + " at " + e.Position + (StandIn.Blips.Contains(e.CurrentBlip) ? " blip \"" + e.CurrentBlip.Name + "\"" : "") + (e.IsDead ? " dead" : "") + (ped != null && ped.IsInVehicle() ? " in " + ped.CurrentVehicle.Handle : "") + (ped != null && ped.MaxDrivingSpeed != 0 ? " driving speed " + ped.DrivingSpeed + " max " + ped.MaxDrivingSpeed : "") + (e is Vehicle car && car.Speed != 0 ? " speed " + car.Speed : ""));
                }
                foreach (Blip blip in StandIn.Blips.Where(b => !StandIn.Entities.Any(e => e.CurrentBlip == b)))
                    Console.WriteLine("blip \"" + blip.Name + "\" sprite " + (int)blip.Sprite + " at " + blip.Position);
                break;
            case "where":
                Ped me = Game.Player.Character;
                Console.WriteLine("player at " + me.Position + " heading " + me.Heading + (me.IsInVehicle() ? " in " + me.CurrentVehicle.Handle : " on foot") + " money " + Game.Player.Money);
                break;
            case "money": Game.Player.Money = int.Parse(w[1]); break;
            case "speed": ((Vehicle)Find(w[1])).Speed = float.Parse(w[2], CultureInfo.InvariantCulture); break;
            case "natives":
                Function.Calls.ForEach(Console.WriteLine);
                Function.Calls.Clear();
                break;
            case "quit": return false;
            default: Console.WriteLine("unknown command: " + w[0]); break;
        }
        return true;
    }

    static Entity Find(string handle) => handle == "player" ? Game.Player.Character : StandIn.Entities.First(e => e.Handle == int.Parse(handle));

    static Vector3 Position(string[] w, int i) => new Vector3(float.Parse(w[i], CultureInfo.InvariantCulture), float.Parse(w[i + 1], CultureInfo.InvariantCulture), float.Parse(w[i + 2], CultureInfo.InvariantCulture));

    // Prints the screen-log lines since the last call, but those already shown in the frame before.
    static void Print(HashSet<string> printed, bool frameEnded)
    {
        var frame = new HashSet<string>();
        for (; seen < StandIn.ScreenLog.Count; seen++)
        {
            string text = StandIn.ScreenLog[seen];
            frame.Add(text);
            if (!lastFrame.Contains(text) && printed.Add(text)) Console.WriteLine(text);
        }
        if (frameEnded) lastFrame = frame;
    }
}
