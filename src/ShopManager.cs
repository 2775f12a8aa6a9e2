/*
 * Sells shop items for the player's money. Win loads the Victory scene when the player can afford
 * it, and Defeat returns to the main menu. Inflation multiplies TaskManager's reward multiplier by
 * 1.2, and marketing lowers its maxProgress by 10. Each inflation or marketing purchase multiplies
 * that item's price by 1.5, truncated to an int.
 */
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour{
	[Header("Statistics")]
	[SerializeField] private int winPrice;
	[SerializeField] private int inflationPrice;
	[SerializeField] private int marketingPrice;

	[Space]
	[Header("Managers")]
	[SerializeField] private MonoPlayer player;
	[SerializeField] private TaskManager taskManager;
	[SerializeField] private TaskforceManager taskforceManager;

	[Space]
	[Header("References")]
	[SerializeField] private Button inflationButton;
	[SerializeField] private Button marketingButton;

	[Space]
	[SerializeField] private TMP_Text winPriceText;
	[SerializeField] private TMP_Text inflationPriceText;
	[SerializeField] private TMP_Text marketingPriceText;

	/// <summary>
	/// The setters refresh the labels, so Start reassigns the inspector values only to fill the
	/// texts.
	/// </summary>
	private int WinPrice { get { return winPrice; } set { winPrice = value; winPriceText.text = winPrice.ToString("N0", new CultureInfo("hu-HU")); } }
	private int InflationPrice { get { return inflationPrice; } set { inflationPrice = value; inflationPriceText.text = inflationPrice.ToString("N0", new CultureInfo("hu-HU")); } }
	private int MarketingPrice { get { return marketingPrice; } set { marketingPrice = value; marketingPriceText.text = marketingPrice.ToString("N0", new CultureInfo("hu-HU")); } }

    private void Start() {
		WinPrice = winPrice;
		InflationPrice = inflationPrice;
		MarketingPrice = marketingPrice;
	}

    public void BuyWin() {
		if(player.Money >= winPrice) {
			SceneManager.LoadScene("Victory");
		}
    }

    public void BuyDefeat() {
		SceneManager.LoadScene("Main Menu");
    }

	public void BuyInflation() {
		if (player.Money >= inflationPrice) {
			player.Money -= inflationPrice;
			taskManager.rewardMultiplier *= 1.2f;
			// E.g. a price of 100000 becomes 150000 and then 225000, while the multiplier goes
			// from 1 to 1.2 and then 1.44.
			InflationPrice = (int)(inflationPrice * 1.5f);
		}
	}

	public void BuyMarketing() {
		if(player.Money >= marketingPrice) {
			// Cuts maxProgress by 10 while it stays above 10; at 10 or below no money is taken
			// and the button is disabled.
			if(taskManager.maxProgress > 10) {
				player.Money -= marketingPrice;
				taskManager.maxProgress -= 10;
				MarketingPrice =(int)( marketingPrice * 1.5f);
			} else {
				marketingButton.interactable = false;
			}
		}
	}
}
