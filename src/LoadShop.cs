using UnityEngine;

/// <summary>
/// Fills in the shop prices once the payment plugin reports its currency prefix.
/// </summary>
public class LoadShop : MonoBehaviour {

    bool mStarted = false;
    public Shop shop;
	// Use this for initialization
	void Start () {
        mStarted = true;
	}

    void OnEnable()
    {
        if (mStarted)
        {
            initPayment();
        }
    }

    void initPayment(){
		// Adds a handler on each re-enable, so handlers stack and all of them run.
		GPayUtil.OnReqCallBack += (s)=>{
	        shop.hintPricePanel.transform.FindChild("1").transform.FindChild("1").transform.FindChild("1").GetComponent<tk2dTextMesh>().text = s + "5";
			shop.hintPricePanel.transform.FindChild("2").transform.FindChild("1").transform.FindChild("1").GetComponent<tk2dTextMesh>().text = s + "50";
			shop.hintPricePanel.transform.FindChild("3").transform.FindChild("1").transform.FindChild("1").GetComponent<tk2dTextMesh>().text = s + "100";
			shop.hintPricePanel.transform.FindChild("4").transform.FindChild("1").transform.FindChild("1").GetComponent<tk2dTextMesh>().text = s + "200";
			shop.hintPricePanel.transform.FindChild("5").transform.FindChild("1").transform.FindChild("1").GetComponent<tk2dTextMesh>().text = s + "300";
		};
		GPayUtil.InitPayment();
    }

    void OnReqFailedCallBack(System.String error)
    {

    }
 

}
