/*
 * The player's block on the grid. point holds one grid cell per unit of block length. direction
 * records the axis the block lies along, and NONE means it is standing. Set places the block and
 * stores the OnAction callback. Move updates the cells and rolls the block by rotating the root
 * transform about an edge, which TransformReady prepares by detaching the visual child obj, moving
 * the root to the pivot and reattaching it. Death, Clear, Teleportation, MovingWalker and
 * SizeChange play the other tile reactions. Move and Drop end by invoking OnAction; the remaining
 * animations reset state to NONE.
 */
using UnityEngine;
using System;
using Holoville.HOTween;
using Data;

public class Cube : BMRecycler
{
    [SerializeField] private MeshRenderer material; // 큐브의 오브젝트를 보유하고 있는 머티리얼에 대한 레퍼런스
    [SerializeField] private GameObject obj; // 큐브 안의 오브젝트 변수

    public CUBE_TYPE type = CUBE_TYPE.NORMAL;
    public CUBE_DIRECTION direction = CUBE_DIRECTION.NONE;
    public CUBE_STATE state;
    public Point[] point;

    /// <summary>
    /// Set stores this callback and Death replaces it. Move and Drop invoke it when their animation
    /// ends.
    /// </summary>
    private Action OnAction;

    /// <summary>
    /// 큐브를 기본적인 위치로 초기화 하는 함수
    /// </summary>
    /// <param name="_type">큐브의 길이</param>
    /// <param name="_point">큐브 길이에 따른 2차원상의 위치</param>
    /// <param name="_isSetAniPos">초기화 애니매이션을 위한 예외 처리 변수</param>
    /// <param name="_action">초기화에 사용</param>
    public void Set(CUBE_TYPE _type, Point _point, bool _isSetAniPos, Action _action)
    {
        direction = CUBE_DIRECTION.NONE;
        state = CUBE_STATE.NONE;

        // 큐브를 초기화
        type = _type;
        // (int)_type serves as the block length in cells. The child is raised by half its height
        // so its base sits at the root. Example: a length of 2 with cubeSize.y 1 gives y 1 and a
        // scale y of 2.
        obj.transform.localPosition = (int)_type * Bloxorz.cubeSize.y * 0.5f * Vector3.up;
        obj.transform.localEulerAngles = Vector3.zero;
        obj.transform.localScale = new Vector3(Bloxorz.cubeSize.x, Bloxorz.cubeSize.y * (int)_type, Bloxorz.cubeSize.z);

        // 2차원상의 위치를 초기화 시킨다.
        point = new Point[(int)_type];
        for (int i = 0; i < point.Length; i++)
            point[i] = _point;

        // 3차원상의 위치를 초기화 시킨다 ( 입력값에 따라서 초기화 애니메이션을 넣어줄 수 있음 )
        transform.localPosition = Bloxorz.GetWorldPos(new Vector3(_point.x, _isSetAniPos ? 20f : Bloxorz.tileSize.y * 0.5f, _point.y));
        transform.localEulerAngles = Vector3.zero;
        transform.localScale = Vector3.one;

        OnAction = _action;
    }

    /// <summary>
    /// 초기화 연출에 사용될 상하 이동으로 인해 사정없이 재설정되는 Material Texture
    /// 에 대한 보정 함수
    /// </summary>
    public void SetMaterial(Material _material)
    {
        material.material = _material;
    }

    public void SetTexture()
    {
        material.material.mainTexture = Resources.Load("Cube_Textures/" + DataContainer<Root>.Data.skinData[DataContainer<Root>.Data.gameData.record.currSkinIndex].name) as Texture;
    }

    /// <summary>
    /// 큐브 움직임을 관여하는 함수로 큐브 길이에 따라서 처리될 point의 길이가 달라짐.
    /// 예를 들어 큐브의 상태가 누운상태가 최대 2로 길이가 나오게 됨으로 point의 길이는 2로 나옴.
    /// 세로형 ( ■ ) 일때는 1, 가로형 ( ▤ ) 일때는 2, 세로로 2개 쌓인형일때는 2 이런식으로 바뀜
    /// </summary>
    /// <param name="_direction">큐브 움직임 방향</param>
    public void Move(CUBE_DIRECTION _direction)
    {
        Point nextPoint;
        Vector3 conditioningValue, rotationValue;

        SetMoveInfo(_direction, out nextPoint, out conditioningValue, out rotationValue);

        // For SHORT, only the single cell shifts. Longer blocks take one of three branches
        // depending on their current lying axis.
        switch (type)
        {
            case CUBE_TYPE.SHORT:
                point[0].Set(point[0].x + nextPoint.x, point[0].y + nextPoint.y);
                break;

            case CUBE_TYPE.NORMAL:
            case CUBE_TYPE.LONG:
                // Standing block tips over: cell i moves by i+1 steps. Example: standing at (2,3)
                // and moving RIGHT gives (3,3),(4,3), and the block then lies along RIGHT.
                if (direction == CUBE_DIRECTION.NONE)
                {
                    // 방향 초기값이 없을 경우
                    for (int i = 0; i < point.Length; i++)
                        point[i].Set(point[i].x + nextPoint.x * (i + 1), point[i].y + nextPoint.y * (i + 1));
                    direction = _direction;
                }
                else if ((int)_direction % 2 == (int)direction % 2)
                {
                    // 일어났다서다를 반복할 경우
                    int index = _direction == direction ? point.Length - 1 : 0;
                    point[0].Set(point[index].x + nextPoint.x, point[index].y + nextPoint.y);
                    for (int i = 1; i < point.Length; i++)
                        point[i] = point[0];
                    direction = CUBE_DIRECTION.NONE;
                }
                else
                {
                    // 숫자배열 -1, -1, 2 의 상태일 때 z축을 회전할 경우
                    for (int i = 0; i < point.Length; i++)
                        point[i].Set(point[i].x + nextPoint.x, point[i].y + nextPoint.y);
                }
                break;
        }

        // for move animation
        TransformReady(point[0], conditioningValue);

        // state setting
        state = CUBE_STATE.MOVE;

        Sequence sequence = new Sequence(new SequenceParms().OnComplete(() => { OnAction(); }));
        // A 90° linear turn of the root about the pivot over 0.17 s carries the reattached child
        // into its new position.
        sequence.Insert(0f, HOTween.To(transform, 0.17f, new TweenParms().Prop("localRotation", rotationValue).Ease(EaseType.Linear)));
        sequence.Play();
    }

