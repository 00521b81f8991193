using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Row template for the top-winners list; the texts are set by whoever fills the list.
/// </summary>
public class SodoLineTop : MonoBehaviour {

    public Text txtTop;
    public Text txtNickName;
    public Text txtWinPrize;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
