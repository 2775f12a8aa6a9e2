/*
 * Holds the player's money. Each set through Money plays the cash-in sound on a rise or the
 * cash-out sound on a fall, then shows the amount with Hungarian formatting.
 */
using System.Globalization;
using TMPro;
using UnityEngine;

public class MonoPlayer : MonoBehaviour{
	[SerializeField] private TMP_Text moneyText;

	[Space]
	[SerializeField] private AudioSource cashIn;
	[SerializeField] private AudioSource cashOut;

	[SerializeField] private int money = 0;

	public int Money { 
		get {
			return money;
		} 
		set {
			if (money < value) {
				cashIn.Play();
            } else if (value < money) {
				cashOut.Play();
            }

			money = value;
			moneyText.text = value.ToString("N0", new CultureInfo("hu-HU"));
		} 
	}

    private void Start() {
		// Reassigns the same value only to draw the text; an unchanged value plays no sound.
		Money = money;
    }
}
