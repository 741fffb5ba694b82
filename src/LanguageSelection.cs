/*
 * Fills the attached popup list with the localization's known languages, selects the active one,
 * and writes the user's later picks back to Localization.language.
 */
using UnityEngine;

[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	static EventDelegate.Callback sv;

	void Awake ()
	{
		mList = GetComponent<UIPopupList>();
		Refresh();
	}

	void Start(){
		// Reads the choice from UIPopupList.current, the list that fired onChange, rather than
		// from mList.
		EventDelegate.Add (mList.onChange, delegate() {
			Localization.language = UIPopupList.current.value;
		});
	}
	
	/// <summary>
	/// Refresh the list of languages on-screen.
	/// </summary>
	
	public void Refresh ()
	{
		if (mList != null && Localization.knownLanguages != null)
		{
			mList.Clear();

			for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
				mList.items.Add(Localization.knownLanguages[i]);
			
			mList.value = Localization.language;
		}
	}
	

}
