/*
 * Drives the home screen. It shows the title matching the system language, plays an intro clip and
 * switches to a looping one after 11.054 s, and pushes every wheel at trainSpeed each physics
 * step. When the button is clicked it shakes, plays a sound and loads the Select scene.
 */
using UnityEngine;

public class HomePageManage : MonoBehaviour
{
    public GameObject englishTitle;

    public GameObject chineseTitle;

    public GameObject[] Wheels;
    public GameObject button;
    public int trainSpeed = 4;

    void Start()
    {
        if (Application.systemLanguage == SystemLanguage.Chinese)
        {
            chineseTitle.SetActive(true);
            englishTitle.SetActive(false);
        }
        else
        {
            englishTitle.SetActive(true);
            chineseTitle.SetActive(false);
        }
        // The button stays unclickable until ButtonCanClick is called from elsewhere; each click
        // disables it again, so Select is requested only once per enable.
        button.collider2D.enabled = false;
        App.MgrAudio.Play("index_1", false, 1f, 1f);
        Invoke("AudioLoop", 11.054f);
        UIEventListener.Get(button).onClick += delegate(GameObject go)
        {
            OnClickButton();
            button.collider2D.enabled = false;
        };
    }

    private void AudioLoop()
    {
        App.MgrAudio.Play("index_2_loop", true, 1f, 1f);
    }

    void FixedUpdate()
    {
        for (int i = 0; i <= Wheels.Length - 1; i++)
        {
            // Only the horizontal velocity is set; the vertical part is kept, so gravity still
            // acts.
            Wheels[i].rigidbody2D.velocity = new Vector2(trainSpeed, Wheels[i].rigidbody2D.velocity.y);
        }
    }

    public void ButtonCanClick()
    {
        button.collider2D.enabled = true;
    }

    private void OnClickButton()
    {
        button.GetComponent<TweenScale>().enabled = false;
        App.MgrTool.TweenShake(button, 0f);
        App.MgrAudio.Play("index_toy_steam_train", false, 1f, 1f);
        App.MgrLevel.Load("Select", 1.25f, LoadType.LoadingCacheStreamFadeAsync);
    }
}