    public void Clear()
    {
        // The pivot goes to the cell itself, with no offset, since the block sinks in place.
        TransformReady(point[0], Vector3.zero);

        Sequence sequence = new Sequence(new SequenceParms().OnComplete(() =>
        {
            BMSoundHelper.Play("Finish");
            transform.localPosition -= Vector3.up * 0.1f;
            state = CUBE_STATE.NONE;
        }));
        // Height shrinks by one unit over 0.3 s. The completion then lowers the block a further
        // 0.1 and sets the state to NONE.
        sequence.Insert(0f, HOTween.To(transform, 0.3f, new TweenParms().Prop("localScale", transform.localScale - Vector3.up).Ease(EaseType.EaseInCubic)));
        sequence.Play();
    }

    /// <summary>
    /// _dropPointIndex picks which occupied cell the block tips over before falling.
    /// </summary>
    public void Death(CUBE_DIRECTION _direction, int _dropPointIndex, Action _action)
    {
        OnAction = _action;

        Point nextPoint;
        Vector3 conditioningValue, rotationValue;

        SetMoveInfo(_direction, out nextPoint, out conditioningValue, out rotationValue);
        TransformReady(point[_dropPointIndex], conditioningValue);

        Sequence sequence = new Sequence(new SequenceParms().OnComplete(() => { Drop(); }));
        // With NONE, the rotation is zero and the duration is 0, so the fall starts at once.
        sequence.Insert(0f, HOTween.To(transform, _direction == CUBE_DIRECTION.NONE ? 0.0f : 0.2f, new TweenParms().Prop("localRotation", rotationValue).Ease(EaseType.Linear)));
        sequence.Play();
    }

    private void Drop()
    {
        Sequence sequence = new Sequence(new SequenceParms()
            .OnStart(() => { BMSoundHelper.Play("Dropout"); })
            .OnComplete(() => { OnAction(); }));
        // The block falls 20 units over 0.3 s, then calls the OnAction passed to Death.
        sequence.Insert(0f, HOTween.To(transform, 0.3f, new TweenParms().Prop("localPosition", transform.localPosition - Vector3.up * 20f).Ease(EaseType.EaseInCubic)));
        sequence.Play();
    }

    public void Teleportation(Point _effectPoint)
    {
        // The pivot is taken at the old cell before the cells are overwritten.
        TransformReady(point[0], Vector3.zero);

        // All cells collapse onto the target, so the block arrives standing.
        for (int i = 0; i < point.Length; i++)
            point[i].Set(_effectPoint);

        Sequence sequence = new Sequence(new SequenceParms().OnComplete(() => {
            BMSoundHelper.Play("Teleport");
            transform.localPosition = transform.localPosition - Vector3.up * 0.1f;
            // With _isMoveChild true, the child stays attached and moves with the root to the new
            // cell.
            TransformReady(point[0], Vector3.zero, true);
            InitScale();
        }));
        sequence.Insert(0f, HOTween.To(transform, 0.3f, new TweenParms().Prop("localScale", transform.localScale - Vector3.up).Ease(EaseType.EaseInCubic)));
        sequence.Play();
    }

    private void InitScale()
    {
        Sequence sequence = new Sequence(new SequenceParms().OnComplete(() => {
            BMSoundHelper.Play("Teleport");
            transform.localPosition = transform.localPosition + Vector3.up * 0.1f;
            state = CUBE_STATE.NONE;
        }));
        // After a 0.1 s delay the height grows back by one unit. The completion then raises the
        // block 0.1 and sets the state to NONE.
        sequence.Insert(0.1f, HOTween.To(transform, 0.2f, new TweenParms().Prop("localScale", transform.localScale + Vector3.up).Ease(EaseType.EaseInCubic)));
        sequence.Play();
    }

