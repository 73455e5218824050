
/// <summary>
/// Sound categories, plus play/stop and pause/resume contracts that sound players implement.
/// </summary>
public enum eSoundMusic
{
	//背景音乐
	BackMusic,

	//舞池音乐
	DanceMusic,

	//特效音乐
	EftMusic,

	//剧情音乐
	DialogMusic,
}

public interface ISoundMusic
{
	void Play(string path);

	void Stop();
}

public interface IPauseMusic
{
	void Pause();

	void PlayPause();
}
