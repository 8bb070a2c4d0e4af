using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Draw slots of the family, from the back: SetOrderInLayer gives them orders 20, 40, 60 and 80.
/// </summary>
public enum CHARACTER_DEPTH
{
	BACK,
	SECOND,
	THIRD,
	fOURTH
}

/// <summary>
/// Settings and helpers shared by the scenes: draw order and layer by object name, the fades between
/// scenes, the end-of-level photo, voice lines said by a character, and small eases of transforms.
/// </summary>
public static class StaticParams
{
	public static bool isSound = true;
	/// <summary>
	/// Starts from the saved "isMusic" pref, where 1 means music off.
	/// </summary>
	public static bool isMusic = PlayerPrefs.GetInt("isMusic") != 1;

	const float fadeTime = 1f;

	// Runs the coroutines that no caller starts (LerpColor).
	class Routines : MonoBehaviour
	{
	}
	static Routines routines;

	#region Layers

	public static void SetOrderInLayer(string _objectName, int _order)
	{
		SetOrderInLayer(Helpers.Find(_objectName).transform, _order);
	}

	public static void SetOrderInLayer(string _objectName, CHARACTER_DEPTH _depth)
	{
		SetOrderInLayer(_objectName, ((int)_depth + 1) * 20);
	}

	/// <summary>
	/// The lowest order among the sprites becomes _order; the others keep their distance above it, so
	/// a character's parts keep their own order.
	/// </summary>
	public static void SetOrderInLayer(Transform _obj, int _order)
	{
		SpriteRenderer[] mas = _obj.GetComponentsInChildren<SpriteRenderer>(true);
		int min = int.MaxValue;
		foreach (SpriteRenderer item in mas) {
			min = Mathf.Min(min, item.sortingOrder);
		}
		foreach (SpriteRenderer item in mas) {
			item.sortingOrder = _order + item.sortingOrder - min;
		}
	}

	public static void SetLayer(string _objectName, string _sortingLayerName)
	{
		SetLayer(Helpers.Find(_objectName).transform, _sortingLayerName);
	}

	public static void SetLayer(Transform _obj, string _sortingLayerName)
	{
		foreach (SpriteRenderer item in _obj.GetComponentsInChildren<SpriteRenderer>(true)) {
			item.sortingLayerName = _sortingLayerName;
		}
	}

	#endregion Layers

	#region Scenes

	/// <summary>
	/// Fades in from black over a second.
	/// </summary>
	public static IEnumerator AutoFade()
	{
		SpriteRenderer fade = CreateFade(1f);
		yield return FadeTo(fade, 0f);
		Object.Destroy(fade.gameObject);
	}

	/// <summary>
	/// Fades out to black over a second, then loads the scene. Moves from level to level pass true,
	/// the exit to the menu false; the fade is the same.
	/// </summary>
	public static IEnumerator AutoFade(string _sceneName, bool _isLevelMove)
	{
		SpriteRenderer fade = CreateFade(0f);
		yield return FadeTo(fade, 1f);
		SceneManager.LoadScene(_sceneName);
	}

	/// <summary>
	/// Ends a level: marks it passed and the next one open, and goes back to the menu, whose map
	/// flies the level's photo to its place.
	/// </summary>
	public static IEnumerator Photo(string _doneLevel, string _nextLevel)
	{
		PlayerPrefs.SetInt(_doneLevel + "_passed", 1);
		PlayerPrefs.SetInt(_nextLevel, 1);
		MainMenuController.sScenePhotoName = _doneLevel;
		MainMenuController.sIsReturnPhotoNeed = true;
		yield return AutoFade("MainMenu", true);
	}

	// A black sprite in front of the camera.
	private static SpriteRenderer CreateFade(float _alpha)
	{
		GameObject go = new GameObject("AutoFade");
		go.transform.parent = Camera.main.transform;
		go.transform.localPosition = new Vector3(0f, 0f, 1f);
		SpriteRenderer sr = go.AddComponent<SpriteRenderer>();
		sr.sortingLayerName = "up5";
		sr.sortingOrder = 1000;
		sr.color = new Color(0f, 0f, 0f, _alpha);
		return sr;
	}

	private static IEnumerator FadeTo(SpriteRenderer _sr, float _alpha)
	{
		while (_sr.color.a != _alpha) {
			yield return null;
			_sr.color = new Color(0f, 0f, 0f, Mathf.MoveTowards(_sr.color.a, _alpha, Time.deltaTime / fadeTime));
		}
	}

	#endregion Scenes

