/*
 * Grants items for a purchased product id: strips the bundle-identifier prefix, matches the name,
 * parses the trailing digits as a quantity, adds it through Data, then marks the user as paying.
 */
using UnityEngine;

public class ItemShop : MonoBehaviour {

	public void buyItem (string productId) {
		// For example, the prefix plus ".bomb10" becomes "bomb10", which grants 10 bombs.
		string productName = productId.Replace (Property.BundleIdentifier + ".", string.Empty);
		//bomb, memory, retryck 
		if (productName.IndexOf ("bomb") >= 0) {
			string num = productName.Replace ("bomb", string.Empty);
			buyBomb(num);
			Data.SetPayUser ();
		} else if (productName.IndexOf ("memory") >= 0) {
			string num = productName.Replace ("memory", string.Empty);
			// "memory" products add to the honey count.
			buyHoney(num);
			Data.SetPayUser ();
		} else if (productName.IndexOf ("retryck") >= 0) {
			string num = productName.Replace ("retryck", string.Empty);
			buyRetryCoin(num);
			Data.SetPayUser ();
		}
	}

	public void buyBomb (string num) {
		// int.Parse throws on an empty or non-numeric suffix, so Data.SetPayUser is skipped.
		int freeBomb = int.Parse (num);
		Data.AddBombCount (freeBomb);
	}

	public void buyHoney (string num) {
		int freeHoney = int.Parse (num);
		Data.AddHoneyCount (freeHoney);
	}

	public void buyRetryCoin (string num) {
		int freeRetryCoin = int.Parse (num);
		Data.AddRetryTicketCount (freeRetryCoin);
	}
}
