/*
 * Exercises the dig-site flow in one small scene. Clicks on obstacles go to DigSite.Dig, a click
 * on the skull goes to DigSite.PickUp, and a click on the marker goes to DigSiteMarker.OnClick,
 * with the selected tool deciding what a click can remove. The tests check the cursor set-up, the
 * covering order, the timed slicing of the vase, the GeodeFound event, and the global events that
 * link the marker, the chosen site and the workbench state. Each test gets a fresh scene from the
 * constructor.
 */
using System.Collections.Generic;
using DigThroughHistory.Digging;
using static DigThroughHistory.Events.GlobalEventsManager;
using DigThroughHistory.Prefab;
using DigThroughHistory.StateManagement;
using UnityEngine;
using Xunit;

/// <summary>A site: sand covers the rock, a pebble the sand; the skull is in the rock; a pre-cut vase.</summary>
public class DiggingTests : Scene
{
    private readonly Tool _shovel = new Tool(), _brush = new Tool();
    private readonly DigSite _digSite;
    private readonly Obstacle _rock, _sand, _pebble, _vase;
    private readonly Geode _skull;
    private readonly DigSiteMarker _marker;
    private readonly Transform _workbench, _piece;

    /// <summary>
    /// Builds Site &gt; Rock &gt; (Sand &gt; Pebble, Skull) and Site &gt; Vase &gt; Piece. Rock
    /// takes the brush and the other obstacles take the shovel, whose hotspot offsets apply to a 64
    /// by 64 cursor texture.
    /// </summary>
    public DiggingTests()
    {
        Engine.Set(_shovel, "_mouseCursorTexture", new Texture2D(64, 64));
        Engine.Set(_brush, "_mouseCursorTexture", new Texture2D(64, 64));
        Engine.Set(_shovel, "_hotSpotOffsetX", 0.5f);
        Engine.Set(_shovel, "_hotSpotOffsetY", 0.25f);
        GameObject site = Make("Site"), markerObject = Make("Marker"), manager = Make("Manager"), workbench = Make("Workbench");
        _digSite = Add<DigSite>(site);
        _rock = Add<Obstacle>(Make("Rock", site.transform), "_tool", _brush);
        _sand = Add<Obstacle>(Make("Sand", _rock.transform), "_tool", _shovel);
        _pebble = Add<Obstacle>(Make("Pebble", _sand.transform), "_tool", _shovel);
        _skull = Add<Geode>(Make("Skull", _rock.transform));
        _vase = Add<Obstacle>(Make("Vase", site.transform), "_tool", _shovel);
        _piece = Make("Piece", _vase.transform).transform;
        _piece.localPosition = new Vector3(1, 0, -2);
        Add<Slice>(_vase.gameObject, "_pieces", new[] { _piece });
        // Each iteration gets its own obstacle variable, so every wired lambda digs the obstacle
        // it was made for.
        foreach (Obstacle obstacle in new[] { _rock, _sand, _pebble, _vase })
        {
            Wire(obstacle.gameObject, () => _digSite.Dig(obstacle));
        }
        Wire(_skull.gameObject, () => _digSite.PickUp(_skull));
        _marker = Add<DigSiteMarker>(markerObject, "_digSite", _digSite);
        Add<Collider>(markerObject);
        Wire(markerObject, _marker.OnClick);
        Add<GameStateManager>(manager);
        _workbench = Add<Workbench>(workbench).transform;
        foreach (GameObject root in new[] { site, markerObject, manager, workbench })
        {
            root.SetActive(true);
        }
    }

    /// <summary>
    /// The pebble goes before the sand because it lies on the sand; the obstacle test expects both
    /// gone afterwards.
    /// </summary>
    private void Uncover()
    {
        _digSite.SelectTool(_shovel);
        Engine.Click(_pebble.gameObject, default);
        Engine.Click(_sand.gameObject, default);
    }

    [Fact]
    public void MarkerChoosesItsSiteUntilTheGeodeIsFound()
    {
        var chosen = new List<object>();
        // Sender and site are recorded as a pair, so two entries mean exactly one event.
        GlobalEvents.OnDigSiteChosen += (sender, site) => chosen.AddRange(new object[] { sender, site });
        Engine.Click(_marker.gameObject, default);
        Assert.Equal(new object[] { _marker, _digSite }, chosen);

        Uncover();
        Engine.Click(_skull.gameObject, default);
        // Once the geode is found, a second marker click raises no event, and the marker's
        // collider is expected to be off.
        Engine.Click(_marker.gameObject, default);
        Assert.Equal(2, chosen.Count);
        Assert.False(_marker.GetComponent<Collider>().enabled);
    }