	#region Talk

	/// <summary>
	/// Says one of the phrases, picked at random.
	/// </summary>
	public static IEnumerator Say(PlayerController _pc, string[] _phrases, bool isStrongNameEqual)
	{
		yield return Say(_pc, _phrases[Random.Range(0, _phrases.Length)], isStrongNameEqual);
	}

	/// <summary>
	/// Stops every sound and says the line; ends when the line has ended.
	/// </summary>
	public static IEnumerator Say(PlayerController _pc, string _phrase, bool isStrongNameEqual)
	{
		while (_pc.Talk(_phrase, isStrongNameEqual)) {
			yield return null;
		}
	}

	/// <summary>
	/// Runs the line on the character itself, for callers that do not start a coroutine. The name is
	/// matched exactly, so an empty phrase only stops what is playing.
	/// </summary>
	public static void Say(PlayerController _pc, string _phrase)
	{
		_pc.StartCoroutine(Say(_pc, _phrase, true));
	}

	#endregion Talk

	#region Effects

	/// <summary>
	/// A fireworks effect (the prefab Resources/Effects/Fireworks) in the middle of the view.
	/// </summary>
	public static void PushEffectFireworks()
	{
		Vector3 pos = Camera.main.transform.position;
		Object.Instantiate(Resources.Load<GameObject>("Effects/Fireworks"), new Vector3(pos.x, pos.y, 0f), Quaternion.identity);
	}

	/// <summary>
	/// Fades the sprites of the object to _alpha percent opacity over a second. The fade starts at
	/// once, also when no coroutine runs what is returned, which waits for its end.
	/// </summary>
	public static IEnumerator LerpColor(GameObject _go, int _alpha)
	{
		if (!routines) {
			routines = new GameObject("StaticParams").AddComponent<Routines>();
		}
		return WaitFor(routines.StartCoroutine(LerpColorProcess(_go, _alpha / 100f)));
	}

	private static IEnumerator WaitFor(Coroutine _routine)
	{
		yield return _routine;
	}

	private static IEnumerator LerpColorProcess(GameObject _go, float _alpha)
	{
		SpriteRenderer[] mas = _go.GetComponentsInChildren<SpriteRenderer>(true);
		bool done = false;
		while (!done) {
			done = true;
			foreach (SpriteRenderer item in mas) {
				Color c = item.color;
				c.a = Mathf.MoveTowards(c.a, _alpha, Time.deltaTime / fadeTime);
				item.color = c;
				done = done && c.a == _alpha;
			}
			yield return null;
		}
	}

	public static IEnumerator Rotate(Transform _from, Transform _to)
	{
		while (_from.rotation != _to.rotation) {
			_from.rotation = Quaternion.Lerp(_from.rotation, _to.rotation, Time.deltaTime * 5f);
			yield return null;
		}
		_from.rotation = _to.rotation;
	}

	public static IEnumerator Scale(Transform _obj, Vector3 _targetScale)
	{
		return Scale(_obj, _targetScale, 5f);
	}

	public static IEnumerator Scale(Transform _obj, Vector3 _targetScale, float _speed)
	{
		while (Vector3.Distance(_obj.localScale, _targetScale) > 0.005f) {
			_obj.localScale = Vector3.Lerp(_obj.localScale, _targetScale, Time.deltaTime * _speed);
			yield return null;
		}
		_obj.localScale = _targetScale;
	}

	public static IEnumerator MoveToCorrectPlace(Transform _from, Transform _to)
	{
		return MoveToCorrectPlace(_from, _to, 5f);
	}

	/// <summary>
	/// Eases the position to the target's at the speed, as DragGame.MoveToCorrectPlace does.
	/// </summary>
	public static IEnumerator MoveToCorrectPlace(Transform _from, Transform _to, float _speed)
	{
		while (Vector2.Distance(_from.position, _to.position) > 0.005f) {
			_from.position = Vector2.Lerp(_from.position, _to.position, Time.deltaTime * _speed);
			yield return null;
		}
	}

	#endregion Effects

	/// <summary>
	/// The numbers 0 to _max, both included, in random order.
	/// </summary>
	public static int[] GenerateRandomMas(int _max)
	{
		int[] mas = new int[_max + 1];
		for (int i = 0; i <= _max; i++) {
			mas[i] = i;
		}
		for (int i = _max; i > 0; i--) {
			int j = Random.Range(0, i + 1);
			int t = mas[i];
			mas[i] = mas[j];
			mas[j] = t;
		}
		return mas;
	}
}
