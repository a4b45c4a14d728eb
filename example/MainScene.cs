/*
 * Builds the Main scene in code and wires its scripts together by assigning fields, so each script
 * reaches its partners through these references. Make creates a named, tagged object under a
 * parent at a local position. Box, Label and Tex add a box collider, a UI text child or a named
 * texture. Build runs each time the host loads "Main" and creates, in order, the character, five
 * gimmick slots from Slot, three ground blocks, the stage colours, the camera, the sounds, the
 * Canvas windows and the score scripts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the Main scene as the editor holds it: the objects, their components and their Inspector
/// values. VersionChecker comes first, so its prefs wipe runs before the other Awakes.
/// </summary>
public static class MainScene
{
	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged")
	{
		GameObject made = new GameObject(name) { tag = tag };
		// With a null parent the object is a root, so its local position is its world position.
		made.transform.parent = parent;
		made.transform.localPosition = new Vector3(x, y, 0);
		return made;
	}

	/// <summary>
	/// Only the y of the centre is offset. A trigger box only raises enter messages, while a solid
	/// box also holds a falling body on its top in the host's physics step.
	/// </summary>
	static void Box(GameObject owner, float centerY, float sizeX, float sizeY, float sizeZ, bool trigger = false)
	{
		BoxCollider box = owner.AddComponent<BoxCollider>();
		box.center = new Vector3(0, centerY, 0);
		box.size = new Vector3(sizeX, sizeY, sizeZ);
		box.isTrigger = trigger;
	}

	static Text Label(string name, GameObject parent) => Make(name, parent.transform).AddComponent<Text>();

	static Texture Tex(string name) => new Texture { name = name };

	public static void Build()
	{
		Make("VersionChecker").AddComponent<VersionChecker>();

		// The box is 1.1 tall at y 1.55, so its bottom is at 1.0. StartGround's box is 2 tall at y
		// 0, so its top is at 1.0 and the character starts standing on it. The Player tag is what
		// the item scripts test for.
		GameObject character = Make("Character", null, 0, 1.55f, "Player");
		Box(character, 0, 0.8f, 1.1f, 0.8f);
		character.AddComponent<Rigidbody>();
		character.AddComponent<Animator>();
		CharCtrl charCtrl = character.AddComponent<CharCtrl>();
		charCtrl.JumpSpeed = 2;
		charCtrl.ReviveDistCount = 3;
		charCtrl.PlayerMesh = Make("PlayerMesh", character.transform);
		Make("Jump", charCtrl.PlayerMesh.transform).AddComponent<AudioSource>();
		// The same two-model array goes to CharSetCtrl. Each model's idle and dead textures share
		// its index.
		GameObject[] models = new GameObject[2];
		for (int i = 0; i < models.Length; i++)
		{
			models[i] = Make("CharModel" + i, charCtrl.PlayerMesh.transform);
			models[i].AddComponent<Renderer>();
			CharDeadCtrl dead = models[i].AddComponent<CharDeadCtrl>();
			dead.IdleTexture = Tex("Idle" + i);
			dead.DeadTexture = Tex("Dead" + i);
		}
		charCtrl.RotPivot = Make("RotPivot", character.transform);
		charCtrl.FX_Tail = Make("FX_Tail", character.transform);
		charCtrl.FX_Death = Make("FX_Death", character.transform);
		charCtrl.FX_DeathWater_Air = Make("FX_DeathWater_Air", character.transform);
		// This trigger has no Rigidbody of its own, so the host walks up to the character's body.
		// Its contacts are checked as the character's, and enter messages go to both this object
		// and Character.
		Box(Make("PlayerDist", character.transform, tag: "PlayerDist"), 0, 4, 3, 2, true);
		Make("CharSetCtrl").AddComponent<CharSetCtrl>().Item_Character = models;

		Box(Make("StartGround", tag: "StartGround"), 0, 1.5f, 2, 1.5f);
		// The box spans y -2 to -1. The character's box reaches it once the character's centre is
		// within 1.06 of -1.5, that is, at about y -0.44 or lower.
		Box(Make("Water", tag: "WATER"), -1.5f, 100000, 1, 100000, true);

		GameObject gimmick = Make("GimmickCtrl");
		// Slot order is index order. Game.Press walks this array to reach every platform.
		gimmick.AddComponent<GimmickCtrl>().GimmickProp = Enumerable.Range(0, 5).Select(i => Slot(i, gimmick, character)).ToArray();

		GroundBaseCtrl groundBase = Make("GroundBaseCtrl").AddComponent<GroundBaseCtrl>();
		groundBase.SetDist = 30;
		groundBase.GroundProp = new GameObject[3];
		for (int i = 0; i < groundBase.GroundProp.Length; i++)
		{
			groundBase.GroundProp[i] = Make("GroundBase" + i, groundBase.transform);
			GroundBaseMoveCtrl block = groundBase.GroundProp[i].AddComponent<GroundBaseMoveCtrl>();
			block.charPos = character.transform;
			block.CheckDist = 45;
			block.MoveDist = 90;
			block.SetStageSet = Enumerable.Range(0, 4).Select(j => Make("StageSet" + j, block.transform)).ToArray();
		}

		StageColorCtrl stageColor = Make("StageColorCtrl").AddComponent<StageColorCtrl>();
		stageColor.WaterF_M = new Material { name = "WaterF" };
		stageColor.Water_M = new Material { name = "Water" };
		stageColor.WaterB_M = new Material { name = "WaterB" };
		// Each array holds four colours, matched by index across the three arrays.
		stageColor.WaterF_Color = new[] { new Color(0.3f, 0.7f, 1), new Color(0.3f, 1, 0.7f), new Color(0.8f, 0.5f, 1), new Color(1, 0.6f, 0.3f) };
		stageColor.Water_Color = new[] { new Color(0.1f, 0.5f, 0.9f), new Color(0.1f, 0.8f, 0.5f), new Color(0.6f, 0.3f, 0.9f), new Color(0.9f, 0.4f, 0.1f) };
		stageColor.WaterB_Color = new[] { new Color(0, 0.3f, 0.6f), new Color(0, 0.5f, 0.3f), new Color(0.4f, 0.1f, 0.6f), new Color(0.6f, 0.2f, 0) };
		stageColor.ChangeSpeed = 0.5f;

		GameObject cam = Make("Main Camera", null, 0, 8);
		cam.AddComponent<Animator>();
		MoveCamera moveCamera = cam.AddComponent<MoveCamera>();
		moveCamera.Target = character.transform;
		moveCamera.FollowSpeed = 5;

		SoundMgr soundMgr = Make("SoundMgr").AddComponent<SoundMgr>();
		// Each AudioSource takes the sound's name, which is what SoundMgr.PlaySound compares. A
		// script's sound string must equal one of these names, such as "Fever" or "Point".
		soundMgr.Sounds = new[] { "Landing", "WaterFallen", "MonDamage", "Destroy", "BtnB", "TimeGo", "Point", "Fever" }
			.Select(sound => Make(sound, soundMgr.transform).AddComponent<AudioSource>()).ToArray();

		GameObject canvas = Make("Canvas");
		UICtrl ui = canvas.AddComponent<UICtrl>();
		ui.StartWin = Make("StartWin", canvas.transform);
		ui.PlayWin = Make("PlayWin", canvas.transform);
		ui.SettingWinA = Make("SettingWinA", canvas.transform);
		ui.TutorialWin = Make("TutorialWin", canvas.transform);
		ui.CharSelectWin = Make("CharSelectWin", canvas.transform);
		ui.ResultWin = Make("ResultWin", canvas.transform);
		ui.ResultWinB = Make("ResultWinB", canvas.transform);
		ui.PauseWin = Make("PauseWin", canvas.transform);
		ui.QuitWin = Make("QuitWin", canvas.transform);
		ui.PopUpWin = Make("PopUpWin", canvas.transform);
		ui.popUpTxt = Label("PopUpTxt", ui.PopUpWin);
		ui.ReviveWin = Make("ReviveWin", canvas.transform);
		ui.ReviveFill = Make("ReviveFill", ui.ReviveWin.transform).AddComponent<Image>();
		ui.ReviveReadyWin = Make("ReviveReadyWin", canvas.transform);
		ui.ReviveReadyCounter = Label("ReviveReadyCounter", ui.ReviveReadyWin);
		ui.ReadyCounter = Label("ReadyCounter", canvas);
		ui.BestScoreObje = Make("BestScore", canvas.transform);
		ui.PauseBtn = Make("PauseBtn", canvas.transform);
		ui.ContinueBtn = Make("ContinueBtn", canvas.transform);
		// Screen lists only active Canvas children, so this button stays out of the output until
		// something turns it on.
		ui.ContinueBtn.SetActive(false);
		ui.TestOpenBtn = Make("TestOpenBtn", canvas.transform);
		ui.TestCloseBtn = Make("TestCloseBtn", canvas.transform);
		ui.TestAnim = Make("TestAnim", canvas.transform);
		// The one Animator on TestAnim is reached by CharCtrl as ScreenShotTap and by UICtrl
		// through TestAnim.
		charCtrl.ScreenShotTap = ui.TestAnim.AddComponent<Animator>();
		ui.ReviveCheckTime = 9;
		ui.ContinueCheckTime = 3;
		ui.GimmickCtrl = gimmick;
		// The chained assignment gives all three fields the same camera object.
		ui.CamCtrl = charCtrl.CamCtrl = ui.mainCam = cam;
		ui.CharCtrl = character;

		ScoreCtrl score = Make("ScoreCtrl").AddComponent<ScoreCtrl>();
		// These labels sit under PlayWin. Texts recurses only through active children, so their
		// text shows only while PlayWin is active.
		score.ScoreTxt = Label("Score", ui.PlayWin);
		score.BestScoreTxt = Label("BestScoreTxt", ui.BestScoreObje);
		GameObject bar = Make("StageProgressBar", ui.PlayWin.transform);
		score.StageProgressBar = bar.AddComponent<Image>();
		score.StageProgressBarAnim = bar.AddComponent<Animator>();
		// Each BarCheck(1) adds 0.1 to fillAmount. The tenth call clears the stage and sets the
		// bar back to 0.
		score.StageStepNum = 10;
		Make("ScoreCtrlAddCtrl").AddComponent<ScoreCtrlAddCtrl>().StepTimeTxt = Label("StepTime", ui.PlayWin);
		Make("StopWatch").AddComponent<StopWatch>().TimeTxt = Label("PlayTime", ui.PlayWin);
		FeverCtrl fever = Make("FeverCtrl").AddComponent<FeverCtrl>();
		fever.FX_Fever = Make("FX_Fever", fever.transform);
		fever.FeverTime = 5;
	}

	/// <summary>One gimmick slot: its platform, the walls midway before it and the items in the jump path.</summary>
	static GameObject Slot(int index, GameObject gimmick, GameObject character)
	{
		GameObject slot = Make("Gimmick" + index, gimmick.transform);
		GimmickMoveCtrl move = slot.AddComponent<GimmickMoveCtrl>();
		move.CharPos = character.transform;

		// The platform box has the same size as StartGround's. A two-word Press reaches this
		// object through its GroundCollCheck.
		GameObject platform = Make("Platform", slot.transform, tag: "GROUND");
		Box(platform, 0, 1.5f, 2, 1.5f);
		platform.AddComponent<Rigidbody>();
		platform.AddComponent<Animator>();
		GroundCollCheck ground = platform.AddComponent<GroundCollCheck>();
		ground.Ground = Make("Ground", platform.transform);
		ground.Ground.AddComponent<Animator>();
		ground.GroundMesh = Make("GroundMesh", platform.transform);
		ground.GroundMesh.AddComponent<Renderer>();
		ground.NormalGTex = Tex("NormalG");
		ground.SafeGTex = Tex("SafeG");
		ground.SinkGTex = Tex("SinkG");
		ground.SinkFGTex = Tex("SinkFG");
		ground.MoveHGTex = Tex("MoveHG");
		ground.MoveVGTex = Tex("MoveVG");

		// These local functions capture slot, so every wall and item becomes a child of this slot.
		GameObject Wall(string name)
		{
			// x -1.5 is half of GlobalData.MoveDist 3 before the platform.
			GameObject wall = Make(name, slot.transform, -1.5f);
			wall.AddComponent<Animator>();
			wall.AddComponent<MonSoundCtrl>().MonsterSound = wall.AddComponent<AudioSource>();
			return wall;
		}
		GameObject Piece(string name, GameObject wall)
		{
			GameObject piece = Make(name, wall.transform, tag: "MONSTER");
			// The trigger is 3 tall and centred 2.5 up, so it spans y 1 to 4 above the wall.
			Box(piece, 2.5f, 0.6f, 3, 1, true);
			FeverDestroy destroy = piece.AddComponent<FeverDestroy>();
			destroy.FX_Destroy = Make("FX_Destroy", piece.transform);
			destroy.Mesh = Make("Mesh", piece.transform);
			return piece;
		}
		GameObject Item(string name)
		{
			// The 1-unit trigger at y 2.6 spans y 2.1 to 3.1 at the same x as the walls.
			GameObject item = Make(name, slot.transform, -1.5f, 2.6f);
			Box(item, 0, 1, 1, 1, true);
			item.AddComponent<Animator>();
			return item;
		}

		// Fish, A and B each hold one piece. C and D hold two each, and E holds four.
		move.MonFish = Wall("MonFish");
		move.MonSetFish = Piece("MonSetFish", move.MonFish);
		move.MonWallA = Wall("MonWallA");
		move.MonSetA = Piece("MonSetA", move.MonWallA);
		move.MonWallB = Wall("MonWallB");
		move.MonSetB = Piece("MonSetB", move.MonWallB);
		move.MonWallC = Wall("MonWallC");
		move.MonSetC = Piece("MonSetC", move.MonWallC);
		move.MonSetD = Piece("MonSetD", move.MonWallC);
		move.MonWallD = Wall("MonWallD");
		move.MonSetE = Piece("MonSetE", move.MonWallD);
		move.MonSetF = Piece("MonSetF", move.MonWallD);
		move.MonWallE = Wall("MonWallE");
		move.MonSetG = Piece("MonSetG", move.MonWallE);
		move.MonSetH = Piece("MonSetH", move.MonWallE);
		move.MonSetI = Piece("MonSetI", move.MonWallE);
		move.MonSetJ = Piece("MonSetJ", move.MonWallE);
		// The ring and the fever item share one position. On the player's entry each one disables
		// its own collider and object.
		move.PointRing = Item("PointRing");
		move.PointRing.AddComponent<PointCollCheck>();
		move.Fever = Item("Fever");
		move.Fever.AddComponent<FeverCollCheck>();
		return slot;
	}
}
