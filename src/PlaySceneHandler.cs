/*
 * Plays one level. OnEnterScene saves the level as the one to continue, and StartLevel builds
 * tiles and the block from pooled objects. Swipes or arrow buttons, by control type, reach Move,
 * which counts the move and starts the block's roll. When a roll ends, OnCubeAction reads the
 * tiles under the block and drops it, breaks a weak tile, clears, toggles switches, teleports,
 * carries or resizes it. Otherwise it frees the block for the next move. The guide replays the
 * hint through Move; isAuto shuts out player moves meanwhile, and cube.state gates every move.
 */
#pragma warning disable 618

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Data;
using UnityEngine;

public class PlaySceneHandler : MonoBehaviour, IGameScene, IHandlerBase
{
	/// <summary>
	/// Raised after a guide has been taken from the stock and saved.
	/// </summary>
	public static event Action	onUseGuide;

	[SerializeField]
	private Camera				cam;
	[SerializeField]
	private GameObject			curtain;
	[SerializeField]
	private Transform			boardRoot;
	[SerializeField]
	private tk2dTextMesh		levelText;
	[SerializeField]
	private tk2dTextMesh		moveText;
	[SerializeField]
	private tk2dTextMesh		guideCountText;
	[SerializeField]
	private tk2dTextMesh		hintCountText;
	[SerializeField]
	private tk2dTextMesh		hintText;
	[SerializeField]
	private GameObject			arrowButtons;
	[SerializeField]
	private Material[]			tileMaterials;

	private int					packageNum;
	private int					levelIndex;
	private int					moveCount;
	private LevelData			levelData;
	/// <summary>
	/// Keyed by grid point; it holds every built tile, including tiles whose state is NONE, which
	/// GetTile treats as holes.
	/// </summary>
	private Dictionary<Point, Tile>	tileMap = new Dictionary<Point, Tile>();
	private Cube				cube;
	private bool				isAuto;		// 가이드가 큐브를 움직이는 중이거나 클리어 후

	public void DoDataExchange()
	{
		GameData.Record t_record = DataContainer<Root>.Data.gameData.record;

		levelText.text = DataContainer<Root>.Data.packageData[packageNum].display + " " + (levelIndex + 1);
		moveText.text = moveCount.ToString();
		guideCountText.text = t_record.guideCount.ToString();
		hintCountText.text = t_record.hintCount.ToString();
		// The arrow buttons exist only for control type 1; type 0 moves by swipes.
		arrowButtons.SetActive(t_record.controlType == 1);
	}

	/// <summary>
	/// param is { packageNum, levelIndex }.
	/// </summary>
	public void OnEnterScene(object param)
	{
		object[] t_params = (object[])param;
		packageNum = (int)t_params[0];
		levelIndex = (int)t_params[1];
		levelData = DataContainer<Root>.Data.packageData[packageNum].levels[levelIndex];

		// Checking first keeps the music going without restarting it when one level follows
		// another.
		if (!BMSoundHelper.IsPlaying("BGM_Playscene"))
		{
			BMSoundHelper.PlayBGM("BGM_Playscene", 0, true, true);
		}
		SingletonMonoBehaviour<Director>.Instance.SetGameBG(packageNum);

		// 이어하기를 위해 플레이 중인 레벨을 저장
		DataContainer<Root>.Data.gameData.record.lastPlayedPackageNum = packageNum;
		DataContainer<Root>.Data.gameData.record.lastPlayedLevelIndex = levelIndex;
		DataContainer<Root>.Data.gameData.record.isPlaying = true;
		DataContainer<Root>.Data.gameData.SaveContext();

		StartLevel();
	}

	public void OnLeaveScene()
	{
		DataContainer<Root>.Data.gameData.record.isPlaying = false;
		DataContainer<Root>.Data.gameData.SaveContext();

		// ClearBoard nulls cube, so a roll that ends after leaving is ignored by OnCubeAction.
		ClearBoard();
	}

	#region #### ETC ####

	private void OnEscape()
	{
		ButtonAction("back");
	}

	private void OnButton(tk2dUIItem _button)
	{
		ButtonAction(_button.name);
	}

	/// <summary>
	/// Swipes move the block with control type 0.
	/// </summary>
	private void OnSwipe(CUBE_DIRECTION _direction)
	{
		if (DataContainer<Root>.Data.gameData.record.controlType == 0 && !isAuto)
		{
			Move(_direction);
		}
	}

