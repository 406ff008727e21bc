/*
 * Builds the two scenes as callbacks that Host runs on a scene load: Reset registers Menu as index
 * 0 and Level as index 1. Open loads one and then runs a frame so that its scripts get Start. Each
 * builder makes named objects through Make, which records them, and sets the fields and components
 * the game's scripts need by hand. It then calls Fill, which gives every remaining null public
 * field of the recorded scripts an inactive placeholder and empties the record. Anything that must
 * differ from its placeholder, such as what a player sees first, is changed after Fill.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene 0 (the menu) and scene 1 (the level), built as Unity would load them, from blank
/// placeholder objects. Only what the scripts look up by name, tag or component, where things
/// stand, and what a player sees first are set by hand; Fill gives the rest a placeholder.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Objects made since the last Fill; Fill reads their scripts and then empties this list, so
	/// each scene's Fill touches only its own objects.
	/// </summary>
	static readonly List<GameObject> made = new List<GameObject>();

	/// <summary>A new start of the app: nothing saved, nothing loaded.</summary>
	public static void Reset()
	{
		Host.Reset();
		Host.RegisterScene(0, Menu);
		Host.RegisterScene(1, Level);
	}

	/// <summary>Loads a scene and runs its first frame.</summary>
	public static void Open(int scene)
	{
		Host.LoadScene(scene);
		Host.Frame();
	}

	static GameObject Make(string name, Transform parent = null, bool active = true)
	{
		// Unlike a bare Child, the object is recorded so that Fill fills its scripts' fields.
		var go = Child(name, parent);
		go.SetActive(active);
		made.Add(go);
		return go;
	}

	// A child stands where its parent stands, as in a prefab.
	static GameObject Child(string name, Transform parent)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	static GameObject Place(GameObject go, float x, float y, float z)
	{
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	static void Menu()
	{
		GameObject menu = Make("MainMenu");
		menu.AddComponent<AudioSource>();
		MainMenu main = menu.AddComponent<MainMenu>();
		// Set before Fill, so Fill leaves this array alone: it holds the 30 inactive buttons built
		// here, each with Locked and a Score holding three star images.
		main.Level_Buttons = new GameObject[30];
		for (int i = 0; i < 30; i++)
		{
			GameObject button = main.Level_Buttons[i] = Make("Level_Buttons[" + i + "]", menu.transform, false);
			button.AddComponent<Button>();
			Make("Locked", button.transform);
			GameObject score = Make("Score", button.transform);
			for (int j = 1; j <= 3; j++) Make("Star" + j, score.transform).AddComponent<Image>();
		}
		main.Shop = Make("Shop", menu.transform, false);
		shop store = main.Shop.AddComponent<shop>();
		Make("RemoveAdds");
		Make("AllAds").AddComponent<AllAds>();
		Make("NotificationsExample").AddComponent<NotificationsExample>();
		// The pack address is set here because Fill gives only objects, texts, images, sliders,
		// clips and textures, never a string.
		Make("CachingLoadExample").AddComponent<CachingLoadExample>().BundleURL = PacksURL();
		Fill();
		// main.Menu was null until Fill made it an inactive placeholder, so showing it, and the
		// shop's buy buttons and weapon pages below, has to come after Fill.
		main.Menu.SetActive(true);
		foreach (GameObject buy in store.Weapon_BuyBtn) buy.SetActive(true);
		foreach (GameObject page in store.Weapons) Make("Buy", page.transform);
		store.Loading_Circle.AddComponent<RectTransform>();
	}

	// The blank pack files in stubs/packs/ stand for the server that hands out the level packs.
	static string PacksURL()
	{
		// Walks up from the program's folder, parent by parent, and returns the first stubs/packs
		// folder it finds as a file URL ending in a slash, since CachingLoadExample appends only
		// the pack's file name.
		for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
		{
			string packs = Path.Combine(dir.FullName, "stubs", "packs");
			if (Directory.Exists(packs)) return "file://" + packs + "/";
		}
		// No such folder up to the root: the URL falls back to a path relative to the working
		// directory.
		return "file://stubs/packs/";
	}

	static void Level()
	{
		// Prefab templates stay out of the scene and are never awakened, but they are made through
		// Make, so Fill still gives their scripts placeholders.
		GameObject bullet = Host.Prefab(Make("Bullet"));
		bullet.AddComponent<Bullet>();
		GameObject explosion = Host.Prefab(Make("Explosion"));
		explosion.AddComponent<vp_Explosion>();
		explosion.AddComponent<UnityStandardAssets.Effects.ExplosionPhysicsForce>();
		GameObject shell = Host.Prefab(Make("Tank_Bullet"));
		shell.AddComponent<BoxCollider>().enabled = false;
		// Set before Fill, so the shell's explosion is this prefab and not a placeholder; the
		// shell's collider starts disabled, and Host.Collide skips any pair with a disabled
		// collider.
		shell.AddComponent<Tank_Bullet>().Explosion = explosion;

		GameObject player = Make("Player");
		player.AddComponent<vp_FPPlayerEventHandler>();
		player.AddComponent<vp_FPInput>();
		vp_PlayerInventory inventory = player.AddComponent<vp_PlayerInventory>();
		// Nine unit banks with IDs 0 to 8 and seven internal ones with IDs 0 to 6, all starting
		// with no units.
		for (int i = 0; i <= 8; i++) inventory.UnitBankInstances.Add(new vp_UnitBankInstance(i));
		for (int i = 0; i <= 6; i++) inventory.m_InternalUnitBanks.Add(new vp_UnitBankInstance(i));
		player.AddComponent<vp_SimpleHUD>();
		player.AddComponent<vp_SimpleCrosshair>();
		player.AddComponent<PlayerController>();
		Make("PlayerBody", player.transform);
		// PlayerBody_High sits 1.6 above the player; the other two children stand at the player's
		// own position.
		Place(Make("PlayerBody_High", player.transform), 0, 1.6f, 0);
		Make("Gun_Pos", player.transform);

		Game_Manager manager = Make("Game_Manager").AddComponent<Game_Manager>();
		// Thirty spawn points one unit apart along x, so Spawn_Points[7] stands at (7, 0, 0).
		manager.Spawn_Points = Enumerable.Range(0, 30).Select(i => Place(Make("Spawn_Points[" + i + "]"), i, 0, 0)).ToArray();
		// Five starting groups, all inactive; only group 0 gets soldiers, one of each type from 0
		// to 4.
		manager.Start_Enemies = Enumerable.Range(0, 5).Select(i => Make("Start_Enemies[" + i + "]", null, false)).ToArray();
		for (int type = 0; type <= 4; type++) Soldier(manager.Start_Enemies[0].transform, type, bullet);
		// Set by hand so these arrays hold two and five textures instead of Fill's thirty.
		manager.Head = new[] { new Texture { name = "Head0" }, new Texture { name = "Head1" } };
		manager.Body = Enumerable.Range(0, 5).Select(i => new Texture { name = "Body" + i }).ToArray();

		GameObject ui = Make("UI_Manager");
		ui.AddComponent<AudioSource>();
		UI_Manager screens = ui.AddComponent<UI_Manager>();
		screens.DarkScreen = Make("DarkScreen", ui.transform, false);
		screens.DarkScreen.AddComponent<Image>();
		Make("All Missions", ui.transform);
		Make("UpGrades").AddComponent<UpGrades>();
		Make("Level Design 1");
		Make("Timers");

		GameObject tank = Place(Make("T-90"), 10, 0, 60);
		tank.tag = "EnemyBody";
		tank.AddComponent<NavMeshAgent>();
		tank.AddComponent<Animation>();
		tank.AddComponent<AudioSource>();
		TankController tanks = tank.AddComponent<TankController>();
		tanks.TankBullet = shell;
		tanks.Mg_Bullet = bullet;
		tanks.StandBy_Position = Place(Make("StandBy_Position"), 10, 0, 50);

		GameObject heli = Place(Make("Heli"), -10, 30, 120);
		heli.tag = "EnemyBody";
		heli.AddComponent<AudioSource>();
		Heli flight = heli.AddComponent<Heli>();
		flight.HeliBullet = bullet;
		flight.HeliMissile = shell;
		flight.Destination = Place(Make("Destination"), -10, 20, 60);

		GameObject drum = Place(Make("OilDrum"), 0, 0, 18);
		drum.AddComponent<MeshRenderer>();
		drum.AddComponent<OilDrum_Explosion>();
		Fill();
		// These four are Fill's placeholders and so stay inactive until this line turns them on.
		foreach (GameObject shown in new[] { manager.Player_Controller, screens.InGameGUI, screens.InGame_Gui, screens.Tutorial_Image }) shown.SetActive(true);
	}

	// A soldier of the first starting group: type and destination are the same number.
	static void Soldier(Transform group, int type, GameObject bullet)
	{
		// Soldiers stand two units apart at z 20: type 0 at x -4, type 4 at x 4. Each one's
		// Des_Pos has the same x, at z 0 for type 0 and z 12 for the others.
		GameObject soldier = Place(Make("Enemy", group), -4 + 2 * type, 0, 20);
		soldier.tag = "EnemyBody";
		soldier.AddComponent<Animator>();
		soldier.AddComponent<NavMeshAgent>();
		soldier.AddComponent<BoxCollider>();
		soldier.AddComponent<AudioSource>();
		Enemy_Controller enemy = soldier.AddComponent<Enemy_Controller>();
		enemy.EnemyType = type;
		enemy.EnemyDestination = type;
		// Only type 0 patrols.
		enemy.PatrolingEnemy = type == 0;
		enemy.Bullet = bullet;
		enemy.Des_Pos = Place(Make("Des_Pos"), -4 + 2 * type, 0, type == 0 ? 0 : 12);
		// Five weapon slots, each an inactive child with a Nosel under it.
		enemy.EnemyWeapon = new GameObject[5];
		for (int w = 0; w <= 4; w++)
		{
			enemy.EnemyWeapon[w] = Make("EnemyWeapon[" + w + "]", soldier.transform, false);
			Make("Nosel", enemy.EnemyWeapon[w].transform);
		}
		Make("MuzzleFlash", soldier.transform).tag = "Enemy_MuzzleFlash";
		enemy.Model = Painted(Make("Model", soldier.transform));
		enemy.DeadBody = Make("DeadBody", soldier.transform, false);
		enemy.DeadBody.AddComponent<Rigidbody>();
		enemy.DeadBody.AddComponent<DeadBody_Force>().Enemy = soldier;
		enemy.DeadModel = Painted(Make("DeadModel", enemy.DeadBody.transform));
	}

	static GameObject Painted(GameObject model)
	{
		// Each model gets three blank materials.
		model.AddComponent<MeshRenderer>().materials = new[] { new Material(), new Material(), new Material() };
		return model;
	}

	/// <summary>
	/// Gives every public field left unset a blank placeholder: an inactive child object (30 of
	/// them for an array), a text, image or slider on one, a sound clip or a texture.
	/// </summary>
	static void Fill()
	{
		foreach (MonoBehaviour script in made.SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList())
			foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				// An array field is judged by its element type, so GameObject[] qualifies. A field
				// that already holds anything, even an empty array, is skipped, which is how
				// values set by hand survive Fill.
				Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
				if (field.GetValue(script) != null || !new[] { typeof(GameObject), typeof(Text), typeof(Image), typeof(Slider), typeof(AudioClip), typeof(Texture) }.Contains(type)) continue;
				if (!field.FieldType.IsArray)
				{
					// A single field gets one placeholder named after the field and parented to
					// the script's object.
					field.SetValue(script, Placeholder(type, field.Name, script.transform));
					continue;
				}
				// An array gets 30 entries named after the field, Weapons[0] to Weapons[29] for a
				// field named Weapons.
				Array array = Array.CreateInstance(type, 30);
				for (int i = 0; i < 30; i++) array.SetValue(Placeholder(type, field.Name + "[" + i + "]", script.transform), i);
				field.SetValue(script, array);
			}
		// Emptied so that the next scene's Fill doesn't revisit these objects.
		made.Clear();
	}

	static object Placeholder(Type type, string name, Transform owner)
	{
		// AudioClip and Texture derive from Object rather than Component, so they are made bare
		// and named, and no object is placed in the scene for them.
		if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject))
		{
			var asset = (UnityEngine.Object)Activator.CreateInstance(type);
			asset.name = name;
			return asset;
		}
		GameObject go = Child(name, owner);
		go.SetActive(false);
		// The component type is known only at run time, so AddComponent is closed over it by
		// reflection; the component sits on a new inactive child named after the field.
		return type == typeof(GameObject) ? (object)go : typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
	}
}