    public void MovingWalker(Point _effectPoint)
    {
        TransformReady(point[0], Vector3.zero);

        // The offset must be computed from the old point[0] before the loop below overwrites the
        // cells.
        Vector3 tilePos = new Vector3((_effectPoint.x - point[0].x) * Bloxorz.tileSize.x, 0f, (_effectPoint.y - point[0].y) * Bloxorz.tileSize.z);

        for (int i = 0; i < point.Length; i++)
            point[i].Set(_effectPoint);

        Sequence sequence = new Sequence(new SequenceParms()
            .OnStart(() => { BMSoundHelper.Play("Moving"); })
            .OnComplete(() => { state = CUBE_STATE.NONE; }));
        sequence.Insert(0f, HOTween.To(transform, 0.2f, new TweenParms().Prop("localPosition", transform.localPosition + tilePos).Ease(EaseType.EaseInCubic)));
        sequence.Play();
    }

    public void SizeChange()
    {
        TransformReady(point[0], Vector3.zero);
        obj.transform.localEulerAngles = Vector3.zero;

        // 크기변환 방식임
        Vector3 pos = Vector3.zero;

        // Toggles NORMAL to SHORT. Any other type takes the else branch and becomes NORMAL.
        if (type == CUBE_TYPE.NORMAL)
        {
            type = CUBE_TYPE.SHORT;
            // Shrinking lowers the child's center by half a cube height, and the point array keeps
            // only the first cell.
            pos = obj.transform.localPosition + Bloxorz.cubeSize.y * -0.5f * Vector3.up;

            Point point = this.point[0];
            this.point = new Point[] { point };
        }
        else
        {
            type = CUBE_TYPE.NORMAL;
            pos = obj.transform.localPosition + Bloxorz.cubeSize.y * 0.5f * Vector3.up;

            Point point = this.point[0];
            this.point = new Point[] { point, point };
        }

        Sequence sequence = new Sequence(new SequenceParms()
            .OnStart(() => { BMSoundHelper.Play("Conversion"); })
            .OnComplete(() => { state = CUBE_STATE.NONE; }));
        sequence.Insert(0f, HOTween.To(obj.transform, 0.2f, new TweenParms().Prop("localPosition", pos).Ease(EaseType.EaseInCubic)));
        // The target height is the new length times cubeSize.y; position and scale tween together
        // over 0.2 s.
        sequence.Insert(0f, HOTween.To(obj.transform, 0.2f, new TweenParms().Prop("localScale", new Vector3(Bloxorz.cubeSize.x, (int)type * Bloxorz.cubeSize.y, Bloxorz.cubeSize.z)).Ease(EaseType.EaseInCubic)));
        sequence.Play();
    }

    /// <summary>
    /// Returns the grid step, the pivot offset and the rotation for a direction. NONE or any other
    /// value yields all zeros.
    /// </summary>
    private void SetMoveInfo(CUBE_DIRECTION _direction, out Point _nextPoint, out Vector3 _conditioningValue, out Vector3 _rotationValue)
    {
        switch (_direction)
        {
            case CUBE_DIRECTION.UP:
                _nextPoint = new Point(0, 1);
                _conditioningValue = Bloxorz.tileSize.z * 0.5f * Vector3.back;
                _rotationValue = 90f * Vector3.right;
                break;

            case CUBE_DIRECTION.RIGHT:
                _nextPoint = new Point(1, 0);
                _conditioningValue = Bloxorz.tileSize.z * 0.5f * Vector3.left;
                _rotationValue = 90f * Vector3.back;
                break;

            case CUBE_DIRECTION.DOWN:
                _nextPoint = new Point(0, -1);
                _conditioningValue = Bloxorz.tileSize.z * 0.5f * Vector3.forward;
                _rotationValue = 90f * Vector3.left;
                break;

            case CUBE_DIRECTION.LEFT:
                _nextPoint = new Point(-1, 0);
                _conditioningValue = Bloxorz.tileSize.z * 0.5f * Vector3.right;
                _rotationValue = 90f * Vector3.forward;
                break;

            default:
                _nextPoint = new Point(0, 0);
                _conditioningValue = Vector3.zero;
                _rotationValue = Vector3.zero;
                break;
        }
    }

    private void TransformReady(Point _readyPoint, Vector3 _conditioningValue, bool _isMoveChild = false)
    {
        if (!_isMoveChild)
            obj.transform.parent = transform.parent; // 큐브의 Child를 해제 시켜준다 ( 애니메이션을 위해 )

        // Keeps the root's current height, so only x and z jump to the pivot.
        Vector3 prePos = Bloxorz.GetWorldPos(new Vector3(_readyPoint.x, transform.localPosition.y, _readyPoint.y));
        transform.localPosition = new Vector3(prePos.x + _conditioningValue.x, prePos.y, prePos.z + _conditioningValue.z);
        transform.localEulerAngles = Vector3.zero;

        obj.transform.parent = transform; // 큐브의 Child를 이어 붙여준다 ( 애니메이션을 위해 )
    }
}
