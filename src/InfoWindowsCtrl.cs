using UnityEngine;
using UnityEngine.UI;

public class InfoWindowsCtrl : MonoBehaviour {
	/// <summary>
	/// 單例的單例物件，代表整個物件池中管理的物件
	/// </summary>
	private static InfoWindowsCtrl sington;
	/// <summary>
	/// 單一資訊框中的顯示文字
	/// </summary>
	public Text info;
	/// <summary>
	/// Body的object
	/// </summary>
	public Transform body;
	/// <summary>
	/// 作為result目標而被叫用的object，通常是Player Object
	/// </summary>
	public GameObject messTarget;
	/// <summary>
	/// 收到Yes時回呼的函數，該函數必須在上面的的object元件中
	/// </summary>
	public string messFunction;
	/// <summary>
	/// 收到No時回呼的函數，該函數必須在上面的的object元件中
	/// </summary>
	public string noFunction;
	/// <summary>
	/// OK按鈕Object
	/// </summary>
	public GameObject ok;
	/// <summary>
	/// Yes按鈕Object
	/// </summary>
	public GameObject yes;
	/// <summary>
	/// PriceUnlock按鈕Object
	/// </summary>
	public GameObject priceUnlockButton;
	/// <summary>
	/// PriceUnlock按鈕的价格文本
	/// </summary>
	public Text priceText;
	/// <summary>
	/// No按鈕Object
	/// </summary>
	public GameObject no;
	/// <summary>
	/// 金币解锁按钮
	/// </summary>
	public GameObject coinUnlockButton;
	/// <summary>
	/// 金币解锁文本
	/// </summary>
	public Text coinUnlockText;
	/// <summary>
	/// 是否为垃圾桶的会话框
	/// </summary>
	public bool isDustbinDialog;
	/// <summary>
	/// 垃圾桶的关闭按钮
	/// </summary>
	public GameObject closeButton;
	/// <summary>
	/// 是否無條件解鎖垃圾桶
	/// </summary>
	public bool isUnlockDustbin;

	//当Yes被按下时…
	/// <summary>
	/// 當Yes被按下時發送result給targe
	/// </summary>
	public void OnYes()
	{
		// The method named in messFunction must exist on a component of messTarget; SendMessage
		// logs an error when nothing receives it.
		messTarget.SendMessage(messFunction);
		Destroy(this.gameObject);
	}
	//當No被按下時…
	/// <summary>
	/// 當No被按下時發送noResult給targe
	/// </summary>
	public void OnNo()
	{
		// An empty noFunction means No only closes the dialog without a callback.
		if (noFunction != string.Empty)
		{
			messTarget.SendMessage(noFunction);
		}
		// The dustbin dialog stays open after No; only close removes it.
		if (!isDustbinDialog)
		{
			Destroy(this.gameObject);
		}
	}
	public void close()
	{
		Destroy(this.gameObject);
	}
	/// <summary>
	/// 當需要Clear時呼叫這一個方法
	/// </summary>
	public static void Clear()
	{
		// Once the dialog is destroyed, Unity's null comparison treats sington as null, so Clear
		// does nothing.
		if (sington != null)
		{
			// The dustbin dialog closes without a callback, while other dialogs go through the No
			// path.
			if (sington.isDustbinDialog)
			{
				sington.close();
			} else
			{
				sington.OnNo();
			}
		}
	}
	/// <summary>
	/// 加入一個新的會話框
	/// </summary>
	/// <param name="target">Message的目標，在BaseInputCtrl會寫他的值</param>
	/// <param name="info">Message該顯示的文字</param>
	/// <param name="yesFunction">當YES按下去時會呼叫在Message目標上的函數，預設為空</param>
	/// <param name="isTip">當為True的時候只會有OK的選項，如果要有兩個選項請設為False</param>
	/// <param name="nofunction">當Nod按下去時會呼叫在Message目標上的函數，預設為空</param>
	/// <param name="price">
	/// 花费的錢數
	/// </param> 
	/// <param name="coinCount">
	/// 花費的幣數
	/// </param>
	/// <param name="isDustbin">
	/// 是否為垃圾桶解鎖的用的會話框
	/// </param> 
	public static void AddInfo(GameObject target, string info, string yesFunction = "", bool isTip = false, string nofunction = "", 
	                           bool isDustbin = false, float coinCount = 0, float price = 0)
	{
		// Only one dialog exists at a time, so a new one replaces the old one without calling its
		// No handler.
		if (sington != null)
		{
			Destroy(sington.gameObject);
		}
		// Requires a "Dialog" prefab under Resources and a scene object named "FWindow".
		sington = ((GameObject)GameObject.Instantiate(Resources.Load("Dialog"))).GetComponent<InfoWindowsCtrl>();
		// Setting parent keeps the world transform, so scale and position are reset to fit the
		// window.
		sington.transform.parent = GameObject.Find("FWindow").transform;
		sington.transform.localScale = Vector3.one;
		sington.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
		sington.info.text = info;
		sington.messTarget = target;
		sington.messFunction = yesFunction;
		sington.noFunction = nofunction;
		// Buttons are hidden by setting their scale to zero, so they remain active objects.
		if (isTip)
		{
			sington.ok.transform.localScale = Vector3.one;
			sington.yes.transform.localScale = Vector3.zero;
			sington.no.transform.localScale = Vector3.zero;
		} else
		{
			sington.ok.transform.localScale = Vector3.zero;
			sington.yes.transform.localScale = Vector3.one;
			sington.no.transform.localScale = Vector3.one;
		}
		sington.isDustbinDialog = isDustbin;
		// The dustbin layout overrides the isTip layout: OK, Yes and No are all hidden.
		if (isDustbin)
		{
			sington.ok.transform.localScale = Vector3.zero;
			sington.yes.transform.localScale = Vector3.zero;
			sington.no.transform.localScale = Vector3.zero;
			sington.priceUnlockButton.transform.localScale = Vector3.one;
			sington.coinUnlockButton.transform.localScale = Vector3.one;
			sington.closeButton.transform.localScale = Vector3.one;
			sington.coinUnlockText.text = Coins.ToSeparatedNumber(coinCount.ToString(), 3, ",");
			// Two decimals are always shown: 5 becomes "$5.00".
			sington.priceText.text = "$" + price.ToString("f2");
		} else 
		{
			sington.priceUnlockButton.transform.localScale = Vector3.zero;
			sington.coinUnlockButton.transform.localScale = Vector3.zero;
			sington.closeButton.transform.localScale = Vector3.zero;
		}
	}
}
