using UnityEngine;

public class InfoPanel : MonoBehaviour {

	// Use this for initialization
	void OnEnable () {
        GetComponent<Animator>().SetBool("remove", false); 
	}
	
	// Update is called once per frame
	void Update () {

	}

    public void InfoPanelClose() {
        GetComponent<Animator>().SetBool("remove", true);
        Invoke("InfoPanelCloseDelay", 0.2f);
    }

    public void InfoPanelCloseDelay() {
        gameObject.SetActive(false);
    }
}
