using UnityEngine;

public class AlwaysFullScreen : MonoBehaviour {

	//this patch allow open web page
	public static void OpenURL (string url)
	{
				Application.OpenURL (url);
	}
}
