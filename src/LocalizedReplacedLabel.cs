/*
 * Extends LocalizedLabel with replace, which swaps every occurrence of one substring in the
 * label's current text for another.
 */
using UnityEngine;

public class LocalizedReplacedLabel : LocalizedLabel {
	public Transform chineseReplacedText;

	public void replace (string oldValue, string newValue) {
		TMPro.TextMeshPro label = GetComponent<TMPro.TextMeshPro> ();
		label.text = label.text.Replace (oldValue, newValue);
	}
}
