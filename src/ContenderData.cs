/*
 * Holds one applicant's generated profile; hasQuestion starts true and is cleared once the single
 * interview question is asked.
 */
using UnityEngine;

public class ContenderData{
	public string firstname;
	public string lastname;
	public string email;
	public string[] strengths;
	public string[] weaknesses;
	public string avatarID;
	public int stars;
	public bool hasQuestion = true;
	public int price;
	public int index;
	public string taskforce = "";

	public ContenderData(string firstname, string lastname,  string email, string[] strengths, string[] weaknesses, int stars, string avatarID, int price) {
		this.firstname = firstname;
		this.lastname = lastname;
		this.email = email;
		this.strengths = strengths;
		this.weaknesses = weaknesses;
		this.stars = stars;
		this.avatarID = avatarID;
		this.price = price;
	}

	/// <summary>
	/// Each item is followed by "; ", so {"a","b"} gives "a; b; " and an empty array gives an empty
	/// string.
	/// </summary>
	public string StrengthsToText() {
		string text = "";
		foreach(var strength in strengths) {
			text += strength + "; ";
		}

		return text;
	}

	public string WeaknessesToText() {
		string text = "";
		foreach(var weakness in weaknesses) {
			text += weakness + "; ";
		}

		return text;
	}
}
