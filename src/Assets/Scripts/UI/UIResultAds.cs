/*
 * Fetches a JSON list of recommended apps and shows up to m_ShowCount of them as pulsing link
 * buttons. requestJSON stores each ad's url and title in two lists by ad order and starts one icon
 * download per ad. requestImage turns each icon into a button named ICON_PREFIX plus that index.
 * The button's click message comes back to OnButtonPressed, which reads the index from the name to
 * open the url and track the title.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

public class UIResultAds : MonoBehaviour
{
	private static readonly string ICON_PREFIX = "AdsIcon_";
	private string m_url;
	private bool m_requested;
	[SerializeField]
	private int m_ShowCount = 3;
	[SerializeField]
	private GameObject m_LinkButtonPrefab;
	[SerializeField]
	private Vector2 m_IconSize;

	/// <summary>
	/// Both lists are filled in the same order by requestJSON, so one index picks an ad's url and
	/// title. An entry stays in the lists even when its icon is never shown.
	/// </summary>
	private List<string> m_urlList   = new List<string>();
	private List<string> m_titleList = new List<string>();

	private Transform m_SpriteBg;
	private Shader m_IconShader;

	void Start()
	{
		if(m_requested) {
			return;
		}

		m_SpriteBg = transform.FindChild("Sprite (BackGround)");
		m_IconShader = Shader.Find("Unlit/Transparent Colored");

		StartCoroutine(requestJSON());
		return;
	}

	IEnumerator requestJSON()
	{
		m_url = Property.ApiUrl+ "ads/recommendations?lang="+ApplicationManager.CurrentLangQuery+"&app=" + Property.BundleIdentifier + "&market=" + GameControllerBase.MarketName();
		WWW www = new WWW(m_url);

		yield return www;
		if(!string.IsNullOrEmpty(www.text)) {
			m_requested = true;

			IDictionary jsonData = (IDictionary)MiniJSON.Json.Deserialize(www.text);
			if(jsonData != null && jsonData["ads"] != null) {
				int index = 0;
				IList ads = (IList)jsonData["ads"];
				foreach (IDictionary ad in ads) {
					m_urlList.Add((string)ad["url"]);
					m_titleList.Add((string)ad["title"]);
					StartCoroutine(requestImage((string)ad["icon"], (string)ad["title"], index, true));
					++index;
					// Stops once m_ShowCount ads are taken. With m_ShowCount 3 and five ads, only
					// indexes 0 to 2 are used.
					if(m_ShowCount == index) {
						break;
					}
				}
			}
		}
		if(www.error != null) {
			// A failed request hides the whole ad strip.
			gameObject.SetActive(false);
		}
		www.Dispose();
		yield break;
	}

	IEnumerator requestImage(string iconurl , string title, int index, bool isNew)
	{
		WWW www = new WWW(iconurl);
		yield return www;

		Texture2D tex = www.texture;
		if(tex != null) {
			// An 8x8 texture is treated as no usable icon, so no button is made for this index.
			if(tex.width == 8 && tex.height == 8) {
				// 何もしない
				www.Dispose();
				yield break;
			}

			GameObject button = Instantiate(m_LinkButtonPrefab);
			Transform trans = button.transform;
			trans.parent = transform;
			trans.name = ICON_PREFIX + index;
			trans.localScale = m_IconSize;
			// Spreads icons evenly across the background width. With a background x scale of 600
			// and m_ShowCount 3, indexes 0, 1 and 2 land at -150, 0 and 150.
			trans.localPosition = new Vector3(m_SpriteBg.localScale.x * -0.5f + (index + 1) * m_SpriteBg.localScale.x / (m_ShowCount + 1), 0.0f, -1.0f);

			// マテリアルをシェーダごと作り直さないと複数置くと最後のテクスチャですべてになってしまう
			Material material = new Material(m_IconShader);
			material.mainTexture = tex;
			button.GetComponent<UITexture>().material = material;
			button.GetComponentInChildren<TextMesh>().text = title;

			TweenScale tweenScale = button.GetComponent<TweenScale>();
			tweenScale.duration = 1.0f;
			tweenScale.from = m_IconSize;
			tweenScale.to = m_IconSize*1.05f;
			tweenScale.Play(true);

			UIButtonMessage buttonMessage = button.GetComponent<UIButtonMessage>();
			if(buttonMessage != null) {
				buttonMessage.target = gameObject;
				buttonMessage.trigger = UIButtonMessage.Trigger.OnClick;
			}
		}
		www.Dispose();
	}

	public void OnButtonPressed(GameObject Icon)
	{
		// The index comes back from the name set in requestImage, so renaming the button breaks
		// this lookup.
		int index = int.Parse(Icon.name.Replace(ICON_PREFIX, string.Empty));
		Application.OpenURL(m_urlList[index]);
		Native.TrackPageView("/result_ad/" + m_titleList[index]);
	}
}
