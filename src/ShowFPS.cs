using UnityEngine;

public class ShowFPS : MonoBehaviour
{

	public static ShowFPS instance;

	private float updateInterval = 0.5F;
	public bool isShow = false;
	void Awake(){
		instance = this;
	}
	int frames = 0;//帧数
	string fps;
	float accum = 0;//时间间隔（0.5s）内的FPS
	float timeLeft;//剩余时间（每0.5s更新FPS值）

	void Start()
	{
		timeLeft = updateInterval;
	}

	void Update()
	{
		//计算0.5s
		timeLeft -= Time.deltaTime;
		//计算时间内的FPS，Time.timeScale:时间加速
		accum += Time.timeScale / Time.deltaTime;
		++frames;

		// Refreshes the text about every 0.5 s of scaled time. Before the first refresh, fps is
		// null and the label shows only "FPS:".
		if (timeLeft <= 0.0)//0.5s刷新
		{
			fps = (accum / frames).ToString("f2");
			timeLeft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}
	}

	void OnGUI()
	{
		if (isShow) {
			// A new style is allocated on every OnGUI call while the display is shown.
			GUIStyle fontsy = new GUIStyle ();
			fontsy.fontSize = 60;
			fontsy.normal.textColor = Color.white;
			GUILayout.Label("FPS:"+fps, fontsy);
		}
	}
}
