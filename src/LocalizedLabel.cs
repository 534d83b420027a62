/*
 * Fills a TextMeshPro label with the text for a key from the game's Locale, and picks the font for
 * the current language. Awake caches the locale and the label. Start applies key when it was set
 * and autoUpdate is on. setKey can be called later to switch to another key.
 */
using UnityEngine;

public class LocalizedLabel : MonoBehaviour {
	public bool uppercase;
	/// <summary>
	/// The literal string "null" means no key was set.
	/// </summary>
	public string key = "null";
	public bool autoUpdate = true;

	private Locale locale;
	private TMPro.TextMeshPro txt;
	private int curLoc;
	private int timer = 20;

	void Awake () {
		locale = GameModel.GetInstance ().locale;
		txt = GetComponent<TMPro.TextMeshPro> ();
	}

	void Start () {
		if (key != "null" && autoUpdate) {
			setKey (key);
		}
	}

	public void setKey (string _key) {
		// A null or empty key clears the label instead of looking anything up.
		bool isKey = _key != string.Empty && _key != null;
		if (isKey) {
			key = _key;
			setText (locale.textByKey (_key));
			setFont (locale.CurrentLocale);
		} else {
			txt.text = string.Empty;
		}
	}

	void setText (string t) {
		// Turns the two-character sequence backslash-n from the locale text into real line breaks.
		t = t.Replace ("\\n", "\n");
		if (!uppercase) {
			txt.text = t;
		} else {
			txt.text = t.ToUpper ();
		}
	}

	void setFont (string _loc) {
		// Only "japanese" and "chinese" get font_ierogliph; every other locale name gets font_abc.
		if (_loc == "japanese" || _loc == "chinese") {
			txt.font = GUIManager.Instance.font_ierogliph;
		} else {
			txt.font = GUIManager.Instance.font_abc;
		}
	}

	// Update is called once per frame
	void Update () {
	}
}
