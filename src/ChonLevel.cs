/*
 * Styles and handles a level button whose GameObject name is its level number, compared against
 * the saved Maxlv value. A click saves the level as _level and loads Play, but only for unlocked
 * levels.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ChonLevel : MonoBehaviour {
	public Sprite[] LsSprite;
	public GameObject Effect;

	// Use this for initialization
	void Start () {
		GetComponent<Button>().onClick.AddListener(itemlevelclick);
		// With Maxlv 4, button 3 gets LsSprite[2] and the effect, button 4 gets LsSprite[1], and
		// button 5 gets LsSprite[0].
		if (Convert.ToInt32(this.name) < PlayerPrefs.GetFloat("Maxlv", 1) )
		{
			GetComponent<Image>().sprite = LsSprite[2];
			Effect.SetActive(true);
		}
		else
			if (Convert.ToInt32(this.name) == PlayerPrefs.GetFloat("Maxlv", 1))
		{
			GetComponent<Image>().sprite = LsSprite[1];
			Effect.SetActive(false);
		}
		else
		{
			GetComponent<Image>().sprite = LsSprite[0];
			Effect.SetActive(false);
		}

		
		GetComponent<Image>().SetNativeSize();	
	}



private void itemlevelclick()
	{
        SoundManagerController.Instance.PlaySound(SoundTypes.TouchBtn);
        if (Convert.ToSingle(this.name) <= PlayerPrefs.GetFloat("Maxlv", 1))
	 {
		PlayerPrefs.SetFloat("_level", Convert.ToSingle(this.name));
		
		SceneManager.LoadScene("Play");
	 }
	}
	
}
