// Stand-in for ScriptHookVDotNet's entities, blips and models: only what the mod calls. Nothing moves
// on its own; the host moves, seats and kills. A ped in a vehicle is where the vehicle is.
using System.Collections.Generic;
using System.Linq;
using GTA.Math;

namespace GTA
{
    public abstract class Entity
    {
        Vector3 position;
        internal Blip blip;

        internal Entity(Model model, Vector3 position)
        {
            Handle = ++StandIn.LastHandle;
            Model = model;
            this.position = position;
            StandIn.Entities.Add(this);
        }

        public int Handle { get; }
        public Model Model { get; }
        public virtual Vector3 Position { get => position; set => position = value; }
        public float Heading { get; set; }
        public bool IsInvincible { get; set; }
        public bool IsVisible { get; set; } = true;
        public bool FreezePosition { get; set; }
        public bool IsDead { get; set; }

        // As in ScriptHookVDotNet, never null: an inert blip when the entity has none.
        public Blip CurrentBlip => blip ?? new Blip(null);

        public Blip AddBlip()
        {
            blip = new Blip(this);
            StandIn.Blips.Add(blip);
            return blip;
        }

        public virtual void Delete()
        {
            StandIn.Entities.Remove(this);
            blip?.Remove();
        }

        /// <summary>
        /// Does nothing here, so the entity stays in StandIn.Entities; in the game it lets the
        /// engine clean the entity up.
        /// </summary>
        public void MarkAsNoLongerNeeded() { }
    }

    public sealed class Ped : Entity
    {
        internal Vehicle vehicle;
        internal int Group;
        internal readonly int[,] Components = new int[12, 2];

        internal Ped(Model model, Vector3 position) : base(model, position) { }

        public override Vector3 Position
        {
            get => vehicle != null ? vehicle.Position : base.Position;
            set
            {
                LeaveVehicle();
                base.Position = value;
            }
        }

        public Tasks Task { get; } = new Tasks();
        public WeaponCollection Weapons { get; } = new WeaponCollection();
        public int RelationshipGroup { get; set; }
        public int Armor { get; set; }
        public bool CanSwitchWeapons { get; set; }
        public bool AlwaysKeepTask { get; set; }
        public bool BlockPermanentEvents { get; set; }
        public bool CanBeKnockedOffBike { get; set; }
        public FiringPattern FiringPattern { get; set; }
        public float MaxDrivingSpeed { get; set; }
        public float DrivingSpeed { get; set; }
        /// <summary>
        /// Here combat means only that the last task set was FightAgainstHatedTargets; the game
        /// asks whether the ped is actually fighting.
        /// </summary>
        public bool IsInCombat => !IsDead && Task.Current == "FightAgainstHatedTargets";
        public Vehicle CurrentVehicle => vehicle;

        public bool IsInVehicle() => vehicle != null;

        // Whoever held the seat steps out.
        public void SetIntoVehicle(Vehicle vehicle, VehicleSeat seat)
        {
            LeaveVehicle();
            vehicle.GetPedOnSeat(seat)?.LeaveVehicle();
            vehicle.Seats[seat] = this;
            this.vehicle = vehicle;
        }

        internal void LeaveVehicle()
        {
            if (vehicle == null) return;
            base.Position = vehicle.Position;
            foreach (var seat in vehicle.Seats.Where(s => s.Value == this).ToList()) vehicle.Seats.Remove(seat.Key);
            vehicle = null;
        }

        public override void Delete()
        {
            LeaveVehicle();
            base.Delete();
        }
    }

    public sealed class Vehicle : Entity
    {
        internal readonly Dictionary<VehicleSeat, Ped> Seats = new Dictionary<VehicleSeat, Ped>();

        internal Vehicle(Model model, Vector3 position) : base(model, position) { }

        public int Health { get; set; } = 1000;
        public float Speed { get; set; }
        public Vector3 Velocity { get; set; }
        public VehicleColor PrimaryColor { get; set; }
        public VehicleColor SecondaryColor { get; set; }
        public VehicleColor PearlescentColor { get; set; }
        public Ped Driver => GetPedOnSeat(VehicleSeat.Driver);

        public Ped GetPedOnSeat(VehicleSeat seat) => Seats.TryGetValue(seat, out Ped ped) ? ped : null;

        public bool IsSeatFree(VehicleSeat seat) => GetPedOnSeat(seat) == null;

        public Ped CreatePedOnSeat(VehicleSeat seat, Model model)
        {
            var ped = new Ped(model, Position);
            ped.SetIntoVehicle(this, seat);
            return ped;
        }

        public void InstallModKit() { }

        // The occupants are left standing.
        public override void Delete()
        {
            foreach (Ped ped in Seats.Values.ToList()) ped.LeaveVehicle();
            base.Delete();
        }
    }

    public sealed class Prop : Entity
    {
        internal Prop(Model model, Vector3 position) : base(model, position) { }
    }

    public sealed class Tasks
    {
        public string Current { get; private set; }

        /// <summary>
        /// Each method here only records the task's name and ignores its arguments; no ped moves,
        /// whereas the game starts an AI task.
        /// </summary>
        public void ClearAll() => Current = null;
        public void Cower(int duration) => Current = "Cower";
        public void GoTo(Vector3 position) => Current = "GoTo";
        public void FightAgainstHatedTargets(float radius) => Current = "FightAgainstHatedTargets";
        public void CruiseWithVehicle(Vehicle vehicle, float speed) => Current = "CruiseWithVehicle";
        public void VehicleChase(Ped target) => Current = "VehicleChase";
        public void GuardCurrentPosition() => Current = "GuardCurrentPosition";
    }

    public sealed class WeaponCollection
    {
        public WeaponHash Current { get; private set; }

        /// <summary>
        /// Ammo and isAmmoLoaded are ignored, and nothing tracks which weapons are held.
        /// </summary>
        public void Give(WeaponHash weapon, int ammo, bool equipNow, bool isAmmoLoaded)
        {
            if (equipNow) Current = weapon;
        }

        public void Select(WeaponHash weapon) => Current = weapon;

        public void RemoveAll() => Current = WeaponHash.Unarmed;
    }

    // A blip of an entity follows it; Remove() may be called again.
    public sealed class Blip
    {
        readonly Entity entity;
        Vector3 position;

        internal Blip(Entity entity)
        {
            this.entity = entity;
        }

        public BlipSprite Sprite { get; set; }
        public BlipColor Color { get; set; }
        public string Name { get; set; }
        public Vector3 Position { get => entity != null ? entity.Position : position; set => position = value; }

        public void Remove()
        {
            StandIn.Blips.Remove(this);
            if (entity != null && entity.blip == this) entity.blip = null;
        }
    }

    public sealed class Model
    {
        public Model(int hash) { Hash = hash; }
        public Model(string name) : this(Game.GenerateHash(name)) { }
        public Model(PedHash hash) : this((int)hash) { }
        public Model(VehicleHash hash) : this((int)hash) { }

        public int Hash { get; }
        /// <summary>
        /// Fixed true here; the game checks whether the model exists.
        /// </summary>
        public bool IsInCdImage => true;
        public bool IsValid => true;
        public bool IsLoaded { get; private set; }

        /// <summary>
        /// Loads at once and returns true, whatever the timeout; the game may time out and return
        /// false.
        /// </summary>
        public bool Request(int timeout) => IsLoaded = true;
        public void MarkAsNoLongerNeeded() { }

        public static implicit operator Model(PedHash hash) => new Model(hash);
        public static implicit operator Model(VehicleHash hash) => new Model(hash);
    }
}
