/*
 * Covers the map and mission screens and small UI helpers: map sliding and page markers, mission
 * list marks and stars, layer turning, page sliders, tabs, opening and closing layers, and
 * self-removing panels. Each component is built with Add, wired through its public fields, then
 * driven by Host.Click, direct calls and Host.Step, and movement is checked after set step counts.
 * Those counts imply per-step speeds, so changing a speed or distance in game code moves the step
 * numbers these tests wait for.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapTests : SceneTest
{
	/// <summary>
	/// Arrows reuse the Maps and Fronts objects if they already exist, so both arrows move the same
	/// panels.
	/// </summary>
	static MapMove Arrow(string name, MapMove.Forword way)
	{
		var m = Add<MapMove>(name);
		(m.forword, m.mapsPanel, m.mapsFrontPanel) = (way, GameObject.Find("Maps") ?? Obj("Maps"), GameObject.Find("Fronts") ?? Obj("Fronts"));
		return m;
	}

	/// <summary>
	/// Gives the arrows one shared page marker object, named Marker.
	/// </summary>
	static void Pages(params MapMove[] arrows)
	{
		var pages = Add<MapPage>("Pages");
		pages.pageThis = Obj("Marker");
		foreach (MapMove m in arrows) m.mapPagePanel = pages.gameObject;
	}

	[Fact]
	public void TheMapScreenOpensOnTheLastUnlockedMapAndSlidesBetweenMaps()
	{
		Set(("mapCan", 2));
		MapMove left = Arrow("Left", MapMove.Forword.left), right = Arrow("Right", MapMove.Forword.right);
		Pages(left, right);
		Add<MapLuck>("Lock2").mapId = 2;
		Add<MapLuck>("Lock3").mapId = 3;
		Host.Step();
		// With mapCan 2 the screen opens on map 2, and both panels sit at 2 × -1280 = -2560; Lock2
		// is hidden while Lock3 still shows.
		Assert.Equal((2, -2560f, -2560f), (Get("map_Id"), left.mapsPanel.transform.localPosition.x, left.mapsFrontPanel.transform.localPosition.x));
		Assert.Equal(120, GameObject.Find("Marker").transform.localPosition.x);
		Assert.Equal((0f, 1f), (GameObject.Find("Lock2").transform.localScale.x, GameObject.Find("Lock3").transform.localScale.x));
		// A click sets map_Id at once, and the marker moves 60 per map, from 120 to 180.
		Host.Click(right.gameObject);
		Assert.Equal((3, 180f), (Get("map_Id"), GameObject.Find("Marker").transform.localPosition.x));
		// The panels slide 80 per step: after 15 steps they have moved 1200 to -3760, and they
		// reach -3840 within 16 steps.
		Host.Step(15);
		Assert.Equal(-3760, left.mapsPanel.transform.localPosition.x);
		Host.Step(3);
		Assert.Equal((-3840f, -3840f), (left.mapsPanel.transform.localPosition.x, left.mapsFrontPanel.transform.localPosition.x));
		// Two quick left clicks both count, taking map 3 down to 1 at -1280.
		Host.Click(left.gameObject);
		Host.Click(left.gameObject);
		Host.Step(40);
		Assert.Equal((1, -1280f), (Get("map_Id"), left.mapsPanel.transform.localPosition.x));
		// A left click made 3 steps into a right slide returns to map 1, and the panels settle
		// back at -1280.
		Host.Click(right.gameObject);
		Host.Step(3);
		Host.Click(left.gameObject);
		Host.Step(20);
		Assert.Equal((1, -1280f), (Get("map_Id"), left.mapsPanel.transform.localPosition.x));
		Host.Reset();
		// With mapCan 9, one right click ends on map 5 at 5 × -1280 = -6400.
		Set(("mapCan", 9));
		right = Arrow("Right", MapMove.Forword.right);
		Pages(right);
		Host.Step();
		Host.Click(right.gameObject);
		Assert.Equal((5, -6400f), (Get("map_Id"), right.mapsPanel.transform.localPosition.x));
	}

	[Fact]
	public void MissionListHidesLockedMissionsAndMarksShowProgress()
	{
		// Missions 0 to 3 of map 1 hold 3, 1, 0 and -1: mission 2 at 0 is shown and mission 3 at
		// -1 is hidden.
		Set(("missDate_1_0", 3), ("missDate_1_1", 1), ("missDate_1_2", 0), ("missDate_1_3", -1), ("hero_Id", 2), ("miss_Id", 4));
		var view = Add<MissView>("Missions");
		view.mapId = 1;
		view.miss = new Transform[7];
		for (int i = 0; i < 7; i++) view.miss[i] = Obj("miss" + i).transform;
		Sprite cleared = new Sprite(), heroHead = new Sprite(), missName = new Sprite();
		LoadRes Res(string name, LoadRes.ResType type, int miss)
		{
			var r = Add<Image>(name).gameObject.AddComponent<LoadRes>();
			(r.resType, r.mapId, r.missId, r.sprite) = (type, 1, miss, cleared);
			r.heroHeadSprite = new[] { null, null, heroHead };
			r.missNameSprite = new[] { null, null, null, null, missName };
			r.mapStar = new[] { Add<RawImage>(name + "s0").gameObject, Add<RawImage>(name + "s1").gameObject, Add<RawImage>(name + "s2").gameObject };
			return r;
		}
		Image Sprite(LoadRes r) => r.GetComponent<Image>();
		// The mark_1 slot for mission 1 (value 1) gets the cleared sprite, while mark_2 for
		// mission 2 (value 0) gets none; the head and name pick index hero_Id 2 and miss_Id 4.
		LoadRes mark = Res("Mark1", LoadRes.ResType.mark_1, 1), open = Res("Mark2", LoadRes.ResType.mark_2, 2);
		LoadRes head = Res("Head", LoadRes.ResType.hero_head, 0), name = Res("Name", LoadRes.ResType.miss_name, 0);
		LoadRes[] stars = { Res("Star0", LoadRes.ResType.map_star, 0), Res("Star1", LoadRes.ResType.map_star, 1), Res("Star2", LoadRes.ResType.map_star, 2), Res("Star3", LoadRes.ResType.map_star, 3) };
		Host.Step();
		Assert.Equal((1f, 0f), (view.miss[2].localScale.x, view.miss[3].localScale.x));
		Assert.Equal((cleared, null, heroHead, missName), (Sprite(mark).sprite, Sprite(open).sprite, Sprite(head).sprite, Sprite(name).sprite));
		float Alpha(LoadRes r, int s) => r.mapStar[s].GetComponent<RawImage>().color.a;
		float Red(LoadRes r, int s) => r.mapStar[s].GetComponent<RawImage>().color.r;
		// A value of 3 leaves all three stars at red 1, a value of 1 tints the second and third
		// red to 0.33, and values 0 and -1 make every star transparent.
		Assert.Equal((1f, 1f, 1f), (Red(stars[0], 0), Red(stars[0], 1), Red(stars[0], 2)));
		Assert.Equal((1f, 0.33f, 0.33f), (Red(stars[1], 0), Red(stars[1], 1), Red(stars[1], 2)));
		Assert.Equal((0f, 0f, 0f), (Alpha(stars[2], 0), Alpha(stars[2], 1), Alpha(stars[2], 2)));
		Assert.Equal((0f, 0f, 0f), (Alpha(stars[3], 0), Alpha(stars[3], 1), Alpha(stars[3], 2)));
	}

	[Fact]
	public void ChoosingAMissionTurnsTheLayersAndStoresTheChoice()
	{
		var turn = Add<LayerToLayer>("Mission");
		(turn.outLayer, turn.inLayer, turn.chooseMiss, turn.mapId, turn.missId) = (Obj("Out").transform, Obj("In").transform, true, 3, 5);
		Host.Step();
		// The click stores map 3 and mission 5 and turns the incoming layer to yaw 90.
		Host.Click(turn.gameObject);
		Assert.Equal((3, 5), (Get("map_Id"), Get("miss_Id")));
		Near(new Vector3(0, 90, 0), turn.inLayer.eulerAngles);
		// Each step turns both layers 6 degrees, so the incoming layer reaches 0 after 15 steps
		// (90 / 6) while the outgoing one goes from 360 to 270.
		Host.Step();
		Near(new Vector3(0, 84, 0), turn.inLayer.eulerAngles);
		Near(new Vector3(0, 354, 0), turn.outLayer.eulerAngles);
		Host.Step(14);
		Assert.Equal(Vector3.zero, turn.inLayer.eulerAngles);
		Near(new Vector3(0, 270, 0), turn.outLayer.eulerAngles);
		// Once the turn has finished, further steps leave the outgoing layer where it is put.
		turn.outLayer.eulerAngles = Vector3.zero;
		Host.Step();
		Assert.Equal(Vector3.zero, turn.outLayer.eulerAngles);
		turn.exitGame();
		Assert.True(Host.QuitRequested);
	}

	static MoveLayer Slider(MoveLayer.MoveForwords way, Transform pages)
	{
		var s = Add<MoveLayer>("Slide" + way);
		(s.moveForwords, s.moveTransform, s.moveLength, s.mapNum, s.moveSpeed) = (way, pages, 400, 3, 150);
		return s;
	}

	[Fact]
	public void ThePageSliderMovesOnePageAClickWithinItsPages()
	{
		Transform pages = Obj("Pages").transform, column = Obj("Column").transform;
		MoveLayer left = Slider(MoveLayer.MoveForwords.left, pages), right = Slider(MoveLayer.MoveForwords.right, pages);
		MoveLayer up = Slider(MoveLayer.MoveForwords.up, column), down = Slider(MoveLayer.MoveForwords.down, column);
		Host.Step();
		// Two steps move the pages 300; a second click during the slide is ignored, and the slide
		// stops at -400, one page.
		Host.Click(left.gameObject);
		Host.Step(2);
		Assert.Equal(-300, pages.localPosition.x);
		Host.Click(left.gameObject);
		Host.Step();
		Assert.Equal(-400, pages.localPosition.x);
		Host.Step(5);
		Assert.Equal(-400, pages.localPosition.x);
		// Two more clicks stop at -800, the third and last page, (3 - 1) × 400.
		Host.Click(left.gameObject);
		Host.Step(3);
		Host.Click(left.gameObject);
		Host.Step(3);
		Assert.Equal(-800, pages.localPosition.x);
		Host.Click(right.gameObject);
		Host.Step(3);
		Assert.Equal(-400, pages.localPosition.x);
		// After down and up are clicked together the column ends at y -400, and a later down click
		// brings it back to 0.
		Host.Click(down.gameObject);
		Host.Click(up.gameObject);
		Host.Step(3);
		Assert.Equal(-400, column.localPosition.y);
		Host.Click(down.gameObject);
		Host.Step(3);
		Assert.Equal(0, column.localPosition.y);
	}

	[Fact]
	public void TabsShowOneBoardAndMoveTheFrame()
	{
		var tabs = Add<ChooseNotic>("Tabs");
		tabs.noticTextBoard = new[] { Obj("Board0"), Obj("Board1"), Obj("Board2") };
		(tabs.buttonKuang, tabs.startXY, tabs.lengthXY, tabs.noticMode) = (Obj("Frame"), 100, 40, ChooseNotic.NoticMode.vertical);
		// Vertically the frame sits at y = startXY - lengthXY × index, 100 - 40 × 2 = 20, and only
		// board 2 stays at scale 1.
		tabs.chooseNotic(2);
		Assert.Equal((0f, 1f), (tabs.noticTextBoard[0].transform.localScale.x, tabs.noticTextBoard[2].transform.localScale.x));
		Assert.Equal(new Vector3(0, 20, 0), tabs.buttonKuang.transform.localPosition);
		// Horizontally the frame moves along x instead, 100 + 40 × 1 = 140.
		tabs.noticMode = ChooseNotic.NoticMode.Horizontal;
		tabs.chooseNotic(1);
		Assert.Equal((0f, 1f), (tabs.noticTextBoard[2].transform.localScale.x, tabs.noticTextBoard[1].transform.localScale.x));
		Assert.Equal(new Vector3(140, 0, 0), tabs.buttonKuang.transform.localPosition);
	}

	[Fact]
	public void OpeningALayerGrowsItAndPausesTheCamera()
	{
		GameObject hero = Obj("Hero", null, "player_0");
		var cam = Add<CameraMove>("MainCamera");
		cam.heroBorn = Obj("Born");
		var layers = Add<OpenLayer>("Layers");
		layers.openLayers = new[] { Obj("Pause").transform, Obj("Help").transform, Obj("Lose").transform };
		layers.timePauseNeed = true;
		Host.Step();
		// The opened layer reaches scale 1 within 5 steps.
		layers.OpenLayerById(1);
		Host.Step(5);
		Assert.Equal(1f, layers.openLayers[1].localScale.x, 4);
		Host.Step();
		// While a layer is open the camera stays at (0, 13, -12) even though the hero has moved.
		hero.transform.position = new Vector3(5, 0, 5);
		Host.Step();
		Assert.Equal(new Vector3(0, 13, -12), cam.transform.position);
		// PauseJni with timePauseNeed sets the time scale to 0 within 6 steps; closing the layer
		// restores it to 1, and the camera follows the hero to (5, 13, -7), the hero plus (0, 13,
		// -12).
		layers.PauseJni();
		Host.Step(6);
		Assert.Equal(0, Time.timeScale);
		layers.CloseLayerById(0);
		Host.Step();
		Assert.Equal((0f, 1f), (layers.openLayers[0].localScale.x, Time.timeScale));
		Assert.Equal(new Vector3(5, 13, -7), cam.transform.position);
		// With changeText set, layer 2 does not grow back from zero scale.
		layers.changeText = true;
		layers.OpenLayerById(2);
		layers.openLayers[2].localScale = Vector3.zero;
		Host.Step(6);
		Assert.Equal(0f, layers.openLayers[2].localScale.x);
	}

	[Fact]
	public void SmallPanelsCloseHideAndRemoveThemselves()
	{
		// simType 1 and a first mission value of 1 decide which of the small panels below are
		// kept, hidden or removed.
		Set(("simType", 1), ("missDate_0_0", 1));
		var close = Add<CloseLayer>("Close");
		close.closeLayer = Obj("Layer").transform;
		Add<CloseAbout>("AboutKept").noCloseId = 1;
		Add<CloseAbout>("AboutClosed").noCloseId = 0;
		Add<SimTypeHave>("SimOnly");
		Add<SuperModeCan>("SuperHint");
		var auto = Add<DestroyUIObj>("Auto");
		(auto.destroyObj, auto.waitTime, auto.autoIf) = (Obj("Toast"), 1, true);
		var now = Add<DestroyUIObj>("Now");
		now.destroyObj = Obj("Panel");
		var later = Add<DestroyUIObj>("Later");
		(later.destroyObj, later.waitTime) = (Obj("SlowPanel"), 1);
		var help = Add<GameHelpGo>("HelpButton", Obj("Root"));
		help.gameHelpPanel = Prefab("Help");
		Host.Step();
		Host.Click(close.gameObject);
		Assert.Equal(0f, close.closeLayer.localScale.x);
		// Under these settings the CloseAbout with noCloseId 1 stays, the one with 0 and the
		// SimTypeHave are hidden, and the SuperModeCan removes itself.
		Assert.Equal((1f, 0f, 0f), (GameObject.Find("AboutKept").transform.localScale.x, GameObject.Find("AboutClosed").transform.localScale.x, GameObject.Find("SimOnly").transform.localScale.x));
		Assert.Null(GameObject.Find("SuperHint"));
		// Now is removed on the next step; Toast, with autoIf and waitTime 1, is gone within 49
		// steps, and SlowPanel, with waitTime 1 alone, stays for 49 steps and goes on the 50th.
		Host.Click(auto.gameObject);
		Host.Click(now.gameObject);
		Host.Click(later.gameObject);
		// Go instantiates the help prefab under the button's parent, Root, at scale 1.
		help.Go();
		Host.Step();
		Assert.Null(GameObject.Find("Panel"));
		Assert.NotNull(GameObject.Find("Toast"));
		Assert.Equal((GameObject.Find("Root").transform, new Vector3(1, 1, 1)), (GameObject.Find("Help(Clone)").transform.parent, GameObject.Find("Help(Clone)").transform.localScale));
		Host.Step(48);
		Assert.Null(GameObject.Find("Toast"));
		Assert.NotNull(GameObject.Find("SlowPanel"));
		Host.Step();
		Assert.Null(GameObject.Find("SlowPanel"));
	}
}
