/*
 * On each enable, also in the editor, sets the attached Text to the label for labelId.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class LocalizeText : MonoBehaviour {

	[SerializeField]
	string labelId;

	public void OnEnable () {
		Translate();
	}

	public void Update () {
	}

	public void Translate()
	{
		GetComponent<Text>().text = LanguageManager.Instance.GetLabel (labelId).Replace("\\n","\n");
	}
}
