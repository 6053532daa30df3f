using UnityEngine;

/// <summary>
/// The host's part for scene 0 (boot), as the scene would hold it: the persistent "GameManager"
/// object with its loading UI, and the inspector values GameManager reads.
/// </summary>
public static class BootScene
{
	public static GameManager Build()
	{
		var root = new GameObject("GameManager");
		root.SetActive(false);
		root.AddComponent<ReadSceneNames>();
		root.AddComponent<AudioSource>();
		root.AddComponent<TweenAlpha>().enabled = false;
		GameManager manager = root.AddComponent<GameManager>();
		manager.myTip = "";
		manager.myTips = new string[20];
		manager.LevelCriteria = new string[50];
		for (int level = 0; level < 50; level++)
			manager.LevelCriteria[level] = (1 + level / 10) + "," + (level / 25) + "," + (60 + 5 * level) + "," + (1 + level / 10);
		manager.FadePanel = Child(root, "FadePanel");
		manager.FadePanel.AddComponent<UIPanel>();
		GameObject loadingUI = Child(root, "LoadingUI");
		manager.LoadingLabel = Child(loadingUI, "LoadingLabel").AddComponent<UILabel>();
		manager.myLoadingTipLabel = Child(loadingUI, "TipLabel").AddComponent<UILabel>();
		manager.LoadingIvanTweenPos = Child(loadingUI, "Ivan").AddComponent<TweenPosition>();
		manager.LoadingIvanTweenPos.enabled = false;
		root.SetActive(true);
		return manager;
	}

	static GameObject Child(GameObject parent, string name)
	{
		var child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}
}
