// Small replacements for the first-person controller package (vp_*) and the Standard Assets
// explosion force, with the members the game's scripts call. No body is moved and nothing is shot:
// the input starts and stops the player's activities, and the inventory counts units.
using System;
using System.Collections.Generic;
using UnityEngine;

public class vp_Activity
{
	public bool Active { get; private set; }

	public void Start() { Active = true; }

	public void Stop() { Active = false; }
}

public class vp_Value<V>
{
	readonly Func<V> getter;

	public vp_Value(Func<V> getter) { this.getter = getter; }

	public V Get() { return getter(); }
}

public class vp_FPPlayerEventHandler : MonoBehaviour
{
	public static vp_FPPlayerEventHandler Instance;

	public string[] WeaponNames = { "1Pistol", "2AssaultRifle", "3Ak47Rifle", "4Ak12Rifle", "5Ak5CRifle", "6M60MG", "7Shotgun", "9RocketLauncher" };
	public int CurrentWeapon;
	public readonly vp_Activity Attack = new vp_Activity(), Reload = new vp_Activity(), Crouch = new vp_Activity(), Run = new vp_Activity(), Zoom = new vp_Activity();
	public readonly vp_Value<string> CurrentWeaponName;

	public vp_FPPlayerEventHandler() { CurrentWeaponName = new vp_Value<string>(() => WeaponNames[CurrentWeapon]); }

	void Awake() { Instance = this; }
}

// An engine-level component, so that a tap sent to the player by name reaches PlayerController alone.
public class vp_FPInput : Behaviour
{
	public static vp_FPInput Instance;

	public vp_FPInput() { Instance = this; }

	vp_FPPlayerEventHandler Player { get { return GetComponent<vp_FPPlayerEventHandler>(); } }

	public void Fire() { Player.Attack.Start(); }

	public void StopFire() { Player.Attack.Stop(); }

	public void Reload() { Player.Reload.Start(); }

	public void Crouch() { Player.Crouch.Start(); }

	public void StopCrouch() { Player.Crouch.Stop(); }

	public void Run() { Player.Run.Start(); }

	public void StopRun() { Player.Run.Stop(); }

	public void Zoom()
	{
		if (Player.Zoom.Active) Player.Zoom.Stop();
		else Player.Zoom.Start();
	}

	public void WeaponChange() { Player.CurrentWeapon = (Player.CurrentWeapon + 1) % Player.WeaponNames.Length; }
}

public class vp_UnitBankInstance
{
	public int ID, Count;

	public vp_UnitBankInstance(int id) { ID = id; }

	public void DoAddUnits(int units) { Count += units; }
}

public class vp_PlayerInventory : MonoBehaviour
{
	public List<vp_UnitBankInstance> UnitBankInstances = new List<vp_UnitBankInstance>();
	public List<vp_UnitBankInstance> m_InternalUnitBanks = new List<vp_UnitBankInstance>();

	public bool TryRemoveUnitBank(vp_UnitBankInstance bank) { return UnitBankInstances.Remove(bank); }
}

public class vp_SimpleHUD : MonoBehaviour { }

public class vp_SimpleCrosshair : MonoBehaviour { }

public class vp_Explosion : MonoBehaviour { }

namespace UnityStandardAssets.Effects
{
	public class ExplosionPhysicsForce : MonoBehaviour { }
}
