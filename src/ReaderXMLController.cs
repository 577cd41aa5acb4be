using System.Xml;
using UnityEngine;

/// <summary>
/// Opens the links that the links XML file holds (rateus, moreapps); instance is set in Awake.
/// </summary>
public class ReaderXMLController : MonoBehaviour {
	public static ReaderXMLController instance;
	public TextAsset LinksFile;
	string rateus, moreapps;

	void Awake () {
		instance = this;
		XmlDocument links = new XmlDocument ();
		links.LoadXml (LinksFile.text);
		rateus = links.SelectSingleNode ("links/rateus").InnerText;
		moreapps = links.SelectSingleNode ("links/moreapps").InnerText;
	}

	public void rateus_Link () {
		Application.OpenURL (rateus);
	}

	public void moreapps_Link () {
		Application.OpenURL (moreapps);
	}
}
