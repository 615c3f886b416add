using UnityEngine;

public class VersionsControl : MonoBehaviour {
    //由谁去判断是否是wmb版本
    public GameObject m_TextureObj;

    public GameObject m_TextureWMBObj;

    // Use this for initialization
	void Start () 
    {        

        // Both start hidden so exactly one image ends up shown.
        m_TextureObj.SetActive(false);
        m_TextureWMBObj.SetActive(false);

        // V_Image() is read only once at Start; 3 selects the WMB image, every other value selects
        // the standard one.
        if (SDK.Reference.GiftManager.Instance.V_Image() == 3)
        {
            m_TextureWMBObj.SetActive(true);
        }
        else
        {
            m_TextureObj.SetActive(true);
        }       
	}
	
	// Update is called once per frame
	void Update () {
	}
}
