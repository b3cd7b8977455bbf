/// <summary>
/// A screen or popup that Scene opens; param is what the opener hands on.
/// </summary>
public interface IGameScene
{
	void OnEnterScene(object param);
	void OnLeaveScene();
}
