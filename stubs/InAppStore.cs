// Stand-in for the in-app store (billing): every purchase is answered unpaid, unless a test's own
// call says that it is paid.
using UnityEngine;

public static class InAppStore
{
	static bool paid;

	public static void AnswerPaid(bool answer) => paid = answer;

	public static bool Purchase(string productId)
	{
		Debug.Log("store: " + productId + (paid ? " paid" : " not paid"));
		return paid;
	}
}
