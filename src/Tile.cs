/*
 * Represents one pooled board tile. SetTile sets the type, state, scale and position, and clears
 * the effect points. It can place the tile 20 units up for a drop-in animation. SetEffectPoint
 * must follow SetTile: it loads the effect points, and a moving walker then turns to face the
 * first one. AppearHiddenTile and WeakTileAction each run a HOTween sequence and call their
 * callback from a field when it ends.
 */
#pragma warning disable 618

using System;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;

public class Tile : BMRecycler
{
	public TILE_TYPE				type = TILE_TYPE.NONE;
	public TILE_STATE				state = TILE_STATE.NONE;
	public Point					point;

	public List<Point> effectPoint	= new List<Point>();

	// Cached Variables
	private Action<int>				OnGameOver;
	private Action					OnCubeAction;

	public void SetTile(TILE_TYPE _type, Point _point, bool _isSetAniPos)
	{
		type = _type;
		switch (type)
		{
			// Empty and hidden tiles shrink to zero scale with state NONE, and they are never
			// raised for the drop-in.
			case TILE_TYPE.NONE:
			case TILE_TYPE.HIDDEN:
			{
				transform.localScale = Vector3.zero;
				state = TILE_STATE.NONE;
				_isSetAniPos = false;
			}
			break;

			case TILE_TYPE.SOFT_SWITCH:
			case TILE_TYPE.HARD_SWITCH:
			{
				transform.localScale = Vector3.one;

				// Switch tiles start in the off state. All other types start as NORMAL.
				state = TILE_STATE.SWITCH_OFF;
			}
			break;

			default:
			{
				transform.localScale = Vector3.one;
				state = TILE_STATE.NORMAL;
			}
			break;
		}

		point = _point;
		effectPoint.Clear();

		// The tile starts 20 units up when animated, or at height 0 otherwise.
		transform.localPosition = Bloxorz.GetWorldPos(new Vector3(_point.x, _isSetAniPos ? 20f : 0f, _point.y));
		transform.localEulerAngles = Vector3.zero;
	}

	public void SetMaterial(Material _material)
	{
		GetComponentInChildren<MeshRenderer>().material = _material;
	}

	// 이펙트 포인트 설정
	public void SetEffectPoint(int[] _effectPoint)
	{
		// The array holds flat x, y pairs, so {3, 4, 5, 6} gives (3,4) and (5,6). A trailing odd
		// value is ignored.
		for (int i = 0; i < _effectPoint.Length / 2; ++i)
		{
			effectPoint.Add(new Point(_effectPoint[i * 2], _effectPoint[i * 2 + 1]));
		}

		// SetRotation reads effectPoint[0], so a moving walker needs at least one pair here.
		if (type == TILE_TYPE.MOVING_WALKER)
		{
			SetRotation();
		}
	}

	// Hidden 타일 애니메이션
	public void AppearHiddenTile(bool _isAppear, Action _action)
	{
		// The callback is kept in a field and read when the tween ends, so a second call before
		// then replaces it.
		OnCubeAction = _action;

		Vector3 localScale = Vector3.zero;
		if (_isAppear)
		{
			state = TILE_STATE.NORMAL;
			localScale = Vector3.one;
		}
		else
		{
			state = TILE_STATE.NONE;
			localScale = Vector3.zero;
		}

		SequenceParms parms = new SequenceParms();
		parms.OnComplete(delegate () { 
							OnCubeAction();
						});

		Sequence tweenSequence = new Sequence(parms);
		// The tile scales over 0.2 s. State changes straight away, not when the tween ends.
		tweenSequence.Insert(0f, HOTween.To(transform, 0.2f,
											new TweenParms().Prop("localScale", localScale).Ease(EaseType.EaseInCubic)));
		tweenSequence.Play();
	}

	// 약 타일 GameOver
	public void WeakTileAction(Action<int> _action)
	{
		OnGameOver = _action;
		
		SequenceParms parms = new SequenceParms();
		parms.OnStart(delegate () { 
						BMSoundHelper.Play("Breakweak", false, 1f);
					});
		parms.OnComplete(delegate () { 
							OnGameOver(0);
						});

		Sequence tweenSequence = new Sequence(parms);
		// The tile drops 20 units over 0.5 s with the break sound, then reports game over with 0.
		tweenSequence.Insert(0f, HOTween.To(transform, 0.5f,
											new TweenParms().Prop("localPosition", transform.localPosition - Vector3.up * 20f).Ease(EaseType.EaseInCubic)));
		tweenSequence.Play();
	}

	// 이펙트포인트에 따른 회전 값 적용
	private void SetRotation()
	{
		// x is checked before y. For a tile at (3,2) with effect point (4,2), x = 1 gives 0°. Any
		// other offset leaves the current rotation as it is.
		Point relativePoint = new Point(effectPoint[0].x - point.x, effectPoint[0].y - point.y);
		if (relativePoint.x == 1)
		{
			transform.localEulerAngles = Vector3.zero;
		}
		else if (relativePoint.x == -1)
		{
			transform.localEulerAngles = Vector3.up * 180f;
		}
		else if (relativePoint.y == 1)
		{
			transform.localEulerAngles = Vector3.up * -90f;
		}
		else if (relativePoint.y == -1)
		{
			transform.localEulerAngles = Vector3.up * 90f;
		}
	}
}
