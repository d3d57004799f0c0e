// The start: plays Unity's part with the stand-in's Engine. It builds the scene as a scene load
// would, then plays a short session of clicks and frames. What it prints comes from the game.
using System;
using DigThroughHistory.Digging;
using static DigThroughHistory.Events.GlobalEventsManager;
using DigThroughHistory.Input;
using DigThroughHistory.StateManagement;
using Foundation.Grids.Hexagonal;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// These print each global event, and they are subscribed before any scene object exists, so
// nothing raised later is missed.
GlobalEvents.OnDigSiteChosen += (sender, site) => Console.WriteLine($"Dig site chosen: {site.name}");
GlobalEvents.OnNewStateEntered += (sender, state) => Console.WriteLine($"New state entered: {state.GetType().Name}");
GlobalEvents.OnFocusWorkbench += (sender, target) => Console.WriteLine($"Workbench focused: {target.name}");
GlobalEvents.OnFinishState += (sender, _) => Console.WriteLine("Finish state");

// Prefabs are assets, not in the scene: they sit under an inactive holder and never run.
GameObject assets = Make("Assets");

// Make leaves these roots inactive, so the components added below do not run Awake until the roots
// are activated together.
GameObject mainCamera = Make("Main Camera"), manager = Make("Game State Manager"), workbench = Make("Workbench");
mainCamera.AddComponent<Camera>();
manager.AddComponent<GameStateManager>();
workbench.AddComponent<Workbench>();

Tool shovel = MakeTool(0.5f, 0.25f);
Tool brush = MakeTool(0.25f, 0.75f);

GameObject site = Make("Dig Site");
DigSite digSite = site.AddComponent<DigSite>();
// Sand and Skull are children of Rock, which is a child of Dig Site. Activating Dig Site refreshes
// its own components before its children's, so DigSite's Awake initialises them before their own
// Awake methods run.
GameObject rock = Make("Rock", site.transform);
Obstacle rockObstacle = rock.AddComponent<Obstacle>();
GameObject sand = Make("Sand", rock.transform);
Obstacle sandObstacle = sand.AddComponent<Obstacle>();
// Sand's _tool is the shovel. The session below clicks Sand with the brush and then with the
// shovel, and prints whether it is still active after each click.
Engine.Set(sandObstacle, "_tool", shovel);
GameObject skull = Make("Skull", rock.transform);
Geode geode = skull.AddComponent<Geode>();
Wire(rock, () => digSite.Dig(rockObstacle));
Wire(sand, () => digSite.Dig(sandObstacle));
Wire(skull, () => digSite.PickUp(geode));

GameObject markerObject = Make("Dig Site Marker");
DigSiteMarker marker = markerObject.AddComponent<DigSiteMarker>();
markerObject.AddComponent<Collider>();
Engine.Set(marker, "_digSite", digSite);
Wire(markerObject, marker.OnClick);

GameObject sparks = Make("Sparks", assets.transform);
GameObject tappableObject = Make("Tappable Geode");
TappableGeode tappable = tappableObject.AddComponent<TappableGeode>();
Sprite[] sprites = { new Sprite { name = "Whole" }, new Sprite { name = "Cracked" }, new Sprite { name = "Broken" }, new Sprite { name = "Open" } };
// Engine.Set writes private fields by name, as a scene load would. If a name is misspelt, GetField
// returns null and SetValue throws.
Engine.Set(tappable, "_tapsNeeded", 8);
Engine.Set(tappable, "_geodeCrackedSprites", sprites);
Engine.Set(tappable, "_particleSystem", sparks.AddComponent<ParticleSystem>());
Wire(tappableObject, tappable.Tap);

// The tile prefab sits under the inactive Assets holder, so it never wakes. Its own activeSelf is
// true, and Instantiate copies that value to each clone.
HexagonTile tilePrefab = Make("Tile", assets.transform).AddComponent<HexagonTile>();

