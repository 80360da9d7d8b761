// Stand-in for ScriptHookVDotNet's GTA.Native: every call is recorded; the natives whose state the mod
// reads back (groups, ped components, cutscenes, hash keys, help text) keep it; all others answer the
// type's default, unless a test has set their answer with SetAnswer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GTA.Native
{
    public enum Hash : ulong
    {
        /// <summary>
        /// These values count up from 1 and are not the game's native hashes, so Call prints any
        /// other value in hex.
        /// </summary>
        ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME = 1, BEGIN_TEXT_COMMAND_DISPLAY_HELP, DID_CAM_MISS_COLLIDABLE, DISPLAY_RADAR,
        END_TEXT_COMMAND_DISPLAY_HELP, FORCE_CINEMATIC_CUT_GAMEPLAY_SETTINGS, GET_HASH_KEY, GET_NTH_CLOSEST_VEHICLE_NODE_ID,
        GET_PED_DRAWABLE_VARIATION, GET_PED_GROUP_INDEX, GET_PED_TEXTURE_VARIATION, GET_VEHICLE_LIVERY, HAS_CUTSCENE_FINISHED,
        HAS_CUTSCENE_LOADED, IS_CUTSCENE_PLAYING, REGISTER_ENTITY_FOR_CUTSCENE, REMOVE_PED_FROM_GROUP, REQUEST_CUTSCENE,
        SET_AUDIO_FLAG, SET_CUTSCENE_PED_COMPONENT_VARIATION, SET_GROUP_FORMATION, SET_GROUP_FORMATION_SPACING,
        SET_PED_AS_GROUP_MEMBER, SET_PED_COMBAT_ABILITY, SET_PED_COMBAT_MOVEMENT, SET_PED_COMPONENT_VARIATION,
        SET_PED_NEVER_LEAVES_GROUP, SET_PED_PROP_INDEX, START_CUTSCENE, STOP_CUTSCENE, TASK_VEHICLE_ESCORT,
        TASK_VEHICLE_MISSION_PED_TARGET, TRIGGER_MUSIC_EVENT,
    }

    public class InputArgument
    {
        internal object Value;

        internal InputArgument(object value)
        {
            Value = value;
        }

        public static implicit operator InputArgument(int value) => new InputArgument(value);
        public static implicit operator InputArgument(float value) => new InputArgument(value);
        public static implicit operator InputArgument(bool value) => new InputArgument(value);
        public static implicit operator InputArgument(string value) => new InputArgument(value);
        public static implicit operator InputArgument(Entity value) => new InputArgument(value);

        public override string ToString() => Value is Entity entity ? "#" + entity.Handle : Value is string text ? "\"" + text + "\"" : Convert.ToString(Value, CultureInfo.InvariantCulture) ?? "null";
    }

    public class OutputArgument : InputArgument
    {
        public OutputArgument() : base(null) { }

        /// <summary>
        /// No native writes here, so unless SetAnswer supplied a value the result is the type's
        /// default.
        /// </summary>
        public T GetResult<T>() => Value == null ? default(T) : (T)Convert.ChangeType(Value, typeof(T), CultureInfo.InvariantCulture);

        public override string ToString() => "out";
    }

    public static class Function
    {
        public static readonly List<string> Calls = new List<string>();
        internal static readonly Dictionary<Hash, object[]> Answers = new Dictionary<Hash, object[]>();
        internal static string HelpText;
        internal static bool CutsceneLoaded, CutscenePlaying;

        // For tests: the native answers result, and fills its OutputArguments with outputs, in order.
        public static void SetAnswer(Hash hash, object result, params object[] outputs)
        {
            Answers[hash] = new[] { result }.Concat(outputs).ToArray();
        }

        public static void Call(Hash hash, params InputArgument[] arguments)
        {
            Call<object>(hash, arguments);
        }

        public static T Call<T>(Hash hash, params InputArgument[] arguments)
        {
            Calls.Add((Enum.IsDefined(typeof(Hash), hash) ? hash.ToString() : "0x" + ((ulong)hash).ToString("X16")) + "(" + string.Join(", ", arguments.Select(a => a.ToString())) + ")");
            object result = Run(hash, arguments.Select(a => a.Value).ToArray());
            if (Answers.TryGetValue(hash, out object[] answer))
            {
                result = answer[0];
                var outputs = arguments.OfType<OutputArgument>().ToArray();
                for (int i = 0; i < outputs.Length && i + 1 < answer.Length; i++) outputs[i].Value = answer[i + 1];
            }
            return result is T value ? value : result == null ? default(T) : (T)Convert.ChangeType(result, typeof(T), CultureInfo.InvariantCulture);
        }

        static object Run(Hash hash, object[] a)
        {
            switch (hash)
            {
                case Hash.GET_HASH_KEY: return Game.GenerateHash((string)a[0]);
                case Hash.GET_PED_GROUP_INDEX: return ((Ped)a[0]).Group;
                case Hash.SET_PED_AS_GROUP_MEMBER: ((Ped)a[0]).Group = (int)a[1]; break;
                case Hash.REMOVE_PED_FROM_GROUP: ((Ped)a[0]).Group = 0; break;
                case Hash.SET_PED_COMPONENT_VARIATION:
                    ((Ped)a[0]).Components[(int)a[1], 0] = (int)a[2];
                    ((Ped)a[0]).Components[(int)a[1], 1] = (int)a[3];
                    break;
                case Hash.GET_PED_DRAWABLE_VARIATION: return ((Ped)a[0]).Components[(int)a[1], 0];
                case Hash.GET_PED_TEXTURE_VARIATION: return ((Ped)a[0]).Components[(int)a[1], 1];
                case Hash.REQUEST_CUTSCENE: CutsceneLoaded = true; CutscenePlaying = false; break;
                case Hash.HAS_CUTSCENE_LOADED: return CutsceneLoaded;
                // START_CUTSCENE does nothing unless REQUEST_CUTSCENE came first.
                case Hash.START_CUTSCENE: CutscenePlaying = CutsceneLoaded; break;
                case Hash.IS_CUTSCENE_PLAYING: return CutscenePlaying;
                // A cutscene never plays out by itself here: HAS_CUTSCENE_FINISHED stays false
                // from START_CUTSCENE until STOP_CUTSCENE or a new REQUEST_CUTSCENE.
                case Hash.HAS_CUTSCENE_FINISHED: return !CutscenePlaying;
                case Hash.STOP_CUTSCENE: CutscenePlaying = CutsceneLoaded = false; break;
                case Hash.BEGIN_TEXT_COMMAND_DISPLAY_HELP: HelpText = ""; break;
                case Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME: HelpText += (string)a[0]; break;
                case Hash.END_TEXT_COMMAND_DISPLAY_HELP: StandIn.Log("help: " + HelpText); break;
            }
            return null;
        }
    }
}
