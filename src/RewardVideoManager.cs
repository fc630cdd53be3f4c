/*
 * Drives a reward popup. Clicking the logo opens the window showing 1000, a button picks which
 * reward to grant, and watching requests ad kind "1" through the bridge. When ReturnRewardVideoAd
 * is called back, a reward of 1000 is granted through Store_Manager, the got-it marker is shown
 * and the window closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardVideoManager : MonoBehaviour
{
	public enum adtype
	{
		health_Index,
		p_Cash
	}
	public GameObject Logo;
	public GameObject CoinWd;
	public GameObject Bg;
	public GameObject Isget;
	public Text CoinCound;
	/// <summary>
	/// Set by Onclick_setADtype before watching; an enum field starts at 0, so an unset type grants
	/// life.
	/// </summary>
	private adtype Adtype;

	void Awake()
	{

	}
	// Use this for initialization
	void Start()
	{
		InitWd();
	}
	void InitWd()
	{
		Logo.SetActive(false);
		CoinWd.SetActive(false);
		Bg.SetActive(false);
	}
	public void OnClickRewardLogo()
	{
		Bg.SetActive(true);
		CoinWd.SetActive(true);
		PlayerPrefs.SetInt("ReawrdVideoTag", 1000);
		CoinCound.text = "1000";
	}
	public void OnClickWatchAd()
	{
		ExternalAndroidController.Inter.ObAd("1");
		PlayerPrefs.SetInt("ReawrdVideoTag", 1000);
	}
	public void OnClickCloseWd()
	{
		CoinWd.SetActive(false);
		Bg.SetActive(false);
	}

	/// <summary>
	/// The int comes from a UI button: 0 grants life, 1 grants cash; any other value matches no
	/// case in the callback, which then grants nothing but still closes the window.
	/// </summary>
	public void Onclick_setADtype(int type)
	{
		Adtype = (adtype)type;
		Debug.Log("setadtype:" + Adtype);
	}
	//回调触发
	public void ReturnRewardVideoAd()
	{
		switch (Adtype)
		{
			case RewardVideoManager.adtype.health_Index:
				Store_Manager.instance.Update_Life(1000);
				break;
			case RewardVideoManager.adtype.p_Cash:
				Store_Manager.instance.Update_Cash(1000);
				break;
		}

		Isget.SetActive(true);
		OnClickCloseWd();
		Store_Manager.instance.Update_CashAndLife();
	}
}
