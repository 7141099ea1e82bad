/*
 * Fills the shop's five hint price labels when payment data arrives. Each time the component
 * starts or is enabled again, it builds a handler, subscribes it to GPayUtil.OnReqCallBack and
 * starts payment setup. The handler writes the received string plus a fixed suffix into the text
 * mesh at child path 1/1 of each numbered row.
 */
using UnityEngine;

public class LoadShop : MonoBehaviour {

    /// <summary>
    /// Stays false until Start, so the first enable, which comes before Start, does not subscribe a
    /// second time.
    /// </summary>
    bool mStarted = false;
    public Shop shop;
    System.Action<string> showPrices;
	// Use this for initialization
	void Start () {
        mStarted = true;
        initPayment();
	}

    void OnEnable()
    {
        if (mStarted)
        {
            initPayment();
        }
    }

    void OnDisable()
    {
        GPayUtil.OnReqCallBack -= showPrices;
    }

    void initPayment(){
		// The handler is taken off again in OnDisable, so only the enabled shop's runs.
		showPrices = (s)=>{
	        shop.hintPricePanel.transform.FindChild("1").transform.FindChild("1").transform.FindChild("1").GetComponent<tk2dTextMesh>().text = s + "5";
			shop.hintPricePanel.transform.FindChild("2").transform.FindChild("1").transform.FindChild("1").GetComponent<tk2dTextMesh>().text = s + "50";
			shop.hintPricePanel.transform.FindChild("3").transform.FindChild("1").transform.FindChild("1").GetComponent<tk2dTextMesh>().text = s + "100";
			shop.hintPricePanel.transform.FindChild("4").transform.FindChild("1").transform.FindChild("1").GetComponent<tk2dTextMesh>().text = s + "200";
			shop.hintPricePanel.transform.FindChild("5").transform.FindChild("1").transform.FindChild("1").GetComponent<tk2dTextMesh>().text = s + "300";
		};
		GPayUtil.OnReqCallBack += showPrices;
		GPayUtil.InitPayment();
    }

    void OnReqFailedCallBack(System.String error)
    {

    }
 

}
