// The start: does the engine's part. It builds each level in code (Unity's scenes are not written), with blank
// placeholder art, runs frames with the keys and clicks read from standard input, and prints what moved.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program {
	/// <summary>
	/// Holds the line Show last printed for each object, so an object is printed again only when
	/// its position or angle changes.
	/// </summary>
	static Dictionary<GameObject, string> shown = new Dictionary<GameObject, string>();

	/// <summary>
	/// Each input line is either "click &lt;text&gt;", which makes GUI.Button with that text return
	/// true for one frame, or "&lt;count&gt; &lt;keys...&gt;", which holds the named keys for count
	/// frames. After every line, empty ones included since Show is the loop's step, the objects
	/// that moved are printed. When input ends, the objects of the last level stay in
	/// Engine.objects.
	/// </summary>
	public static void Main() {
		Engine.levels["Quamerel"] = () => Make("quamerel", "Untagged", 0, 0, typeof(QuamerelScript), typeof(AudioSource));
		Engine.levels["MainMenu"] = () => Make("menu", "Untagged", 0, 0, typeof(StartGame), typeof(AudioSource))
			.GetComponent<StartGame>().listMusique = Arts<AudioClip>("listMusique", 2);
		Engine.levels["GameScene"] = GameScene;
		Engine.levels["EndScene"] = () => Make("end", "Untagged", 0, 0, typeof(EndScript));
		Application.LoadLevel("Quamerel");
		for (string line; (line = Console.ReadLine()) != null; Show()) {
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			if (words[0] == "click") {
				// Substring(6) drops "click " after Trim, so "click Ok" clicks the button labelled
				// "Ok"; clicked is cleared right after that one frame.
				Engine.clicked = line.Trim().Substring(6);
				Engine.Frame();
				Engine.clicked = null;
				continue;
			}
			// The words after the count must be KeyCode names spelled as declared, since this
			// Enum.Parse is case-sensitive; "10 UpArrow" holds UpArrow for ten frames.
			Engine.keys = words.Skip(1).Select(Enum.Parse<KeyCode>).ToHashSet();
			for (int n = int.Parse(words[0]); n > 0; n--) Engine.Frame();
			// Engine.held still has the last frame's keys, so a key named again on the next line
			// counts as still held there, not as pressed anew.
			Engine.keys.Clear();
		}
	}

	/// <summary>
	/// Positions are world units with the fish at the origin: souvenir i at (0, 3i), button i at
	/// (3, 3i) and its door at (6, 3i); the fish's private fields get their objects through Set.
	/// </summary>
	static void GameScene() {
		var fish = Make("fish", "Player", 0, 0, typeof(FishScript), typeof(GraviteScript), typeof(Animator), typeof(AudioSource), typeof(Rigidbody2D));
		var f = fish.GetComponent<FishScript>();
		f.anim = fish.GetComponent<Animator>();
		f.turnSpeed = 10;
		f.listMusique = Arts<AudioClip>("listMusique", 4);
		f.listMusiqueNiveau3 = Arts<AudioClip>("listMusiqueNiveau3", 2);
		f.souvenir_image = Arts<Texture>("souvenir_image", 3);
		f.sprites = Arts<Sprite>("sprites", 1);
		fish.GetComponent<Rigidbody2D>().drag = 5;
		// Eight colliders, only the first enabled at the start; Engine's trigger pass skips
		// disabled colliders, so only the enabled one touches anything.
		var colliders = Enumerable.Range(0, 8).Select(i => fish.AddComponent<Collider2D>()).ToArray();
		foreach (var c in colliders.Skip(1)) c.enabled = false;
		Set(f, "colliders", colliders);
		Make("camera", "Untagged", 0, 0, typeof(CameraController));

		Make("checkpoint", "checkpoint", -3, 0, typeof(checkpoint), typeof(Renderer), typeof(Collider2D));
		Make("obstacle", "obstacle", 0, -3, typeof(Collider2D));
		for (int i = 1; i <= 4; i++) Make("souvenir" + i, "souvenir", 0, 3 * i, typeof(Collider2D));
		for (int i = 1; i <= 3; i++) {
			Set(f, "button" + i, Make("button" + i, "button" + i, 3, 3 * i, typeof(SpriteRenderer), typeof(Animator), typeof(Collider2D)));
			Set(f, "porte" + i, Make("porte" + i, "Untagged", 6, 3 * i, typeof(DoorScript), typeof(Animator)));
		}
		var vent = Make("vent", "vent", -6, 0, typeof(VentController), typeof(Renderer), typeof(Collider2D));
		vent.transform.rotation = Quaternion.Euler(0, 0, 180);
		vent.GetComponent<VentController>().sens = 1;
		Make("pirahnna", "pirahnna", 3, 12, typeof(Animator), typeof(Collider2D));

		Enemy(Make("phantom", "phantom", 9, 0, typeof(EnemyFantomeController), typeof(Collider2D)), 2,
			Make("aggroPhantom", "Untagged", 0, 0, typeof(AggroPhantom), typeof(AudioSource), typeof(Collider2D)), 3);
		Enemy(Make("crabe", "obstacle", 6, -6, typeof(EnemyFantomeController), typeof(CrabeScript), typeof(Collider2D)), 1,
			Make("aggroCrabe", "Untagged", 0, 0, typeof(AggroCrabe), typeof(Collider2D)), 2);
		var eclairs = Make("eclairs", "Untagged", -12, 6, typeof(EclairListController));
		eclairs.GetComponent<EclairListController>().nbEclairs = 3;
		// Make places each lightning at (9 - 3i, 3i - 3) while it has no parent, and the stub
		// Transform keeps that as its local offset. Once Child parents it, its position is the
		// parent's plus that offset: eclair1 ends at (-6, 6), eclair2 at (-9, 9), eclair3 at (-12,
		// 12).
		Set(eclairs.GetComponent<EclairListController>(), "eclairs", Enumerable.Range(1, 3).Select(i =>
			Child(eclairs, Make("eclair" + i, "eclair", 9 - 3 * i, 3 * i - 3, typeof(EclairController), typeof(Collider2D), typeof(Animator)))).ToArray());
		var trouNoir = Make("trouNoir", "trouNoir", 0, 0, typeof(GestionTrouNoir), typeof(Rigidbody2D), typeof(Collider2D), typeof(Renderer));
		trouNoir.renderer.bounds.size = new Vector3(1, 1, 0);
		// Taken out of Engine.objects, the black hole gets no messages, touches nothing and is not
		// printed; only the clones Instantiate makes act.
		Engine.Prefab(trouNoir);
		var generateur = Make("generateur", "Untagged", 12, 12, typeof(GenerateurTrouNoirScript)).GetComponent<GenerateurTrouNoirScript>();
		// Component.transform is read-only, so this fills the script's own transform member with
		// the object's transform.
		generateur.transform = generateur.gameObject.transform;
		generateur.trouPrefab = trouNoir;
		var pouple = Make("pouple", "obstacle", -6, -12, typeof(PoupleController), typeof(Collider2D));
		pouple.transform.rotation = Quaternion.Euler(0, 0, 90);
		pouple.GetComponent<PoupleController>().distance = 2;
		pouple.GetComponent<PoupleController>().vitesse = 1;
		// The zone reaches 2 units, so with the fish's 0.5 they touch when their centres are under
		// 2.5 apart.
		Make("son", "Untagged", -6, -6, typeof(SonScript), typeof(AudioSource), typeof(Collider2D)).collider2D.radius = 2;
	}

	// a chaser with its speed, and its aggro zone as its child
	static void Enemy(GameObject enemy, float speed, GameObject zone, float radius) {
		enemy.GetComponent<EnemyFantomeController>().speed = speed;
		enemy.GetComponent<EnemyFantomeController>().turnSpeed = 5;
		// Each zone is made at (0, 0), so as a child it sits on its enemy and follows it; the
		// radius, 3 for the phantom and 2 for the crab, sets how near the fish must come.
		Child(enemy, zone).collider2D.radius = radius;
	}

	static GameObject Child(GameObject parent, GameObject child) {
		child.transform.parent = parent.transform;
		return child;
	}

	// an object of the level, with its components and their placeholder art named after their fields
	static GameObject Make(string name, string tag, float x, float y, params Type[] types) {
		// Components are added by reflection because AddComponent is generic and the types arrive
		// as values; the constructor has already put the object in Engine.objects.
		var o = new GameObject(name) { tag = tag };
		o.transform.position = new Vector3(x, y, 0);
		foreach (var t in types) {
			var c = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(t).Invoke(o, null);
			// Only public fields still null whose type is exactly AudioClip, Texture or Sprite get
			// a blank named after the field, so a field QuamerelSound gives the line "play
			// QuamerelSound"; array fields are left to Arts.
			foreach (var field in t.GetFields())
				if (field.GetValue(c) == null && new[] { typeof(AudioClip), typeof(Texture), typeof(Sprite) }.Contains(field.FieldType))
					field.SetValue(c, Art((Object)Activator.CreateInstance(field.FieldType), field.Name));
		}
		return o;
	}

	/// <summary>
	/// For example, Arts&lt;AudioClip&gt;("listMusique", 2) gives two blank clips named
	/// listMusique[0] and listMusique[1].
	/// </summary>
	static T[] Arts<T>(string field, int count) where T : Object, new() =>
		Enumerable.Range(0, count).Select(i => Art(new T(), field + "[" + i + "]")).ToArray();

	static T Art<T>(T art, string name) where T : Object {
		art.name = name;
		// Every blank clip lasts 3 seconds, so an AudioSource playing it reports isPlaying for 150
		// frames of 0.02 s.
		if (art is AudioClip clip) clip.length = 3;
		return art;
	}

	// a private [SerializeField] field, set as Unity's loader sets it
	static void Set(object component, string field, object value) =>
		component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(component, value);

	static void Show() {
		foreach (var o in Engine.objects) {
			var p = o.transform.position;
			var d = o.transform.rotation * new Vector3(1, 0, 0);
			// The angle is the direction of the object's x axis after its rotation, rounded to
			// whole degrees, so Euler(0, 0, 90) prints 90 and no rotation prints 0.
			var line = $"{o.name} {p.x:F2} {p.y:F2} {(int)Math.Round(Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg)}";
			if (shown.GetValueOrDefault(o) != line) Console.WriteLine(shown[o] = line);
		}
	}
}
