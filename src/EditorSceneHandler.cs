/*
 * Declares the editor scene's serialized references (camera, curtain, object root, cursor tile,
 * tile materials) and its editing fields: level index, design move, cube type, hint, their "prev"
 * copies and a tile grid. All three scene methods have empty bodies, so entering or leaving this
 * scene runs no code here.
 */
using System.Collections.Generic;
using UnityEngine;

public class EditorSceneHandler : MonoBehaviour, IGameScene, IHandlerBase
{
	[SerializeField]
	private Camera				cam;
	[SerializeField]
	private GameObject			curtain;
	[SerializeField]
	private Transform			objectRoot;
	[SerializeField]
	private Tile				cursorTile;
	[SerializeField]
	private Material[]			tileMaterials;

	public bool					isModified = false;
	public int					levelIndex = 0;
	public int					designMove = 0;
	public int					cubeType;
	public string				hint;

	private int					prevDesignMove = 0;
	private int					prevCubeType;
	private string				prevHint = string.Empty;

	private Tile[,]				tileMap;

	private bool				isSetEffectTile = false;
	private Tile				targetTile;

	private List<Tile>			targetTiles	= new List<Tile>();

	private Vector3				cameraPos = Vector3.zero;

	public void DoDataExchange()
	{
	}

	public void OnEnterScene(object param)
	{
	}

	public void OnLeaveScene()
	{
	}
}
