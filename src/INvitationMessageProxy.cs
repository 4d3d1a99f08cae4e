using UnityEngine;

public class INvitationMessageProxy : MonoBehaviour {

    public GameObject panel;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnInputChanged()
    {
        panel.SendMessage("updateInputInfo" , panel , SendMessageOptions.RequireReceiver);
    }
}
