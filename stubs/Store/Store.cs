// Stand-in for the in-app store that sells the full-game unlock (no store here): it answers a purchase a frame later, as a
// store's dialog does, and always unpaid; only a test's own call may set answersPaid.
using UnityEngine;

public class Store : MonoBehaviour
{
    public static bool answersPaid;

    System.Action<bool> onAnswer;

    public static void Buy(System.Action<bool> onAnswer)
    {
        GameObject dialog = new GameObject("Store");
        DontDestroyOnLoad(dialog);
        dialog.AddComponent<Store>().onAnswer = onAnswer;
    }

    void Update()
    {
        Destroy(gameObject);
        Debug.Log("[store] unlock " + (answersPaid ? "paid" : "unpaid"));
        onAnswer(answersPaid);
    }
}