	private void ButtonAction(string _buttonName)
	{
		GameData.Record t_record = DataContainer<Root>.Data.gameData.record;

		switch (_buttonName)
		{
			case "up":
			case "right":
			case "down":
			case "left":
				// The arrow buttons move the block with control type 1.
				if (t_record.controlType == 1 && !isAuto)
				{
					// The button name upper-cased is the enum name, so "left" gives LEFT.
					Move((CUBE_DIRECTION)Enum.Parse(typeof(CUBE_DIRECTION), _buttonName.ToUpper()));
				}
				break;
			case "back":
				BMSoundHelper.Play("UIclick", false, 1.0f);
				Scene.ChangeTo("LevelScene", packageNum);
				break;
			case "restart":
				// Restarting is refused while the block moves or during a guide or clear.
				if (cube.state == CUBE_STATE.NONE && !isAuto)
				{
					StartLevel();
				}
				break;
			case "guide":
				if (cube.state != CUBE_STATE.NONE || isAuto)
				{
					break;
				}
				if (t_record.guideCount <= 0)
				{
					// Out of guides opens the store; its close callback only refreshes the shown
					// counts.
					Scene.ShowPopup("StorePopup", null, delegate (object _param) { DoDataExchange(); });
					break;
				}
				// The guide is spent and saved before it runs.
				t_record.guideCount--;
				t_record.usedGuideCount++;
				DataContainer<Root>.Data.gameData.SaveContext();
				if (onUseGuide != null)
				{
					onUseGuide();
				}
				// StartLevel resets isAuto to false, so it must come before PlayGuide, whose first
				// step sets isAuto back to true.
				StartLevel();
				StartCoroutine(PlayGuide());
				break;
			case "hint":
				// Hints are not gated on the block's state or isAuto.
				if (t_record.hintCount <= 0)
				{
					Scene.ShowPopup("StorePopup", null, delegate (object _param) { DoDataExchange(); });
					break;
				}
				t_record.hintCount--;
				DataContainer<Root>.Data.gameData.SaveContext();
				// The hint stays shown until the next StartLevel empties it.
				hintText.text = levelData.hint;
				DoDataExchange();
				break;
		}
	}

	/// <summary>
	/// Builds the board and the block from the level, with the moves at 0.
	/// </summary>
	private void StartLevel()
	{
		ClearBoard();
		moveCount = 0;
		isAuto = false;
		hintText.text = string.Empty;

		for (int i = 0; i < levelData.map.Length; ++i)
		{
			for (int j = 0; j < levelData.map[i].Length; ++j)
			{
				// A digit minus '0' is the TILE_TYPE, so '2' is GOAL. Row i is grid y = rows-1-i;
				// with 3 rows, row 0 is y=2.
				TILE_TYPE t_type = (TILE_TYPE)(levelData.map[i][j] - '0');
				if (t_type == TILE_TYPE.NONE)
				{
					continue;
				}

				Tile t_tile = BMPool.GetItem("Tile", boardRoot).GetComponent<Tile>();
				t_tile.SetTile(t_type, new Point(j, levelData.map.Length - 1 - i), false);
				t_tile.SetMaterial(tileMaterials[(int)t_type]);
				// Keyed by the point SetTile stored, which is the same point passed in just above.
				tileMap[t_tile.point] = t_tile;
			}
		}

		foreach (int[] t_effect in levelData.effects)
		{
			// The first two ints locate the tile and the rest are its effect points: {4,1,6,2}
			// gives tile (4,1) the points {6,2}. The point must name a built tile, or the
			// dictionary indexer throws.
			tileMap[new Point(t_effect[0], t_effect[1])].SetEffectPoint(t_effect.Skip(2).ToArray());
		}

		cube = BMPool.GetItem("Cube", boardRoot).GetComponent<Cube>();
		cube.Set(levelData.cubeType, new Point(levelData.start[0], levelData.start[1]), false, OnCubeAction);
		cube.SetTexture();

		DoDataExchange();
	}

	private void ClearBoard()
	{
		// Abandon moves each child out of boardRoot, so counting down keeps the remaining indices
		// valid.
		for (int i = boardRoot.childCount - 1; i >= 0; --i)
		{
			BMPool.Abandon(boardRoot.GetChild(i).gameObject);
		}
		tileMap.Clear();
		cube = null;
	}

	private void Move(CUBE_DIRECTION _direction)
	{
		// Input during a roll is dropped, so moveCount counts only started moves.
		if (cube.state != CUBE_STATE.NONE)
		{
			return;
		}

		moveCount++;
		DoDataExchange();
		cube.Move(_direction);
	}

	private IEnumerator PlayGuide()
	{
		isAuto = true;
		foreach (char t_move in levelData.hint)
		{
			// Waits a frame at a time until the previous move's tile action has freed the block.
			while (cube.state != CUBE_STATE.NONE)
			{
				yield return null;
			}
			// U, R, D and L map to 1 to 4, matching UP, RIGHT, DOWN and LEFT; any other letter
			// gives NONE (0).
			Move((CUBE_DIRECTION)("URDL".IndexOf(t_move) + 1));
		}
	}

	private Tile GetTile(Point _point)
	{
		Tile t_tile;
		// Both a point with no tile and a tile in state NONE come back as null.
		return tileMap.TryGetValue(_point, out t_tile) && t_tile.state != TILE_STATE.NONE ? t_tile : null;
	}

