/*
 * Translates text holding markers of the form %key% through a comma-separated resource named
 * translation, loaded once into a static dictionary shared by every instance. Each instance
 * watches its TextMesh or UI Text in LateUpdate and rewrites it for the current language index,
 * also swapping in that language's font.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class Localizer : MonoBehaviour {
	/// <summary>
	/// Column index into each row's values, so fonts needs an entry for every index used.
	/// </summary>
	public static int lang = 0;
	public Font[] fonts;

	static Dictionary<string, string[]> dictionary;
	static string[] keys;

	TextMesh tm;
	UnityEngine.UI.Text txt;
	static Func<string, string> k;

	/// <summary>
	/// These three are shared by both the TextMesh and the UI Text branches below.
	/// </summary>
	string lastSet = string.Empty;
	int lastLang = -1;
	string cachedlast = string.Empty;

	static void CheckLoaded() {
		if (dictionary != null) {
			return;
		}

    	TextAsset bindata = Resources.Load ("translation") as TextAsset;
    	string data = bindata.text;
    	string[] lines = data.Split('\n');

    	dictionary = new Dictionary<string, string[]>();

    	// Row 0 is a header. A row key,Hi;there,Hallo becomes %key% with values Hi,there and
    	// Hallo, as semicolons become commas and tildes become line breaks; a repeated key keeps
    	// its last row.
    	for (int i=1; i<lines.Length; i++) {
    		string line = lines[i];
    		string[] ss = line.Split(',');
    		// A blank row, such as the one after a final newline, has no language columns.
    		if (ss.Length < 2) {
    			continue;
    		}
    		string key = "%" + ss[0] + "%";
    		string[] value = ss.Skip(1).Select(t => t.Trim()).ToArray();
    		for(int j=0; j<value.Length; j++) {
    			value[j] = value[j].Replace(";", ",");
    			value[j] = value[j].Replace("~", "\n");
    		}
    		dictionary[key] = value;
    	}

    	keys = dictionary.Keys.ToArray();
	}

	/// <summary>
	/// Needs CheckLoaded to have run first, as keys stays null until then; every known marker in s
	/// is replaced with the current language's value.
	/// </summary>
	public static string DoReplace(string s) {
    	foreach(string key in keys) {
    		s = s.Replace(key, dictionary[key][lang]);
    	}
    	return s;
	}

    void Start() {
    	// Read again whenever an instance starts; GetInt returns 0 when nothing is stored.
    	lang = PlayerPrefs.GetInt("lang");
    	CheckLoaded();

    	tm = GetComponent<TextMesh>();
    	txt = GetComponent<UnityEngine.UI.Text>();
	}

	void LateUpdate() {
		if (tm) {
			if (tm.text != lastSet || lang != lastLang) {
				Debug.Log(lang);
				// Text set from outside is cached so a language switch translates from its markers.
				if (tm.text != lastSet) {
					cachedlast = tm.text;
				}
				tm.text = DoReplace(cachedlast);
		    	lastSet = tm.text;
		    	lastLang = lang;
		    	tm.font = fonts[lang];
		    	tm.GetComponent<MeshRenderer>().material = fonts[lang].material;
			}
		}
		
		if (txt) {
			if (txt.text != lastSet || lang != lastLang) {
				// UI text is cached only while it still holds markers; on a language change with
				// no markers left, the cached source is restored and translated again.
				if (txt.text.IndexOf("%") >= 0) {
					cachedlast = txt.text;
				} else {
					if (lang != lastLang) {
						txt.text = cachedlast;
					}
				}
				txt.text = DoReplace(txt.text);
		    	lastSet = txt.text;
		    	lastLang = lang;
		    	txt.font = fonts[lang];
		    	txt.material = fonts[lang].material;
			}
		}
    }
}