// Activation runs Awake and OnEnable for each root in this order, after all of its fields have
// been set.
foreach (GameObject root in new[] { mainCamera, manager, workbench, site, markerObject, tappableObject })
{
    root.SetActive(true);
}
digSite.GeodeFound += (sender, found) => Console.WriteLine($"Geode found: {found.name} ({found.Type})");

// The skull is clicked once before any tool is chosen and once after the shovel, with a marker
// click before and after the digging.
Engine.Click(markerObject, new Vector2(10, 10));
Engine.Click(skull, new Vector2(20, 10));
// Run(0.2f) steps two frames of 0.1 seconds each.
Run(0.2f);
SelectTool(brush);
Engine.Click(sand, new Vector2(20, 10));
Console.WriteLine($"Sand after the brush: active {sandObstacle.Active}");
SelectTool(shovel);
Engine.Click(sand, new Vector2(20, 10));
Console.WriteLine($"Sand after the shovel: active {sandObstacle.Active}");
Engine.Click(skull, new Vector2(20, 10));
Engine.Click(markerObject, new Vector2(10, 10));

// Tapping repeats until the image shows the last sprite, "Open", and two frames run after each
// tap.
Image image = tappable.GetComponent<Image>();
while (image.sprite != sprites[^1])
{
    Engine.Click(tappableObject, new Vector2(100, 50));
    Console.WriteLine($"Tap: {image.sprite.name}");
    Run(0.2f);
}
Run(3);

// The board is created active and has no parent, so tiles instantiated under it wake at once.
Transform board = new GameObject("Board").transform;
HexagonalGrid grid = HexagonalGrid.Instantiate(2, board, tilePrefab);
HexagonTile[] tiles = board.GetComponentsInChildren<HexagonTile>();
HexagonTile centre = grid.Hexagons.Find(hexagon => hexagon.ToVector3Int() == new Vector3Int(0, 0, 0)).HexagonTile;
// (1, -1, 0) is entry 0 of HexagonalDirections, the origin's neighbour in that direction.
HexagonTile east = grid.Hexagons.Find(hexagon => hexagon.ToVector3Int() == new Vector3Int(1, -1, 0)).HexagonTile;
Console.WriteLine($"{tiles.Length} tiles; from the centre to {east.transform.position}: direction {centre.GetDirectionFromTile(east)}");

// Each root is made inactive, as a scene load does, and activated once its fields are set.
GameObject Make(string name, Transform parent = null)
{
    var gameObject = new GameObject(name);
    gameObject.transform.SetParent(parent);
    // A child stays active itself but wakes only once every ancestor is active, which never
    // happens under Assets.
    gameObject.SetActive(parent != null);
    return gameObject;
}

Tool MakeTool(float hotSpotX, float hotSpotY)
{
    var tool = new Tool();
    Engine.Set(tool, "_mouseCursorTexture", new Texture2D(64, 64));
    Engine.Set(tool, "_hotSpotOffsetX", hotSpotX);
    Engine.Set(tool, "_hotSpotOffsetY", hotSpotY);
    return tool;
}

// The inspector's wiring of a click.
void Wire(GameObject target, UnityAction action)
{
    var onClick = new UnityEvent();
    onClick.AddListener(action);
    // A new UnityEvent replaces any earlier one, so wiring an object twice keeps only the last
    // action.
    Engine.Set(target.GetComponent<MouseHandler>() ?? target.AddComponent<MouseHandler>(), "_onClick", onClick);
}

void SelectTool(Tool tool)
{
    digSite.SelectTool(tool);
    Console.WriteLine($"Cursor hotspot: {Cursor.hotspot}");
}

void Run(float seconds)
{
    // The loop steps seconds * 10 frames of 0.1 seconds each; for example, Run(3) steps thirty
    // frames.
    for (int frame = 0; frame < seconds * 10; frame++)
    {
        Engine.Step(0.1f);
    }
}
