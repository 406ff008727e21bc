/*
 * Integration tests that load a level through the inherited Play helpers, drive it by tapping
 * named messages and waiting simulated seconds, and then check positions, flags, saved prefs and
 * which objects exist. Every test begins with Level, passing a zero-based level index and optional
 * prefs pairs; the two that load a second level call Scenes.Reset first. Soldiers, Kill, At and
 * Shell are shared helpers, while Made and Probe are components added to prefabs or objects to
 * count clones and record damage. Waits within a test add up from the load, so each later check
 * depends on the time already spent.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
	/// <summary>
	/// Rebuilt on each call from the children of the first starting group, in child order, so an
	/// index such as Soldiers()[3] picks the same soldier in every test.
	/// </summary>
	static Enemy_Controller[] Soldiers()
	{
		Transform group = Game_Manager.Instance.Start_Enemies[0].transform;
		return Enumerable.Range(0, group.childCount).Select(i => group.GetChild(i).GetComponent<Enemy_Controller>()).ToArray();
	}

	static void Kill(Enemy_Controller soldier)
	{
		// Two hits, matching the death test below, where a soldier lives through 40 and dies on a
		// further 1: the 200 uses up its life and the 1 is the killing hit.
		soldier.gameObject.SendMessage("Damage", 200);
		soldier.gameObject.SendMessage("Damage", 1);
	}

	/// <summary>
	/// World position, through the stub's parent chain, of whatever Obj finds for a name or path
	/// such as "Player/Body".
	/// </summary>
	static Vector3 At(string name) { return Obj(name).transform.position; }

	// Counts the clones made of the prefabs it is put on.
	class Made : MonoBehaviour
	{
		/// <summary>
		/// Static, so the counts outlive a single level; the tank test zeroes each one right before
		/// the span it measures.
		/// </summary>
		public static int Bullets, Shells;

		/// <summary>
		/// Only a clone named exactly "Bullet(Clone)" counts as a gun bullet; every other name that
		/// wakes this component counts as a shell.
		/// </summary>
		void Awake() { if (name == "Bullet(Clone)") Bullets++; else Shells++; }
	}

	// A tank shell, once its collider is on, hits target at a point.
	static void Shell(Vector3 at, string target)
	{
		// Clones the tank's own shell prefab instead of letting the tank fire, so the test, not
		// the tank's aim, chooses the blast point.
		Object.Instantiate(Obj("T-90").GetComponent<TankController>().TankBullet, at, Quaternion.identity);
		Wait(0.04f);
		Tap("collide Tank_Bullet(Clone) " + target);
	}

	[Fact]
	public void Level_three_places_the_player_and_wakes_its_starting_group()
	{
		// Index 2 is the third level: the player must stand exactly on the third spawn point, and
		// only the second starting group is shown.
		Level(2);
		Assert.Equal(At("Spawn_Points[2]"), At("Player"));
		Assert.True(Shown("Start_Enemies[1]"));
		Assert.False(Shown("Start_Enemies[0]"));
		Assert.Equal(8, Game_Manager.Instance.TotalEnemies[2]);
		// Level three still uses the first level design; the level-seven test below checks that it
		// is destroyed there.
		Assert.True(GameObject.Find("Level Design 1") != null);
	}

	[Fact]
	public void Level_seven_places_its_pack_and_drops_the_first_level_design()
	{
		// Index 6 is level seven, whose Patch1 pack is a clone made while loading.
		Level(6);
		Assert.Equal(At("Spawn_Points[6]"), At("Player"));
		Assert.True(GameObject.Find("Patch1(Clone)") != null);
		Assert.True(GameObject.Find("Level Design 1") == null);
	}

	[Fact]
	public void Loadout_fills_the_banks_and_keeps_only_the_equipped_secondary()
	{
		// Grenades 5 and Missiles 6 reappear as the last two bank counts below; the expected lists
		// follow the inventory's bank order.
		Level(0, ("GamePlayedForFirstTime", 1), ("Secondary_Weapon", 3), ("Grenades", 5), ("Missiles", 6));
		vp_PlayerInventory inventory = Obj("Player").GetComponent<vp_PlayerInventory>();
		Assert.Equal(new[] { 0, 3, 7, 8 }, inventory.UnitBankInstances.Select(b => b.ID));
		Assert.Equal(new[] { 9, 27, 5, 6 }, inventory.UnitBankInstances.Select(b => b.Count));
		Assert.Equal(new[] { 36, 96, 36, 108, 108, 120, 240 }, inventory.m_InternalUnitBanks.Select(b => b.Count));
	}

	[Fact]
	public void Controls_drive_the_player_and_the_launcher_spends_one_missile_a_press()
	{
		Level(0);
		vp_FPPlayerEventHandler player = vp_FPPlayerEventHandler.Instance;
		Tap("Player Fire");
		Assert.True(player.Attack.Active);
		Assert.All(Soldiers(), s => Assert.True(s.Alert));
		Tap("Player StopFire");
		Assert.False(player.Attack.Active);
		// Seven WeaponChange taps from the starting weapon must land on the rocket launcher.
		for (int i = 0; i < 7; i++) Tap("Player WeaponChange");
		Assert.Equal("9RocketLauncher", player.CurrentWeaponName.Get());
		Tap("Player Fire");
		Tap("Player Fire");
		Assert.Equal(1, Pref("Missiles"));
		foreach (string press in new[] { "StopFire", "Fire", "StopFire", "Fire" }) Tap("Player " + press);
		Assert.Equal(0, Pref("Missiles"));
		// Body height is read before crouching; a crouch lowers it by 0.8 and a second Crouch tap
		// restores it, compared to 3 decimal places.
		float standing = At("Player/Body").y;
		Tap("Player Crouch");
		Assert.Equal(standing - 0.8f, At("Player/Body").y, 3);
		Assert.True(player.Crouch.Active);
		Tap("Player Crouch");
		Assert.Equal(standing, At("Player/Body").y, 3);
		// All three states must be on together; the next four presses turn run, zoom and crouch
		// off, with Zoom_In_Out acting as a toggle.
		foreach (string press in new[] { "Reload", "Run", "Zoom_In_Out" }) Tap("Player " + press);
		Assert.True(player.Reload.Active && player.Run.Active && player.Zoom.Active);
		foreach (string press in new[] { "StopRun", "Zoom_In_Out", "Crouch", "StopCrouch" }) Tap("Player " + press);
		Assert.False(player.Run.Active || player.Zoom.Active || player.Crouch.Active);
	}

	[Fact]
	public void Move_forward_hint_shows_once_no_enemy_is_left()
	{
		// The tank takes two 50-point hits and the helicopter one; the hint must appear within 8.1
		// s of the last.
		Level(1);
		Assert.False(Shown("Player/MoveF_Image"));
		Tap("T-90 Dg 50");
		Tap("T-90 Dg 50");
		Tap("Heli Dg 50");
		Wait(8.1f);
		Assert.True(Shown("Player/MoveF_Image"));
	}

	[Fact]
	public void A_soldier_of_type_three_wears_a_head_and_its_body_texture()
	{
		Level(0);
		// Soldier four must use a texture from the shared Head pool in material slot 0 and Body[3]
		// in slot 2, on the living and the dead model alike.
		Enemy_Controller soldier = Soldiers()[3];
		Material[] living = soldier.Model.GetComponent<Renderer>().materials, dead = soldier.DeadModel.GetComponent<Renderer>().materials;
		Assert.Contains(living[0].GetTexture("_MainTex"), Game_Manager.Instance.Head);
		Assert.Same(living[0].GetTexture("_MainTex"), dead[0].GetTexture("_MainTex"));
		Assert.Same(Game_Manager.Instance.Body[3], living[2].GetTexture("_MainTex"));
		Assert.Same(Game_Manager.Instance.Body[3], dead[2].GetTexture("_MainTex"));
	}

	[Fact]
	public void Difficulty_raises_life_and_bullet_damage()
	{
		// LevelMode raises soldier life: at mode 2 the five soldiers have 65, 65, 85, 85 and 85,
		// and at mode 3 the third one has 110.
		Level(0, ("LevelMode", 2));
		Assert.Equal(new[] { 65, 65, 85, 85, 85 }, Soldiers().Select(s => s.Life));
		// The scene is reset so the second Level call loads a fresh level with the new mode.
		Scenes.Reset();
		Level(0, ("LevelMode", 3));
		Assert.Equal(110, Soldiers()[2].Life);
		Soldiers()[0].gameObject.SendMessage("Call_Player_Pistol_Muzzle");
		// At mode 3 a pistol bullet deals 0.25, against 0.05 in the bullet test below, where no
		// LevelMode is set.
		Assert.Equal(0.25f, GameObject.FindWithTag("EnemyBullet").GetComponent<Bullet>().BulletDamage, 3);
	}

	[Fact]
	public void A_soldier_walks_to_its_post_then_fires_and_takes_cover_in_a_loop()
	{
		Level(0);
		Enemy_Controller soldier = Soldiers()[1];
		Animator body = soldier.GetComponent<Animator>();
		// Waits add up: walking at 1.1 s, firing from its post at 2.6 s with its NavMeshAgent off,
		// in cover at 6.2 s and firing again at 11.2 s.
		Wait(1.1f);
		Assert.True(body.GetBool("Walk"));
		Wait(1.5f);
		Assert.True(body.GetBool("Attack"));
		Assert.InRange(soldier.transform.position.z, 12.5f, 13f);
		Assert.False(soldier.GetComponent<NavMeshAgent>().enabled);
		Wait(3.6f);
		Assert.True(body.GetBool("TakeCover"));
		// Taking cover lowers the collider height from 1.4 to 1.05, and coming out restores it.
		Assert.Equal(1.05f, soldier.GetComponent<BoxCollider>().size.y);
		Wait(5f);
		Assert.False(body.GetBool("TakeCover"));
		Assert.True(body.GetBool("Attack"));
		Assert.Equal(1.4f, soldier.GetComponent<BoxCollider>().size.y);
	}

	[Fact]
	public void A_patrolling_soldier_walks_until_the_player_comes_within_15()
	{
		Level(0);
		Enemy_Controller soldier = Soldiers()[0];
		Wait(1f);
		// Still walking its route one second in, already past z = 21.
		Assert.True(soldier.transform.position.z > 21f);
		Assert.False(soldier.Alert);
		// Moving the player to (-4, 0, 8) must alert the soldier within 0.1 s.
		Obj("Player").transform.position = new Vector3(-4, 0, 8);
		Wait(0.1f);
		Assert.True(soldier.Alert);
	}

	[Fact]
	public void A_soldier_shoots_at_the_player_on_its_animation_events()
	{
		Level(0);
		// Animation events arrive as plain messages; the rifle event shows the muzzle flash and
		// spawns an EnemyBullet with damage 0.1.
		Soldiers()[2].gameObject.SendMessage("Call_Player_Rifle_Muzzle");
		Assert.True(Soldiers()[2].transform.Find("MuzzleFlash").gameObject.activeSelf);
		GameObject bullet = GameObject.FindWithTag("EnemyBullet");
		Assert.Equal(0.1f, bullet.GetComponent<Bullet>().BulletDamage, 3);
		Vector3 aim = bullet.transform.rotation * Vector3.forward, toPlayer = (At("Player/PlayerBody") - bullet.transform.position).normalized;
		// A dot product above 0.99 between unit vectors keeps the aim within about 8.1 degrees of
		// the player's body, since acos(0.99) is about 8.1 degrees.
		Assert.True(Vector3.Dot(aim, toPlayer) > 0.99f);
	}

	[Fact]
	public void A_soldier_dies_on_the_hit_after_its_life_is_gone_and_drops_its_weapon()
	{
		Level(0);
		Enemy_Controller soldier = Soldiers()[0];
		// The player is moved close first; the soldier survives 40 damage and dies on the next 1.
		Obj("Player").transform.position = new Vector3(-4, 0, 12);
		Tap("Enemy Damage 40");
		Assert.False(soldier.Dead);
		Tap("Enemy Damage 1");
		Assert.True(soldier.Dead);
		Assert.True(soldier.DeadBody.activeInHierarchy);
		Assert.Equal(1, Game_Manager.Instance.EnemyKilled);
		Assert.Null(soldier.DeadBody_Weapon[0].transform.parent);
		// The dead body is thrown along +z, and its weapon is unparented so it can outlive the
		// body.
		Assert.True(soldier.DeadBody.GetComponent<Rigidbody>().velocity.z > 0f);
		Wait(3.1f);
		// soldier == null uses the stub's Object equality, which treats a destroyed object as
		// null, so this checks the soldier was destroyed within 3.1 s while the dropped weapon was
		// not.
		Assert.True(soldier == null);
		Assert.True(soldier.DeadBody_Weapon[0] != null);
	}

	[Fact]
	public void A_tank_drives_to_its_post_fires_by_range_and_dies_on_the_second_shell()
	{
		Level(0);
		TankController tank = Obj("T-90").GetComponent<TankController>();
		// At load the tank is still driving: not on standby, with its real turret hidden.
		Assert.False(tank.Standby_Check || tank.Turret.activeSelf);
		// Made goes on both prefabs so each clone of the machine-gun bullet and of the shell is
		// counted.
		tank.Mg_Bullet.AddComponent<Made>();
		tank.TankBullet.AddComponent<Made>();
		// By 3.5 s the tank is at its post with the real turret in place of the fake one; by 8.1 s
		// it has fired a shell but no machine-gun bullet while the player stands at the spawn.
		Wait(3.5f);
		Assert.True(tank.Standby_Check && tank.Turret.activeSelf && !tank.FakeTurret.activeSelf);
		Wait(4.6f);
		Assert.True(GameObject.Find("Tank_Bullet(Clone)") != null);
		Assert.True(GameObject.Find("Bullet(Clone)") == null);
		// At (10, 0, 35) the player is in machine-gun range, and a bullet must appear within 0.6
		// s.
		Obj("Player").transform.position = new Vector3(10, 0, 35);
		Wait(0.6f);
		Assert.True(GameObject.Find("Bullet(Clone)") != null);
		// Out and back within 0.5 s, later out again: one gun loop, then one cannon loop.
		Obj("Player").transform.position = Vector3.zero;
		Wait(0.1f);
		Obj("Player").transform.position = new Vector3(10, 0, 35);
		// Zeroed here so clones made before this point are not counted.
		Made.Bullets = 0;
		Wait(2.1f);
		Assert.Equal(4, Made.Bullets);
		Obj("Player").transform.position = Vector3.zero;
		Made.Shells = 0;
		Wait(9.1f);
		Assert.Equal(2, Made.Shells);
		// Each Dg tap deals 50: the first leaves the tank alive, the second destroys it, swaps in
		// the wrecked body and counts one kill.
		Tap("T-90 Dg 50");
		Assert.False(tank.Destroyed_Check);
		Tap("T-90 Dg 50");
		Assert.True(tank.Destroyed_Check);
		Assert.True(tank.Bodies[1].activeSelf && !tank.Bodies[0].activeSelf);
		Assert.Equal(1, Game_Manager.Instance.EnemyKilled);
		Wait(6.1f);
		Assert.True(GameObject.Find("T-90") == null);
	}

	[Fact]
	public void The_helicopter_flies_in_fires_its_gun_then_missiles_and_falls_once_its_life_is_gone()
	{
		Level(0);
		// The tank is killed first; the helicopter must then be within 2 of its Destination by 4.5
		// s and firing its gun by 16.1 s.
		Tap("T-90 Dg 50");
		Tap("T-90 Dg 50");
		Wait(4.5f);
		Assert.True(Vector3.Distance(At("Heli"), At("Destination")) <= 2f);
		Wait(11.6f);
		Assert.True(GameObject.Find("Bullet(Clone)") != null);
		// Missiles are polled every 0.5 s for up to 30 s, since the moment of the first launch is
		// not fixed here.
		bool missile = false;
		for (int i = 0; i < 60 && !missile; i++)
		{
			Wait(0.5f);
			missile = GameObject.Find("Tank_Bullet(Clone)") != null;
		}
		Assert.True(missile);
		Tap("Heli Dg 1");
		Heli heli = Obj("Heli").GetComponent<Heli>();
		Assert.True(heli.enabled);
		// 1 plus 49 makes 50: the helicopter survives the 1, stops at 50 with fire shown and a
		// Rigidbody on its first part, and counts as the second kill; a further 50 adds no kill.
		Tap("Heli Dg 49");
		Assert.False(heli.enabled);
		Assert.True(heli.Fire[0].activeSelf);
		Assert.NotNull(heli.EnemyParts[0].GetComponent<Rigidbody>());
		Assert.Equal(2, Game_Manager.Instance.EnemyKilled);
		Tap("Heli Dg 50");
		Assert.Equal(2, Game_Manager.Instance.EnemyKilled);
		Wait(8.1f);
		Assert.True(heli == null);
	}

	[Fact]
	public void A_shell_blast_kills_soldiers_within_8_and_hurts_tanks_at_their_post_and_the_helicopter()
	{
		Level(0);
		Enemy_Controller far = Soldiers()[4];
		// (4, 0, 10) lies about 12.6 from the shell at (0, 0, 22), since sqrt(4² + 12²) =
		// sqrt(160), beyond the blast range of 8, so this soldier must live.
		far.transform.position = new Vector3(4, 0, 10);
		Shell(new Vector3(0, 0, 22), "OilDrum");
		Assert.All(Soldiers().Take(4), s => Assert.True(s.Dead && s.Exploded));
		Assert.False(far.Dead);
		Assert.True(GameObject.Find("Explosion(Clone)") != null);
		Assert.True(GameObject.Find("Tank_Bullet(Clone)") == null);
		// After 3.5 s the tank is at its post; two shells destroy it and one downs the helicopter,
		// for six kills: four soldiers, the tank and the helicopter.
		Wait(3.5f);
		TankController tank = Obj("T-90").GetComponent<TankController>();
		Shell(At("T-90"), "T-90");
		Shell(At("T-90"), "T-90");
		Assert.True(tank.Destroyed_Check);
		Shell(At("Heli"), "Heli");
		Assert.False(Obj("Heli").GetComponent<Heli>().enabled);
		Assert.Equal(6, Game_Manager.Instance.EnemyKilled);
	}

	[Fact]
	public void A_tank_on_its_way_takes_no_blast()
	{
		Level(0);
		// The shell lands while the tank is still driving; the one Dg 50 after it must then leave
		// the tank alive.
		Shell(At("T-90"), "T-90");
		Tap("T-90 Dg 50");
		Assert.False(Obj("T-90").GetComponent<TankController>().Destroyed_Check);
	}

	[Fact]
	public void An_oil_drum_blast_kills_soldiers_within_8()
	{
		Level(0);
		Enemy_Controller far = Soldiers()[4];
		far.transform.position = new Vector3(4, 0, 30);
		// Soldier 0 dies before the blast; afterwards it still counts as Exploded, yet the kill
		// count is 4, so it is not counted twice.
		Kill(Soldiers()[0]);
		Tap("OilDrum Explode");
		// The drum's mesh hides at once, the blast follows within 0.3 s, and the drum object is
		// gone within 1.4 s.
		Assert.False(Obj("OilDrum").GetComponent<MeshRenderer>().enabled);
		Wait(0.3f);
		Assert.All(Soldiers().Take(4), s => Assert.True(s.Dead && s.Exploded));
		Assert.Equal(4, Game_Manager.Instance.EnemyKilled);
		Assert.False(far.Dead);
		Wait(1.1f);
		Assert.True(GameObject.Find("OilDrum") == null);
	}

	/// <summary>
	/// Adds up the amounts of Damage and Enemy_Hit messages that reach the object it is added to.
	/// </summary>
	class Probe : MonoBehaviour
	{
		public float Hits;

		void Damage(float amount) { Hits += amount; }

		void Enemy_Hit(float amount) { Hits += amount; }
	}

	[Fact]
	public void Bullets_hurt_the_player_or_the_soldier_they_hit_and_go_on_any_contact()
	{
		Level(0);
		// Probes go on the player and on the first group's root object, not on a soldier.
		Probe player = Obj("Player").AddComponent<Probe>(), group = Game_Manager.Instance.Start_Enemies[0].AddComponent<Probe>();
		Soldiers()[0].gameObject.SendMessage("Call_Player_Pistol_Muzzle");
		Tap("collide Bullet(Clone) Player");
		Assert.Equal(0.05f, player.Hits, 3);
		Assert.True(GameObject.Find("Bullet(Clone)") == null);
		// A clone of the soldier's bullet prefab, retagged as a player bullet with 30 damage, must
		// hurt the group and not the player.
		var shot = (GameObject)Object.Instantiate(Soldiers()[0].Bullet, Vector3.zero, Quaternion.identity);
		shot.tag = "PlayerBullet";
		shot.GetComponent<Bullet>().BulletDamage = 30;
		Tap("collide Bullet(Clone) Enemy");
		Assert.Equal(30f, group.Hits);
		Object.Instantiate(Soldiers()[0].Bullet, Vector3.zero, Quaternion.identity);
		// A bullet that hits the oil drum is removed and changes neither total.
		Tap("collide Bullet(Clone) OilDrum");
		Assert.True(GameObject.Find("Bullet(Clone)") == null);
		Assert.Equal(0.05f, player.Hits, 3);
		Assert.Equal(30f, group.Hits);
	}

	[Fact]
	public void Killing_the_target_completes_the_level_with_its_rewards()
	{
		Level(0);
		foreach (Enemy_Controller soldier in Soldiers()) Kill(soldier);
		Tap("T-90 Dg 50");
		Tap("T-90 Dg 50");
		// With the soldiers and tank dead, Timers still runs and no dark screen shows; only the
		// helicopter's death finishes the level.
		Wait(2.1f);
		Assert.True(GameObject.Find("Timers") != null);
		Assert.False(Shown("UI_Manager/DarkScreen"));
		Tap("Heli Dg 50");
		Wait(2.1f);
		// Rewards and progress are read back from the prefs 2.1 s after the last kill; the banner
		// ad and completion screen follow within another 2.5 s, and time stops.
		Assert.Equal(1100, Pref("TotalCoins"));
		Assert.Equal(4, Pref("TotalGold"));
		Assert.Equal(1, Pref("UnlockedLevels"));
		Assert.Equal(1, Pref("GamePlayedForFirstTime"));
		Assert.Equal(1, Pref("GamePlayed"));
		Assert.Equal("600", TextOf("UI_Manager/Scores_Text"));
		Assert.True(GameObject.Find("Timers") == null);
		Wait(2.5f);
		Assert.True(Logged("[AdMob] banner shown"));
		Assert.True(Shown("UI_Manager/GameCompete_GUI"));
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void Finishing_unlocks_the_next_level_only_from_the_highest_and_never_past_the_last()
	{
		// Index 29 is treated as the last level, so finishing it leaves UnlockedLevels at 29.
		Level(29);
		Tap("Game_Manager LevelComplete");
		Assert.Equal(29, Pref("UnlockedLevels"));
		Scenes.Reset();
		Level(3);
		// Setting LevelNo to 1 after loading index 3 makes the finish come from a lower level, so
		// UnlockedLevels ends at 3 instead of rising.
		PlayerPrefs.SetInt("LevelNo", 1);
		Tap("Game_Manager LevelComplete");
		Assert.Equal(3, Pref("UnlockedLevels"));
	}

	[Fact]
	public void Game_over_turns_controls_off_and_shows_its_screen_then_stops_time()
	{
		Level(0, ("Armour", 3));
		Tap("Game_Manager GameOver");
		Assert.False(Shown("Game_Manager/Player_Controller"));
		// Armour is cleared within 2.1 s while time still runs; the game-over screen shows and
		// time stops within another 2.5 s.
		Wait(2.1f);
		Assert.Equal(0, Pref("Armour"));
		Assert.Equal(1f, Time.timeScale);
		Wait(2.5f);
		Assert.True(Shown("UI_Manager/GameOver_GUI"));
		Assert.False(Shown("UI_Manager/All Missions"));
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void Pause_stops_time_until_resume()
	{
		Level(0);
		Tap("UI_Manager Pause_Btn");
		Assert.True(Shown("UI_Manager/Pause_GUI"));
		Assert.False(Shown("UI_Manager/InGameGUI"));
		Assert.Equal(0f, Time.timeScale);
		Tap("UI_Manager Resume_Btn");
		Assert.False(Shown("UI_Manager/Pause_GUI"));
		Assert.True(Obj("Player").GetComponent<vp_SimpleHUD>().enabled);
		// The time scale is checked only 3 s after resume, so it may return to 1 at any point in
		// that span.
		Wait(3f);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void Tutorial_text_and_the_level_buttons()
	{
		Level(0);
		// The HUD starts off while the tutorial shows.
		Assert.False(Obj("Player").GetComponent<vp_SimpleHUD>().enabled);
		Tap("UI_Manager Hide_Tutorial");
		Assert.False(Shown("UI_Manager/Tutorial_Image"));
		Assert.True(Shown("UI_Manager/InGame_Gui"));
		Obj("UI_Manager/MissionDescription").SetActive(true);
		Tap("UI_Manager HideText");
		Assert.False(Shown("UI_Manager/MissionDescription"));
		Game_Manager level = Game_Manager.Instance;
		// Restart replaces the level: one frame later a different Game_Manager instance exists.
		Tap("UI_Manager Restart_Btn");
		Wait(Host.FrameTime);
		Assert.True(Game_Manager.Instance != null && Game_Manager.Instance != level);
		Tap("UI_Manager Home_Btn");
		Assert.True(Shown("MainMenu/Menu"));
		// Scene 1 is opened again so that UI_Manager's Next_Btn can be tapped; one frame later the
		// main menu's level selection must show.
		Scenes.Open(1);
		Tap("UI_Manager Next_Btn");
		Wait(Host.FrameTime);
		Assert.True(Shown("MainMenu/LevelSelection"));
	}
}