    [Fact]
    public void SelectToolSetsTheCursorAtTheHotspotInPixels()
    {
        _digSite.SelectTool(_shovel);
        Assert.Same(_shovel.MouseCursorTexture, Cursor.texture);
        // 64 × 0.5 = 32 and 64 × 0.25 = 16, so the offsets are taken as fractions of the 64-pixel
        // texture.
        Assert.Equal(new Vector2(32, 16), Cursor.hotspot);
    }

    [Fact]
    public void OnlyTheRightToolRemovesAnUncoveredObstacleAndASlicedOneStaysActive()
    {
        // The brush is the wrong tool for the pebble, so the click leaves it in place.
        _digSite.SelectTool(_brush);
        Engine.Click(_pebble.gameObject, default);
        Assert.True(_pebble.Active && _pebble.gameObject.activeSelf);

        Uncover();
        Assert.False(_pebble.Active || _pebble.gameObject.activeSelf || _sand.Active || _sand.gameObject.activeSelf);

        // The vase has a Slice, so digging it runs over time. At 0.5 s the piece still shows. At 1
        // s the piece, set at local (1, 0, -2), sits at world (2, 0, -4) and is hidden, and the
        // vase is no longer Active although its object stays active.
        Engine.Click(_vase.gameObject, default);
        Run(0.5f);
        Assert.True(_piece.gameObject.activeSelf);
        Run(0.5f);
        Assert.Equal(new Vector3(2, 0, -4), _piece.position);
        Assert.False(_vase.Active || _piece.gameObject.activeSelf);
        Assert.True(_vase.gameObject.activeSelf);
    }

    [Fact]
    public void CoveredObstacleIsNotDugAndOnlyItsDirectCoverCallsAttention()
    {
        // The brush fits the rock, but the rock is still under the sand, so it stays Active.
        _digSite.SelectTool(_brush);
        Engine.Click(_rock.gameObject, default);
        Assert.True(_rock.Active);
        Run(0.25f);
        Assert.NotEqual(Vector3.zero, _sand.transform.position);
        // This checks local position because the pebble moves in world space with its parent sand;
        // zero here means only the direct cover is animated.
        Assert.Equal(Vector3.zero, _pebble.transform.localPosition);
        // By 3.25 s the sand is expected back at its rest position.
        Run(3);
        Assert.Equal(Vector3.zero, _sand.transform.position);
    }

    [Fact]
    public void GeodeIsFoundOnlyOnceItsObstacleIsUncovered()
    {
        var found = new List<Geode>();
        _digSite.GeodeFound += (sender, geode) => found.Add(geode);
        // While the skull is covered, picking it up finds nothing and moves the sand instead.
        Engine.Click(_skull.gameObject, default);
        Run(0.25f);
        Assert.Empty(found);
        Assert.NotEqual(Vector3.zero, _sand.transform.position);

        Uncover();
        Engine.Click(_skull.gameObject, default);
        Assert.Equal(new[] { _skull }, found);
    }

    private class LaterState : ShowWorkbenchState
    {
    }

    [Fact]
    public void GeodeFoundAtTheChosenSiteFocusesTheWorkbench()
    {
        var states = new List<BaseGameState>();
        var focused = new List<Transform>();
        GlobalEvents.OnNewStateEntered += (sender, state) => states.Add(state);
        GlobalEvents.OnFocusWorkbench += (sender, target) => focused.Add(target);
        Engine.Click(_marker.gameObject, default);
        // Another site now counts as chosen, so finding the skull at this one must enter no state.
        GlobalEvents.InvokeOnDigSiteChosen(this, Add<DigSite>(new GameObject("Other Site")));
        Uncover();
        Engine.Click(_skull.gameObject, default);
        Assert.Empty(states);

        // Choosing this site again makes the same skull pick-up enter exactly one
        // ShowWorkbenchState and focus the workbench transform.
        GlobalEvents.InvokeOnDigSiteChosen(this, _digSite);
        Engine.Click(_skull.gameObject, default);
        Assert.IsType<ShowWorkbenchState>(Assert.Single(states));
        Assert.Same(_workbench, Assert.Single(focused));
        // Entering a later state, even one derived from ShowWorkbenchState, must not focus the
        // workbench a second time.
        GlobalEvents.InvokeOnNewStateEntered(this, new LaterState());
        Assert.Single(focused);
    }
}
