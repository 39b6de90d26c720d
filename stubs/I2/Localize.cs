// Stand-in for I2 Localization: Localize, the component that shows its term's text in the text on its object, again whenever the language changes.
using TMPro;
using UnityEngine;

namespace I2.Loc
{
	public class Localize : MonoBehaviour
	{
		/// <summary>The term of the language source whose text is shown.</summary>
		public string Term;

		void OnEnable()
		{
			OnLocalize();
			LocalizationManager.OnLocalizeEvent += OnLocalize;
		}

		void OnDisable()
		{
			LocalizationManager.OnLocalizeEvent -= OnLocalize;
		}

		/// <summary>Sets the text to the term's text in the current language.</summary>
		public void OnLocalize()
		{
			GetComponent<TMP_Text>().text = LocalizationManager.GetTermTranslation(Term);
		}
	}
}
