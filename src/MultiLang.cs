using UnityEngine;
//подгружает язык из ресурсов игры
public class MultiLang : MonoBehaviour {

	/// <summary>
	/// Hands the reload to the shared GameControllers instance, which must already exist.
	/// </summary>
	public void LoadLang () {
		GameControllers.instance.LoadAllText ();
	}

}
