/*
 * Forwards order data to an Android Java object and passes a successful payment on to ChooseGifts.
 */
using UnityEngine;

public class SendToSDK : MonoBehaviour
{
    public GameObject gifts;
	/// <summary>
	/// The using blocks dispose both Java references after the single Unity_Order call.
	/// </summary>
	public void sendToSDK(string aData)
	{
		using (var pluginPayClass = new AndroidJavaClass("com.Brirelio.TheLordOfSky.UnityPlayerNativeActivity"))
		{
			using (var pluginPay = pluginPayClass.GetStatic<AndroidJavaObject>("payWrapperMM"))
			{
				pluginPay.Call ("Unity_Order", aData);
			}
		}
	}

    void Handler_PaySucceed(string info)
    {
        gifts.GetComponent<ChooseGifts>().purchaseSucced();
    }

    void Handler_PayFailed(string info)
    {
    }

}
