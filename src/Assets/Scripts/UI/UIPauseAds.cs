/*
 * Loads a JSON list of ads and shows one at a time on the pause screen, as an icon with its title,
 * then opens the shown ad's link when it is tapped. Start hides the icon and title and disables
 * the panel. It then starts requestJSON, which fills AdList and loads the first icon. The next and
 * previous handlers move m_Index around AdList and reload the icon, and the tap handler reads the
 * entry at m_Index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

public class UIPauseAds : MonoBehaviour {

	private static readonly string ICON_PREFIX = "AdsIcon_";
	
	private string m_url;
	/// <summary>
	/// Set once a non-empty response arrives, and Start returns early while it is true.
	/// </summary>
	private bool m_requested;
	
	private int m_Index;
	private Transform m_SpriteBg;
	private UITexture m_AdTexture;
	private TextMesh m_Text;
	
	private UIPanel m_Panel;

	public class AdModel{
		public string title;
		public string icon;
		public string url;
	}

	public List<AdModel> AdList = new List<AdModel> ();

	void Start(){
		if (m_requested){
			return;
		}

		m_SpriteBg = transform.FindChild("Sprite (BackGround)");
		m_AdTexture = transform.FindChild("AdSprite").GetComponent<UITexture>();
		m_Text = transform.FindChild("Text").GetComponent<TextMesh>();

		m_AdTexture.gameObject.SetActive(false);
		m_Text.gameObject.SetActive(false);

		m_Panel = GetComponent<UIPanel> ();
		m_Panel.enabled = false;

		StartCoroutine (requestJSON ());
	}
	
	IEnumerator requestJSON (){
		m_url = Property.ApiUrl + "ads/recommendations?lang=" + ApplicationManager.CurrentLangQuery + "&app=" + Property.BundleIdentifier + "&window=landscape&market=" + GameControllerBase.MarketName() + "&type=interstitial";

		WWW www = new WWW (m_url);

		yield return www;

		if (!string.IsNullOrEmpty(www.text)) {
			m_requested = true;

			var jsonData = (IDictionary)Json.Deserialize (www.text);
			if (jsonData != null && jsonData["ads"] != null){
				m_Panel.enabled = true;
				
				int index = 0;
				var ads = (IList)jsonData["ads"];
				foreach(IDictionary ad in ads) {
					AdModel model = new AdModel();
					model.icon = (string)ad["icon"];
					model.url = (string)ad["url"];
					model.title = (string)ad["title"];

					AdList.Add(model);
					
					// Only the first ad's icon is loaded here. The other icons load when the user
					// steps to them.
					if (index == 0){
						StartCoroutine(requestImage(0));
					}
					
					index++;
				}
			}
		}
		
		// A transport error disables the panel again, even if it was enabled above.
		if (www.error != null) {
			m_Panel.enabled = false;		
		}

		www.Dispose ();
	}
	
	IEnumerator requestImage (int index){
		WWW www = new WWW (AdList[index].icon);
		
		yield return www;
		
		var tex = www.texture;
		if (tex != null) {
			// An 8x8 texture is discarded, and whatever icon and title were already shown stay on
			// screen.
			if (tex.width == 8 && tex.height == 8){
				www.Dispose ();
				yield break;
			}
			
			m_AdTexture.gameObject.SetActive(true);
			m_Text.gameObject.SetActive(true);
			m_AdTexture.mainTexture = tex;
			m_AdTexture.transform.localScale = new Vector3(tex.width * 0.5f, tex.height * 0.5f, 1);
			m_Text.text = AdList[index].title;
		}

		www.Dispose ();
	}

	public void OnAddButtonIndex(int index){
		if (AdList.Count == 0){
			return;
		}
		// Wraps at both ends. With 3 ads, index 2 plus 1 gives 0, and index 0 minus 1 gives 2.
		m_Index += index;
		if (m_Index < 0){
			m_Index = AdList.Count - 1;
		} else if (m_Index >= AdList.Count){
			m_Index = 0;
		}
		
		StartCoroutine (requestImage (m_Index));		
	}
	
	public void OnPushNext()
	{
		OnAddButtonIndex(1);
	}
	
	public void OnPushPrev()
	{
		OnAddButtonIndex(-1);
	}
	
	public void OnAdButtonPressed(GameObject Icon)
	{
		Application.OpenURL(AdList[m_Index].url);
		Native.TrackPageView("/pause_ad/" + AdList[m_Index].title);
	}
}