	/// <summary>
	/// After each move the tiles under the block decide what happens.
	/// </summary>
	private void OnCubeAction()
	{
		// 씬을 떠난 뒤 끝난 움직임은 무시
		if (cube == null)
		{
			return;
		}

		// One entry per cell of the block. Upright means direction NONE, and then only the first
		// cell's tile counts for single-tile effects.
		Tile[] t_tiles = cube.point.Select(p => GetTile(p)).ToArray();
		bool t_isUpright = cube.direction == CUBE_DIRECTION.NONE;
		Tile t_tile = t_tiles[0];

		// Missing support wins over every tile effect.
		if (t_tiles.Contains(null))
		{
			Fall(t_tiles);
		}
		else if (t_isUpright && t_tile.type == TILE_TYPE.WEAK)
		{
			// The weak tile's callback restarts the level, while the block's death is given an
			// empty callback.
			t_tile.WeakTileAction(delegate (int _result) { StartLevel(); });
			cube.Death(CUBE_DIRECTION.NONE, 0, delegate () { });
		}
		else if (t_isUpright && t_tile.type == TILE_TYPE.GOAL)
		{
			// isAuto stays on through the half-second wait, so no move can follow the clear.
			isAuto = true;
			cube.Clear();
			StartCoroutine(ShowClearPopup());
		}
		else if (t_tiles.Any(t => t.type == TILE_TYPE.SOFT_SWITCH) || (t_isUpright && t_tile.type == TILE_TYPE.HARD_SWITCH))
		{
			// Soft switches react to any cell and hard switches only to an upright block. Distinct
			// stops one switch under two cells from toggling twice and cancelling out.
			foreach (Tile t_switch in t_tiles.Distinct().Where(t => t.type == TILE_TYPE.SOFT_SWITCH || (t_isUpright && t.type == TILE_TYPE.HARD_SWITCH)))
			{
				Switch(t_switch);
			}
		}
		else if (t_isUpright && t_tile.type == TILE_TYPE.TELEPORT)
		{
			cube.Teleportation(t_tile.effectPoint[0]);
		}
		else if (t_isUpright && t_tile.type == TILE_TYPE.MOVING_WALKER)
		{
			cube.MovingWalker(t_tile.effectPoint[0]);
		}
		else if (t_isUpright && t_tile.type == TILE_TYPE.SIZE_CHANGE)
		{
			cube.SizeChange();
		}
		else
		{
			// Any other ground leaves the block idle for the next move.
			cube.state = CUBE_STATE.NONE;
		}
	}

	/// <summary>
	/// A lying block tips over the edge toward its unsupported side; a standing block, or one with
	/// nothing under it, drops straight. Then the level starts again.
	/// </summary>
	private void Fall(Tile[] _tiles)
	{
		CUBE_DIRECTION t_direction = CUBE_DIRECTION.NONE;
		int t_dropIndex = 0;

		// Only a lying block with some support tips over; a standing block, or one with no support
		// at all, drops straight with NONE and index 0.
		if (cube.direction != CUBE_DIRECTION.NONE && _tiles.Any(t => t != null))
		{
			if (_tiles[0] != null)
			{
				t_direction = cube.direction;
				// The first cell is supported, so the block tips forward, dropping from its first
				// unsupported cell.
				t_dropIndex = Array.IndexOf(_tiles, null);
			}
			else
			{
				// Turns to the opposite direction: UP (1) gives DOWN (3), RIGHT (2) gives LEFT
				// (4), DOWN gives UP and LEFT gives RIGHT. Tiles {null, t, t} give drop index 0.
				t_direction = (CUBE_DIRECTION)(((int)cube.direction + 1) % 4 + 1);
				t_dropIndex = Array.FindIndex(_tiles, t => t != null) - 1;
			}
		}

		cube.Death(t_direction, t_dropIndex, StartLevel);
	}

	/// <summary>
	/// Turns the switch on or off and shows or hides the hidden tiles of its effect points.
	/// </summary>
	private void Switch(Tile _switch)
	{
		BMSoundHelper.Play("Switch");
		// Any state other than SWITCH_ON turns on, so the first press of a switch in another state
		// turns it on.
		_switch.state = _switch.state == TILE_STATE.SWITCH_ON ? TILE_STATE.SWITCH_OFF : TILE_STATE.SWITCH_ON;

		foreach (Point t_point in _switch.effectPoint)
		{
			// Each shown or hidden tile frees the block when its change finishes; with several
			// points the block is freed more than once.
			tileMap[t_point].AppearHiddenTile(_switch.state == TILE_STATE.SWITCH_ON, delegate () { cube.state = CUBE_STATE.NONE; });
		}
		// Without effect points no callback would free the block, so it is freed here.
		if (_switch.effectPoint.Count == 0)
		{
			cube.state = CUBE_STATE.NONE;
		}
	}

	private IEnumerator ShowClearPopup()
	{
		yield return new WaitForSeconds(0.5f);
		// The params follow ClearPopupHandler's order: { packageNum, levelIndex, moveCount }.
		Scene.ShowPopup("ClearPopup", new object[] { packageNum, levelIndex, moveCount }, null);
	}

	#endregion
}
