/*
 * Runs the in-game shop. Coin and item counts live in PlayerPrefs, and skin ownership and prices
 * come from the static CreatDataJson.player array. Start copies these values into every counter
 * Text. The item purchase handlers call Start again after buying, so all displays refresh. The tab
 * buttons swap between the item and skin panels. ButtonMuaSkin buys or equips a skin and shows the
 * result in the ThongbaohetCoin message object.
 */
using UnityEngine;
using UnityEngine.UI;
public class ShopManager : MonoBehaviour {
	public Text lightning, speedup, Baoveprotect, txtSoluongCoin, txtCoinMaplv, txtCoinPlay,txtspeedupPlay,txtlightningPlay,txtbaovePlay,txtItemhut;
	public GameObject ShopPanel, Player,ThongbaohetCoin,PanelItem,PanelSkin;
	public Button BtnItem, BtnSkin;
	public Text TextSkin1, TextSkin2, TextSkin3;
	public Sprite[] listBtnShop = new Sprite[2];
	/// <summary>
	/// Start is also called after each item purchase, so it must stay safe to run more than once.
	/// The optional in-play and map Text fields are null-checked because they may not be assigned
	/// in every scene.
	/// </summary>
	public void Start () {
		lightning.text = PlayerPrefs.GetInt("lightning",0).ToString ();
		speedup.text = PlayerPrefs.GetInt ("itemhut", 0).ToString ();
		Baoveprotect.text = PlayerPrefs.GetInt ("protect", 0).ToString ();
		txtItemhut.text = PlayerPrefs.GetInt ("itemhut", 0).ToString ();
		if (txtlightningPlay != null) {
			txtlightningPlay.text = PlayerPrefs.GetInt ("lightning", 0).ToString ();
		}
		if (txtspeedupPlay != null) {
			txtspeedupPlay.text = PlayerPrefs.GetInt ("itemhut", 0).ToString ();
		}
		if (txtbaovePlay != null) {
			txtbaovePlay.text = PlayerPrefs.GetInt ("protect", 0).ToString ();
		}

		txtSoluongCoin.text = PlayerPrefs.GetInt ("_coin", 0).ToString ();
		if (txtCoinMaplv != null) {
			txtCoinMaplv.text = PlayerPrefs.GetInt ("_coin", 0).ToString ();
		}
		if (txtCoinPlay != null) {
			txtCoinPlay.text = PlayerPrefs.GetInt ("_coin", 0).ToString ();
		}
		PanelItem.SetActive (true);
		PanelSkin.SetActive (false);
		ButtonItem ();
		ThongbaohetCoin.SetActive (false);
		// Indices 1 to 3 of CreatDataJson.player map to TextSkin1 to TextSkin3. An active value of
		// 1 means the skin is owned, so its label shows "Done".
		if (CreatDataJson.player [1].active == 1) {
			TextSkin1.text = "Done";
			TextSkin1.fontSize = 20;
		}
		if (CreatDataJson.player [2].active == 1) {
			TextSkin2.text = "Done";
			TextSkin2.fontSize = 20;
		}
		if (CreatDataJson.player [3].active == 1) {
			TextSkin3.text = "Done";
			TextSkin3.fontSize = 20;
		}
	}
	/// <summary>
	/// Each item costs 10 coins. With 25 coins, one press leaves 15 coins and adds 1 lightning, and
	/// Start then redraws every counter. With fewer than 10 coins nothing is saved, and the message
	/// animation replays from the start.
	/// </summary>
	public void btnLightning(){
		SoundManagerController.Instance.PlaySound(SoundTypes.TouchBtn);
		int temp = PlayerPrefs.GetInt ("_coin", 0);
		if (PlayerPrefs.GetInt ("_coin", 0) >= 10) { PlayerPrefs.SetInt ("_coin", temp - 10);
			PlayerPrefs.SetInt ("lightning", PlayerPrefs.GetInt ("lightning", 0) + 1);
            Start ();
		} else {
			ThongbaohetCoin.SetActive (true);
			ThongbaohetCoin.GetComponent<Text>().text = "You have not enough coin!";
            ThongbaohetCoin.GetComponent<Animator>().Play(0, -1, 0f);
        }

	}
	/// <summary>
	/// This is the same 10-coin purchase flow as btnLightning, but it increments the "itemhut"
	/// count.
	/// </summary>
	public void btnItemhut(){
		SoundManagerController.Instance.PlaySound(SoundTypes.TouchBtn);
		int temp =  PlayerPrefs.GetInt("_coin",0);
		if ( PlayerPrefs.GetInt("_coin",0) >= 10 ) { PlayerPrefs.SetInt ("_coin", temp - 10);
			PlayerPrefs.SetInt ("itemhut", PlayerPrefs.GetInt ("itemhut", 0) + 1);
            Start ();
		} else {
			ThongbaohetCoin.SetActive (true);
			ThongbaohetCoin.GetComponent<Text>().text = "You have not enough coin!";
            ThongbaohetCoin.GetComponent<Animator>().Play(0, -1, 0f);
        }
	}
	/// <summary>
	/// This is the same 10-coin purchase flow, but it increments the "protect" count.
	/// </summary>
	public void btnProtect(){
		SoundManagerController.Instance.PlaySound(SoundTypes.TouchBtn);
		int temp =  PlayerPrefs.GetInt("_coin",0);
		if ( PlayerPrefs.GetInt("_coin",0) >= 10 ) { PlayerPrefs.SetInt ("_coin", temp - 10);
			PlayerPrefs.SetInt ("protect", PlayerPrefs.GetInt ("protect", 0) + 1);
            Start ();
		} else {
			ThongbaohetCoin.SetActive (true);
			ThongbaohetCoin.GetComponent<Text>().text = "You have not enough coin!";
            ThongbaohetCoin.GetComponent<Animator>().Play(0, -1, 0f);
        }
	}
	/// <summary>
	/// Closes the shop and sets timeScale back to 1. Game_PlayerControl is touched only when a
	/// Player object is assigned, which keeps the call out of scenes without one.
	/// </summary>
	public void btnTatShop(){
		SoundManagerController.Instance.PlaySound(SoundTypes.TouchBtn);
		ShopPanel.SetActive(false);
		Time.timeScale = 1;
		if(Player != null){
			Game_PlayerControl.Instance.isPause = false;
		}

	}
	/// <summary>
	/// The selected tab always gets listBtnShop[0] and the other tab gets listBtnShop[1], so the
	/// array needs at least two sprites.
	/// </summary>
	public void ButtonItem(){
		PanelItem.SetActive(true);
		PanelSkin.SetActive (false);
		BtnItem.GetComponent<Image>().sprite = listBtnShop [0];
		BtnSkin.GetComponent<Image>().sprite = listBtnShop [1];
	}
	public void ButtonSkin(){
		PanelItem.SetActive(false);
		PanelSkin.SetActive (true);
		BtnItem.GetComponent<Image>().sprite = listBtnShop [1];
		BtnSkin.GetComponent<Image>().sprite = listBtnShop [0];
	}
	/// <summary>
	/// The purchase goes ahead if the player can afford the skin or already owns it. An owned skin
	/// is equipped again without charge. A new purchase deducts giatien: with 50 coins and a price
	/// of 30, 20 coins remain. It also marks the skin active and saves it through
	/// SetDataPlayerShop.
	/// </summary>
	public void ButtonMuaSkin(int id){
		int temp =  PlayerPrefs.GetInt("_coin",0);
		if (temp >=  CreatDataJson.player [id].giatien || CreatDataJson.player[id].active == 1) {
			if (CreatDataJson.player [id].active == 0) {
				if (id == 1) {
					TextSkin1.text = "Done";
					TextSkin1.fontSize = 20;
				} else {
					if (id == 2) {
						TextSkin2.text = "Done";
						TextSkin2.fontSize = 20;
					} else if (id == 3) {
						TextSkin3.text = "Done";
						TextSkin3.fontSize = 20;
					}
				}
				PlayerPrefs.SetInt ("_coin", temp - CreatDataJson.player[id].giatien);
				txtSoluongCoin.text = PlayerPrefs.GetInt("_coin",0).ToString();
				CreatDataJson.player [id].active = 1;
				CreatDataJson.Instance.SetDataPlayerShop ();
			}
			// The saved value is the entry's own id field, not the array index.
			PlayerPrefs.SetInt ("skinplayer",  CreatDataJson.player [id].id);
			if(Game_PlayerControl.Instance != null){
				Game_PlayerControl.Instance.SetSkinPlayer ();
			}
			ThongbaohetCoin.GetComponent<Text> ().text = "Set Skin Succerfull!";
		} else {
			ThongbaohetCoin.GetComponent<Text> ().text = "You have not enough coin!";
		}
		if (txtCoinMaplv != null) {
			txtCoinMaplv.text =PlayerPrefs.GetInt("_coin",0).ToString();
		}
		if (txtCoinPlay != null) {
			txtCoinPlay.text = PlayerPrefs.GetInt ("_coin", 0).ToString ();
		}
		// The message is shown and its animation restarted in both the success and failure
		// branches.
		ThongbaohetCoin.SetActive (true);
        ThongbaohetCoin.GetComponent<Animator>().Play(0, -1, 0f);
    }
}
